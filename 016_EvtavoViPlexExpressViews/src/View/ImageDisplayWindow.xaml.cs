/*
 * Shows an image in a modal window owned by the main window, either loaded from a URI or fetched
 * as a screenshot from a logged-in screen. For a screenshot, the static overload registers the
 * screen's FTP channel, prepares a per-serial folder and asks ScreenShotManager for a JPG. The
 * static success callback then loads that file into the window kept in the static field and opens
 * it. When the displayed image is larger than the window, left-button drags shift tlt. Otherwise a
 * drag moves the whole window. The mouse wheel changes sfr's scale and updates the tracked image
 * size.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Sysset;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Evtavo.ViPlex.Express.Views.View
{
  /// <summary>
  /// ImageDisplayWindow.xaml 的交互逻辑
  /// </summary>
  public partial class ImageDisplayWindow : Window
  {
    /// <summary>
    /// Used only by the screenshot overload; it writes the image into _picSavePath and reports back
    /// through the static callbacks.
    /// </summary>
    private ScreenShotManager _screenShotManager = new ScreenShotManager();

    /// <summary>
    /// Tracks the image's current displayed size, rescaled by the wheel handler; the mouse handlers
    /// compare it with the window size to choose between panning and dragging the window.
    /// </summary>
    private double tempImageHeight;
    private double tempImageWidth;
    private string _picSavePath;
    /// <summary>
    /// Static because the screenshot callbacks are static; holds the window from the last
    /// screenshot request, which the success callback fills in.
    /// </summary>
    private static ImageDisplayWindow win;

    public ImageDisplayWindow()
    {
      InitializeComponent();
      this.Owner = GlobalVariable.MainWindow;
      this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
    }
    /// <summary>
    /// Loads the image through a URI, sizes the image element to its natural size, and makes the
    /// window at least 400 high and 500 wide before showing it modally.
    /// </summary>
    public static void ShowImage(string imageUrl)
    {
      ImageDisplayWindow win = new ImageDisplayWindow();

      win.Image.Source = new BitmapImage(new Uri(imageUrl, UriKind.RelativeOrAbsolute));
      win.Image.Height = win.tempImageHeight = win.Image.Source.Height;
      win.Image.Width = win.tempImageWidth = win.Image.Source.Width;
      win.Height = win.Image.Height > 400 ? win.Image.Height : 400;
      win.Width = win.Image.Width > 500 ? win.Image.Width : 500;

      win.ShowDialog();
    }

    public static void ShowImage(ScreenProtoModel screenProtoModel)
    {
      win = new ImageDisplayWindow();
      // Any state other than LOGIN does nothing, so no window is shown.
      if (screenProtoModel.State == ScreenStateEnum.LOGIN)
      {
        // The FTP channel for this serial is registered before the screenshot request, with a
        // password built by GetFTPPassword.
        FtpChannelInfoManager.Instance.Update(screenProtoModel.Sn, new FtpChannelInfoItem(screenProtoModel.Ip, screenProtoModel.FtpPort.ToString(), screenProtoModel.SysSetPort.ToString(), win.GetFTPPassword(screenProtoModel), screenProtoModel.IsPrivacy));
        win._picSavePath = ConfigFileManager.ConfigPath + @"\ScreenShot\" + screenProtoModel.Sn + @"\";
        if (!Directory.Exists(win._picSavePath))
        {
          DirectoryInfo directoryInfo = new DirectoryInfo(win._picSavePath);
          directoryInfo.Create();
        }
        // The image info carries the screen's width, height, JPG type and the target folder; the
        // result comes back through the two static callbacks.
        win._screenShotManager.GetScreenShot(screenProtoModel.Sn, new ScreenShotManager.ImageInfo(screenProtoModel.Width, screenProtoModel.Height, ScreenShotManager.ImageType.JPG, win._picSavePath), OnGetScreenShotSuccess, OnGetScreenShotError, null, "", 0, "");
      }
    }

    private static void OnGetScreenShotError(ResultInfo<object> obj)
    {

    }

    private static void OnGetScreenShotSuccess(ResultInfo<object> obj)
    {

      if (win != null)
      {

        // The callback result's t holds the saved file name; when it is null the name falls back
        // to screenshot.png inside the same folder.
        var pictureName = obj.t == null ? "screenshot.png" : obj.t.ToString();
        win.Image.Source = GetImage(win._picSavePath + pictureName);
        win.Image.Stretch = Stretch.UniformToFill;
        win.Image.Height = win.tempImageHeight = win.Image.Source.Height;
        win.Image.Width = win.tempImageWidth = win.Image.Source.Width;
        win.Height = win.Image.Height > 400 ? win.Image.Height : 400;
        win.Width = win.Image.Width > 500 ? win.Image.Width : 500;
        // Opening the dialog only when it is hidden means a later success callback refreshes the
        // already open window.
        if (!win.IsVisible)
        {
          win.ShowDialog();
        }
      }
    }
    /// <summary>
    /// Same sizing as the static paths, then clamped to 1920x1080. A 300x2000 image gives a window
    /// height of 400 and a width of 2000 capped to 1920.
    /// </summary>
    public void SetImageSource(string sourcePath)
    {
      Image.Source = GetImage(sourcePath);
      Image.Stretch = Stretch.UniformToFill;
      Image.Height = tempImageHeight = Image.Source.Height;
      Image.Width = tempImageWidth = Image.Source.Width;
      Height = Image.Height > 400 ? Image.Height : 400;
      Width = Image.Width > 500 ? Image.Width : 500;
      Height = Height > 1080 ? 1080 : Height;
      Width = Width > 1920 ? 1920 : Width;
    }

    /// <summary>
    /// Reads the whole file into memory, and OnLoad decodes it during EndInit, so the stream can be
    /// disposed and the file is not kept open. Freeze makes the bitmap immutable. A missing file
    /// returns a BitmapImage that was never initialized.
    /// </summary>
    private static BitmapImage GetImage(string imagePath)
    {
      BitmapImage bit = new BitmapImage();
      if (File.Exists(imagePath))
      {
        bit.BeginInit();
        bit.CacheOption = BitmapCacheOption.OnLoad;
        using (Stream mStream = new MemoryStream(File.ReadAllBytes(imagePath)))
        {
          bit.StreamSource = mStream;
          bit.EndInit();
          bit.Freeze();
        }
      }
      return bit;
    }
    /// <summary>
    /// Builds the last eight characters of the serial, left-padded with zeros when shorter, plus
    /// '@' and the key. Serial 12345 with key K gives 00012345@K.
    /// </summary>
    private string GetFTPPassword(ScreenProtoModel sc)
    {
      string pwd = null;
      string sn = sc.Sn;
      if (sn.Length >= 8)
      {
        sn = sn.Substring(sn.Length - 8, 8);
      }
      else
      {
        sn = sn.PadLeft(8, '0');
      }
      pwd = sn + "@" + sc.Key;

      return pwd;
    }
    private void btnClose_Click(object sender, RoutedEventArgs e)
    {
      Close();
      DispatcherDoEvents.DoEvents();
    }

    private void window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Same panning rule as img_MouseMove, but on the window's button-down event.
      if (tempImageHeight > this.Height || tempImageWidth > this.Width)
      {
        if (isMouseLeftButtonDown)
        {
          Point currentPoint = e.GetPosition(Image);
          tlt.X += (currentPoint.X - previousMousePoint.X);
          tlt.Y += (currentPoint.Y - previousMousePoint.Y);
        }
      }
      else
      {
        if (e.ButtonState == MouseButtonState.Pressed)
          this.DragMove();
      }
    }

    private void Image_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      // Deltas beyond one notch (±120) are ignored; a notch changes both scales by 120/2000 = 0.06
      // around the window centre.
      if (e.Delta < -120 || e.Delta > 120)
        return;
      sfr.CenterX = this.ActualWidth / 2;
      sfr.CenterY = this.ActualHeight / 2;
      double scale = e.Delta / 2000.0;
      // Zooming out stops once both scales are below 0.3, for example at 0.28 with a negative
      // delta.
      if (sfr.ScaleX < 0.3 && sfr.ScaleY < 0.3 && e.Delta < 0)
        return;
      sfr.ScaleX += scale;
      sfr.ScaleY += scale;
      tempImageHeight = Image.Height * sfr.ScaleY;
      tempImageWidth = Image.Width * sfr.ScaleX;
    }

    private bool isMouseLeftButtonDown = false;
    private Point previousMousePoint = new Point(0, 0);

    private void img_MouseDown(object sender, MouseButtonEventArgs e)
    {
      isMouseLeftButtonDown = true;
      previousMousePoint = e.GetPosition(Image);
    }

    private void img_MouseUp(object sender, MouseButtonEventArgs e)
    {
      isMouseLeftButtonDown = false;
    }

    private void img_MouseLeave(object sender, MouseEventArgs e)
    {
      isMouseLeftButtonDown = false;
    }

    /// <summary>
    /// Pans only while the button is held and the image overflows the window, adding the pointer's
    /// movement relative to the image since button-down to tlt.
    /// </summary>
    private void img_MouseMove(object sender, MouseEventArgs e)
    {
      if (tempImageHeight > this.Height || tempImageWidth > this.Width)
      {
        if (isMouseLeftButtonDown)
        {
          Point currentPoint = e.GetPosition(Image);
          tlt.X += (currentPoint.X - previousMousePoint.X);
          tlt.Y += (currentPoint.Y - previousMousePoint.Y);
        }
      }
    }
  }
}
