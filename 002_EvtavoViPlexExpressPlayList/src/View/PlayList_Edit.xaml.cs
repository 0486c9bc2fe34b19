using Evtavo.Platform.Global;
using Evtavo.Platform.Model;
using Evtavo.Platform.Source.DBModel;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.Platform.Helper;
using Evtavo.Public.Net.WebSock.Login;
using Utilities;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// PlayList_Edit.xaml 的交互逻辑
    /// </summary>
    public partial class PlayList_Edit : Window
    {
        /// <summary>
        /// When true, the canvas refits to the view on every seeGrid resize.
        /// </summary>
        private bool _needAdjust = true;
        private const int WM_SETCURSOR = 0x0020;
        double _scaleX = 1;
        double _scaleY = 1;
        /// <summary>
        /// Viewport centre in grid coordinates, captured after each scale change.
        /// </summary>
        Point? lastCenterPositionOnTarget;
        /// <summary>
        /// Grid point under the mouse at Ctrl+wheel time. It is cleared once it has been used.
        /// </summary>
        Point? lastMousePositionOnTarget;
        /// <summary>
        /// Null means no drag is in progress.
        /// </summary>
        Point? lastDragPoint;
        public PlayList_Edit()
        {
            InitializeComponent();
            WindowHelper.RepairWindowBehavior(this);
        }
        /// <summary>
        /// 窗体加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlaylistEditWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            scrollViewer.ScrollChanged += OnScrollViewerScrollChanged;
            scrollViewer.PreviewMouseWheel += OnPreviewMouseWheel;        
            this.PageListView.PreviewMouseWheel += (sender1, e1) =>
            {
                // A new MouseWheel event with the same delta is raised on the list itself. The
                // preview event is left unhandled, so it keeps routing too.
                MouseWheelEventArgs eventOrg = new MouseWheelEventArgs(e1.MouseDevice, e1.Timestamp, e1.Delta);
                eventOrg.RoutedEvent = MouseWheelEvent;
                eventOrg.Source = sender1;
                PageListView.RaiseEvent(eventOrg);
            };
          
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SETCURSOR)
            {
                // Flashes and shakes only for these two fixed lParam values of WM_SETCURSOR. Every
                // message returns zero and leaves handled untouched.
                if (lParam.ToInt32() == 0x202FFFE || lParam.ToInt32() == 0x201FFFE)
                {
                    this.FlashWindow(3, 100);
                    Shake();
                }
            }
            return System.IntPtr.Zero;
        }
        private void Shake()
        {
            PlayListEditViewModel playListEditViewModel = (PlayListEditViewModel)this.DataContext;
            playListEditViewModel.Shake();
        }
        private void OnMouseMove(object sender ,System.Windows.Input.MouseEventArgs e)
        {
          
            if (lastDragPoint.HasValue)
            {
                // Dragging pans only while the scroll viewer has focus. Otherwise the drag point
                // is kept but nothing scrolls.
                if (!scrollViewer.IsFocused)
                {
                    return;
                }
                Point posNow = e.GetPosition(scrollViewer);

                // Deltas are taken from the last move, not from the press point, and the offset
                // moves against them. Moving the mouse 10 to the right lowers the horizontal
                // offset by 10.
                double dX = posNow.X - lastDragPoint.Value.X;
                double dY = posNow.Y - lastDragPoint.Value.Y;

                lastDragPoint = posNow;

                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - dX);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - dY);
            }
        }
        private void OnMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point pos = e.GetPosition(scrollViewer);
            #region 修改拖拽
            // Only presses inside the viewport start a drag.
            if (pos.X <= scrollViewer.ViewportWidth && pos.Y < scrollViewer.ViewportHeight) //make sure we still can use the scrollbars 
            {
                scrollViewer.Cursor = System.Windows.Input.Cursors.SizeAll;
                lastDragPoint = pos;
            }
            e.Handled = false;//为了当前scrollviewer可以滚动
            #endregion
        }
        private void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            #region 对应上面的变化进行修改
            scrollViewer.Cursor = System.Windows.Input.Cursors.Arrow;
            scrollViewer.ReleaseMouseCapture();
            // Clearing the drag point ends panning in OnMouseMove.
            lastDragPoint = null;
            e.Handled = false;
            #endregion
        }
        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Without Left Ctrl the event stays unhandled, so the wheel scrolls normally.
            if (!Keyboard.IsKeyDown(Key.LeftCtrl))
            {
            }
            else
            {
                lastMousePositionOnTarget = Mouse.GetPosition(grid);

                if (e.Delta > 0)
                {
                    // Zoom grows in steps of 0.1 only while below 20, so the largest scale is
                    // about 20.
                    if (_scaleX < 20)
                    {
                        _scaleX += 0.1;
                        _scaleY += 0.1;
                        // Shows a rounded percentage, for example 1.1 becomes 110.
                        percentValue.Text = Convert.ToInt32((_scaleX * 100)).ToString();
                    }
                }
                if (e.Delta < 0)
                {
                    // Once the scale drops below 0.2 it stops shrinking, so the smallest scale is
                    // about 0.1. The same bounds apply to the buttons below.
                    if (_scaleX < 0.2)
                        return;
                    _scaleX -= 0.1;
                    _scaleY -= 0.1;
                    percentValue.Text = Convert.ToInt32((_scaleX * 100)).ToString();
                }

                ValueChanged();

                e.Handled = true;
            }
        }

        private void ValueChanged()
        {
            scaleTransform.ScaleX = _scaleX;
            scaleTransform.ScaleY = _scaleY;

            // The viewport centre is recorded right after the scale is set, before the layout pass
            // that raises ScrollChanged, so that handler can compare it with the centre
            // afterwards.
            Point relativePoint = new Point(this.scrollViewer.ViewportWidth / 2, this.scrollViewer.ViewportHeight / 2);
            lastCenterPositionOnTarget = scrollViewer.TranslatePoint(relativePoint, grid);
        }

        void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // This only reacts when the extent changed, which is what a new scale causes. Plain
            // scrolling leaves the extent alone and is ignored here.
            if (e.ExtentHeightChange != 0 || e.ExtentWidthChange != 0)
            {
                Point? targetBefore = null;
                Point? targetNow = null;

                // The mouse anchor is set only by Ctrl+wheel and takes priority. Button zooms
                // leave it null, so they keep the viewport centre fixed instead.
                if (!lastMousePositionOnTarget.HasValue)
                {
                    if (lastCenterPositionOnTarget.HasValue)
                    {
                        var centerOfViewport = new Point(scrollViewer.ViewportWidth / 2, scrollViewer.ViewportHeight / 2);
                        Point centerOfTargetNow = scrollViewer.TranslatePoint(centerOfViewport, grid);

                        targetBefore = lastCenterPositionOnTarget;
                        targetNow = centerOfTargetNow;
                    }
                }
                else
                {
                    targetBefore = lastMousePositionOnTarget;
                    targetNow = Mouse.GetPosition(grid);

                    // The mouse anchor is used once. Later extent changes fall back to the
                    // viewport centre saved by ValueChanged.
                    lastMousePositionOnTarget = null;
                }

                if (targetBefore.HasValue)
                {
                    double dXInTargetPixels = targetNow.Value.X - targetBefore.Value.X;
                    double dYInTargetPixels = targetNow.Value.Y - targetBefore.Value.Y;

                    // Extent is measured in scaled pixels and the grid in unscaled ones, so this
                    // ratio converts the shift. With a grid Width of 1000 and an extent of 2000
                    // the ratio is 2, and a 5-unit shift moves the offset by 10.
                    double multiplicatorX = e.ExtentWidth / grid.Width;
                    double multiplicatorY = e.ExtentHeight / grid.Height;

                    double newOffsetX = scrollViewer.HorizontalOffset - dXInTargetPixels * multiplicatorX;
                    double newOffsetY = scrollViewer.VerticalOffset - dYInTargetPixels * multiplicatorY;

                    // An unset grid Width or Height is NaN in WPF, which makes these offsets NaN,
                    // so scrolling is skipped rather than passed NaN.
                    if (double.IsNaN(newOffsetX) || double.IsNaN(newOffsetY))
                    {
                        return;
                    }

                    scrollViewer.ScrollToHorizontalOffset(newOffsetX);
                    scrollViewer.ScrollToVerticalOffset(newOffsetY);
                }
            }
        }
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            PlayListEditViewModel pem = (PlayListEditViewModel)this.DataContext;
            if (pem != null)
            {
                // Playback is stopped before any dialog, so it ends even if a later prompt cancels
                // the close.
                if (pem.IsOnPlaying)
                {
                    pem.ClosePlay();
                    DaemonServiceRegister.GetInstance().LogoutDaemon();
                }
                if (pem.IsLoadingWidget)
                {
                    // Declining either prompt cancels the close and skips the save check below.
                    bool res=DialogHelper.ShowDialog(ResourceDictionaryManager.GetResource("PlaylistEditColseerror"), DialogTypeEnum.Width320Height170);
                    if (res) { }
                    else {
                        e.Cancel = true;
                        return;
                    }
                }
                if (pem.IsPreviewing)
                {
                    bool res = DialogHelper.ShowDialog(ResourceDictionaryManager.GetResource("IsVPlayerPlaying"), DialogTypeEnum.Width320Height170);
                    if (res)
                    {
                        pem.ClosePreview();
                    }
                    else {
                        e.Cancel = true;
                        return;
                    }
                }
                // Unsaved changes are found by comparing this serialization with the stored
                // string. Equal text closes without asking.
                string sV = Evtavo.Platform.JsonConvert.iJsonConvert.SerializeObject(pem.PlayListModel, 1);
                if (sV == pem.TempPlayListModel)
                {
                    if (pem.IsInsertPlay)
                    {
                        DfValueManager.SaveAllTheDfValue();
                    }
                    e.Cancel = false;
                    DfValueManager.ClearAllTheDfValue();
                }
                else
                {
                    DialogWindow dd = new DialogWindow();
                    dd.Owner = System.Windows.Application.Current.MainWindow;
                    DialogBoxViewModel vm = (DialogBoxViewModel)dd.DataContext;
                    dd.Owner = pem.OwnerWindow;
                    if (pem.IsInsertPlay) {
                        vm.Content = ResourceDictionaryManager.GetResource("CloseInsetTip");
                        // Closing reads e.Cancel after this handler returns, so the callback's
                        // value applies only if it runs before ShowDialog returns.
                        vm.Callback = new Action<string>((string res)=> {
                            switch (res)
                            {
                                case "-1"://取消
                                    e.Cancel = true;
                                    break;
                                case "1"://yes
                                    e.Cancel = false;
                                    DfValueManager.SaveAllTheDfValue();
                                    break;
                                case "0"://no
                                    e.Cancel = true;
                                    break;
                            }
                            DfValueManager.ClearAllTheDfValue();
                            if(ConfigFileManager.MediaDateConfigFile!=null)ConfigFileManager.MediaDateConfigFile.MediaDateConfig.Clear();
                        });
                    }
                    else
                    {
                        ((DialogBoxViewModel)dd.DataContext).Content = ResourceDictionaryManager.GetResource("PlaylistEditView_CloseTip");
                        vm.Callback = new Action<string>((string res) => {
                            if (res == "-1")//取消
                            {
                                e.Cancel = true;
                            }
                            if (res == "1")//yes
                            {
                                bool saveResult = pem.SavePlaylist();
                                if (saveResult)
                                {
                                    e.Cancel = false;
                                    pem.IsChangedPlaylistItem = true;
                                }
                                else
                                {
                                    e.Cancel = true;
                                    pem.IsChangedPlaylistItem = true;
                                }
                            }
                            if (res == "0")//no
                            {
                                pem.IsChangedPlaylistItem = true;
                                e.Cancel = false;
                            }
                            DfValueManager.ClearAllTheDfValue();
                            if (ConfigFileManager.MediaDateConfigFile != null) ConfigFileManager.MediaDateConfigFile.MediaDateConfig.Clear();//关闭的时候清空已经插件的数据
                            DfValueManager.ClearAllTheDfValue();
                        });
                    }
                   dd.ShowDialog();
                }
            }
        }

        private void PlaylistEditWindow_MouseLeave(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// 放大
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            if (_scaleX < 20)
            {
                _scaleX+=0.1;
                _scaleY +=0.1;
                percentValue.Text = Convert.ToInt32((_scaleX * 100)).ToString();
                ValueChanged();
                _needAdjust = false;
            }
        }
        /// <summary>
        /// 缩小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_Click_1(object sender, RoutedEventArgs e)
        {
            if (_scaleX < 0.2)
                return;
            _scaleX -= 0.1;
            _scaleY -= 0.1;
            percentValue.Text = Convert.ToInt32((_scaleX * 100)).ToString();
            ValueChanged();
            _needAdjust = false;
        }
        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RestoreOriginalSize_Click(object sender, RoutedEventArgs e)
        {
            _scaleX = 1;
            _scaleY = 1;
            percentValue.Text = Convert.ToInt32((_scaleX * 100)).ToString();
            ValueChanged();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scroll = sender as ScrollViewer;
            // Scrolls vertically by the raw wheel delta. A standard notch of 120 moves the offset
            // by 120.
            scroll.ScrollToVerticalOffset(scroll.VerticalOffset - e.Delta);
        }

        private void seeGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The canvas refits itself on resize only until the user zooms with a button. The fit
            // button turns this back on, and restore leaves the flag as it was.
            if (_needAdjust)
            {
                AdjustWH();
            }
        }
        /// <summary>
        /// 适应屏幕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_Click_2(object sender, RoutedEventArgs e)
        {
            AdjustWH();
            _needAdjust = true;
        }
        private void AdjustWH()
        {
            double w = this.seeGrid.ActualWidth;
            double h = this.seeGrid.ActualHeight;
            PlayListEditViewModel pem = (PlayListEditViewModel)this.DataContext;
            double sW = pem.PlayListModel.width;
            double sH = pem.PlayListModel.height;
            // Each ratio is floored to one decimal and the smaller one is used, so the whole page
            // fits. A 800x600 view with a 1920x1080 playlist gives 0.4 and 0.5, so the scale is
            // 0.4 and the text reads 40.
            double reW = Math.Floor(w / sW * 10) / 10.0;
            double reH = Math.Floor(h / sH * 10) / 10.0;
            double re = reW < reH ? reW : reH;
            // A view under a tenth of the playlist size floors to 0, so 0.1 is used to keep the
            // canvas visible.
            if (re == 0) re = 0.1;
            _scaleX = re;
            _scaleY = re;
            percentValue.Text = Convert.ToInt32((re * 100)).ToString();
            ValueChanged();
        }
    }
}
