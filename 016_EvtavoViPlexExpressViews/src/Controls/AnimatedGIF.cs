/*
 * Shows an animated GIF in a WPF Image by loading the file named in GIFSource into a GDI+ Bitmap,
 * letting ImageAnimator step its frames, and turning the current frame into a WPF BitmapSource on
 * each change. Loading the control, or changing GIFSource once it is loaded, runs BindSource,
 * which stops and disposes the previous bitmap, resolves the path, builds the first frame and
 * starts animation. Frame events are queued to the Dispatcher, where FrameUpdatedCallback advances
 * the frame and replaces Source. Unloading stops animation but keeps the cached bitmap until the
 * next bind.
 */
using Evtavo.Platform.Global;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class AnimatedGIF : System.Windows.Controls.Image
    {
        #region 依赖属性
        /// <summary>
        /// Has no default value, so it starts null; its change callback rebinds only once the
        /// control is loaded.
        /// </summary>
        public static readonly DependencyProperty GIFSourceProperty =
            DependencyProperty.Register("GIFSource", typeof(string), typeof(AnimatedGIF), new PropertyMetadata(OnSourcePropertyChanged));
        #endregion
        #region 属性
        public string GIFSource
        {
            get { return (string)GetValue(GIFSourceProperty); }
            set { SetValue(GIFSourceProperty, value); }
        }
        #endregion
        #region 变量
        internal Bitmap Bitmap;                 // Local bitmap member to cache image 
        internal BitmapSource BitmapSource;     // Local BitmapSource member to cache image
        #endregion
        #region 外部API
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);
        public delegate void FrameUpdatedEventHandler();
        #endregion
        #region 事件
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Loaded += AnimatedGIF_Loaded;
            Unloaded += AnimatedGIF_Unloaded;
        }
        void AnimatedGIF_Unloaded(object sender, RoutedEventArgs e)
        {
            StopAnimate();
        }
        void AnimatedGIF_Loaded(object sender, RoutedEventArgs e)
        {
            BindSource(this);
        }
        #endregion
        #region 方法
        public void StartAnimate()
        {
            // ImageAnimator calls OnFrameChanged whenever a new frame is due; StopAnimate must
            // pass this same handler to unsubscribe it.
            ImageAnimator.Animate(this.Bitmap, OnFrameChanged);
        }

        public void StopAnimate()
        {
            ImageAnimator.StopAnimate(this.Bitmap, OnFrameChanged);
        }

        void OnFrameChanged(object sender, EventArgs e)
        {
            // ImageAnimator raises this off the UI thread, so the frame work is queued on the
            // Dispatcher instead of touching Bitmap or Source here.
            TaskAsyncHelper.RunAsync(() =>
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new FrameUpdatedEventHandler(FrameUpdatedCallback));
            }, null, null);
        }

        private void FrameUpdatedCallback()
        {
            ImageAnimator.UpdateFrames();
            // Bitmap is null after BindSource found no file, so a late frame event stops here
            // after UpdateFrames.
            if (Bitmap == null)
                return;
            if (BitmapSource != null)
                BitmapSource.Freeze();
            BitmapSource = GetBitmapSource(Bitmap, BitmapSource);
            this.Source = BitmapSource;
            this.InvalidateVisual();

        }

        private static void OnSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var gif = sender as AnimatedGIF;

            if (gif == null)
                return;

            // Before Loaded nothing is bound here; the Loaded handler calls BindSource and picks
            // up the current GIFSource then.
            if (!gif.IsLoaded)
                return;

            BindSource(gif);
        }

        private static void BindSource(AnimatedGIF gif)
        {
            gif.StopAnimate();
            if (gif.Bitmap != null)
                gif.Bitmap.Dispose();
            gif.Bitmap = null;


            string source = gif.GIFSource;
            string basePath = System.Windows.Forms.Application.StartupPath;
            // A path that doesn't exist as given is tried again as the startup folder plus the
            // value, joined with no separator, e.g. C:\App and \img\a.gif give C:\App\img\a.gif;
            // if neither exists the control keeps Bitmap null and does not animate.
            if (!System.IO.File.Exists(source))
            {
                if (System.IO.File.Exists(basePath + source))
                {
                    source = basePath + source;
                }
                else
                {
                    return;
                }
            }
            gif.Bitmap = new Bitmap(source);
            gif.BitmapSource = GetBitmapSource(gif.Bitmap, gif.BitmapSource);
            gif.StartAnimate();
        }

        private static BitmapSource GetBitmapSource(Bitmap bmap, BitmapSource bimg)
        {
            IntPtr handle = IntPtr.Zero;

            try
            {
                // GetHbitmap allocates a GDI bitmap the caller owns; the finally block frees it
                // with DeleteObject even if conversion throws, and the returned BitmapSource is
                // built fresh from the current frame.
                handle = bmap.GetHbitmap();
                bimg = Imaging.CreateBitmapSourceFromHBitmap(
                    handle, IntPtr.Zero, Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                if (handle != IntPtr.Zero)
                    DeleteObject(handle);
            }

            return bimg;
        }
        #endregion

    }
}
