/*
 * Hosts the program editor: it builds the editor's view model from the program and keeps a JSON
 * snapshot taken when the editor opens. On close, GetRes compares the program's current JSON with
 * that snapshot to decide whether to ask about saving. The rest runs the preview canvas.
 * Ctrl+wheel, the zoom buttons and fit-to-area all change one shared scale pair, which
 * ValueChanged applies to scaleTransform. OnScrollViewerScrollChanged then shifts the scroll
 * offsets so the point under the mouse, or else the viewport centre, stays in place, and a
 * left-button drag pans the view. Wheel zoom and that scroll correction only work once
 * PlaylistEditWindow_Loaded has wired their handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.Data;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// PlayList_Edit_UC.xaml 的交互逻辑：the program editor as a control, for the windows that host it
    /// (PlayList_EditWindow, the stand-alone mode window).
    /// </summary>
    public partial class PlayList_Edit_UC : UserControl
    {
        /// <summary>
        /// Invoked only after the close prompt ends in a save or a discard; closing with no edits
        /// does not call it.
        /// </summary>
        private readonly Action flushDataGrid;

        public PlayList_Edit_UC(PlayListData playList, bool isInsertPlay, Action flushDataGrid, Window owner, ref bool isChangedPlaylistItem)
        {
            InitializeComponent();
            this.flushDataGrid = flushDataGrid;
            var vm = new PlayListEditViewModel
            {
                IsInsertPlay = isInsertPlay,
                OwnerWindow = owner,
                IsChangedPlaylistItem = isChangedPlaylistItem
            };
            vm.PlayListModel = playList;
            // The saved form the closing check compares against, taken as the editor opens.
            vm.TempPlayListModel = Platform.JsonConvert.iJsonConvert.SerializeObject(playList, 1);
            vm.PropertyChanged += Editor_PropertyChanged;
            DataContext = vm;
        }

        /// <summary>
        /// Asked when the hosting window closes: true keeps it open. Unsaved changes are offered for saving
        /// (cancel keeps the window, a failed save too).
        /// </summary>
        public bool GetRes()
        {
            var vm = (PlayListEditViewModel)DataContext;
            // Playback stops here whatever the outcome, even when the window ends up staying open.
            if (vm.IsOnPlaying)
                vm.ClosePlay();
            // Both sides are serialized with the same argument, so the texts differ only if some
            // serialized property was edited; equal text closes without a prompt.
            if (Platform.JsonConvert.iJsonConvert.SerializeObject(vm.PlayListModel, 1) == vm.TempPlayListModel)
            {
                DfValueManager.ClearAllTheDfValue();
                return false;
            }
            // Stays true unless the dialog answers "1" with a successful save, or "0"; any other
            // answer keeps the window open.
            bool cancel = true;
            var dialog = new DialogWindow { Owner = vm.OwnerWindow };
            var dialogVM = (DialogBoxViewModel)dialog.DataContext;
            dialogVM.Content = ResourceDictionaryManager.GetResource("PlaylistEditView_CloseTip");
            dialogVM.Callback = res =>
            {
                if (res == "1")
                {
                    // A failed save returns false, so cancel stays true and the editor stays open
                    // with its edits.
                    cancel = !vm.SavePlaylist();
                    vm.IsChangedPlaylistItem = true;
                }
                else if (res == "0")
                {
                    cancel = false;
                    vm.IsChangedPlaylistItem = true;
                }
            };
            // The dialog is modal, so the callback has already set cancel by the time the check
            // below runs.
            dialog.ShowDialog();
            if (!cancel)
            {
                DfValueManager.ClearAllTheDfValue();
                flushDataGrid?.Invoke();
            }
            return cancel;
        }

        /// <summary>
        /// While true, every size change of seeGrid refits the scale. The zoom buttons clear it so
        /// a manual zoom survives resizes, the fit button sets it again, and wheel zoom and restore
        /// leave it as it is.
        /// </summary>
        private bool _needAdjust = true;
        double _scaleX = 1;
        double _scaleY = 1;
        /// <summary>
        /// Grid-space anchors for OnScrollViewerScrollChanged. The mouse anchor is set by
        /// Ctrl+wheel and used once; the centre anchor is refreshed by every ValueChanged and never
        /// cleared.
        /// </summary>
        Point? lastCenterPositionOnTarget;
        Point? lastMousePositionOnTarget;
        /// <summary>
        /// Viewport position of the previous drag step; null when no drag is in progress.
        /// </summary>
        Point? lastDragPoint;
        /// <summary>
        /// 窗体加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlaylistEditWindow_Loaded(object sender, RoutedEventArgs e)
        {
            scrollViewer.ScrollChanged += OnScrollViewerScrollChanged;
            scrollViewer.PreviewMouseWheel += OnPreviewMouseWheel;        
            // Each preview wheel on the list is raised again as a bubbling MouseWheel event from
            // the list itself, with the same device, timestamp and delta.
            this.PageListView.PreviewMouseWheel += (sender1, e1) =>
            {
                MouseWheelEventArgs eventOrg = new MouseWheelEventArgs(e1.MouseDevice, e1.Timestamp, e1.Delta);
                eventOrg.RoutedEvent = MouseWheelEvent;
                eventOrg.Source = sender1;
                PageListView.RaiseEvent(eventOrg);
            };
          
        }
        private void OnMouseMove(object sender ,System.Windows.Input.MouseEventArgs e)
        {
          
            if (lastDragPoint.HasValue)
            {
                // Panning happens only while the scroll viewer has keyboard focus; otherwise the
                // move is ignored but the drag point is kept.
                if (!scrollViewer.IsFocused)
                {
                    return;
                }
                Point posNow = e.GetPosition(scrollViewer);

                double dX = posNow.X - lastDragPoint.Value.X;
                double dY = posNow.Y - lastDragPoint.Value.Y;

                lastDragPoint = posNow;

                // Offsets move against the pointer so the content follows it: dragging 20 px right
                // lowers HorizontalOffset by 20.
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - dX);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - dY);
            }
        }
        private void OnMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point pos = e.GetPosition(scrollViewer);
            #region 修改拖拽
            // Only presses inside the viewport start a drag, so presses on the scrollbars keep
            // working.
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
            // Releasing capture here ends any mouse capture the scroll viewer took during the
            // press.
            scrollViewer.ReleaseMouseCapture();
            lastDragPoint = null;
            e.Handled = false;
            #endregion
        }
        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only the left Ctrl key zooms; without it the wheel is left unhandled and scrolls as
            // usual.
            if (!Keyboard.IsKeyDown(Key.LeftCtrl))
            {
            }
            else
            {
                lastMousePositionOnTarget = Mouse.GetPosition(grid);

                if (e.Delta > 0)
                {
                    // Zoom-in stops once the scale reaches 20; each notch adds 0.1, so a scale of
                    // 1.1 shows "110".
                    if (_scaleX < 20)
                    {
                        _scaleX += 0.1;
                        _scaleY += 0.1;
                        percentValue.Text = Convert.ToInt32((_scaleX * 100)).ToString();
                    }
                }
                if (e.Delta < 0)
                {
                    // Zoom-out stops once the scale drops below 0.2, so the lowest reachable scale
                    // is about 0.1.
                    if (_scaleX < 0.2)
                        return;
                    _scaleX -= 0.1;
                    _scaleY -= 0.1;
                    percentValue.Text = Convert.ToInt32((_scaleX * 100)).ToString();
                }

                ValueChanged();

                // Marking the event handled stops the same notch from also scrolling the view.
                e.Handled = true;
            }
        }

        private void ValueChanged()
        {
            scaleTransform.ScaleX = _scaleX;
            scaleTransform.ScaleY = _scaleY;

            Point relativePoint = new Point(this.scrollViewer.ViewportWidth / 2, this.scrollViewer.ViewportHeight / 2);
            // Records which grid point sits at the viewport centre, so the scroll handler can keep
            // it centred when the new scale changes the extent.
            lastCenterPositionOnTarget = scrollViewer.TranslatePoint(relativePoint, grid);
        }

        void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Runs only when the extent changes, which follows a scale change; plain scrolling
            // skips it.
            if (e.ExtentHeightChange != 0 || e.ExtentWidthChange != 0)
            {
                Point? targetBefore = null;
                Point? targetNow = null;

                // The mouse anchor takes priority over the centre anchor and is cleared once used.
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

                    lastMousePositionOnTarget = null;
                }

                if (targetBefore.HasValue)
                {
                    double dXInTargetPixels = targetNow.Value.X - targetBefore.Value.X;
                    double dYInTargetPixels = targetNow.Value.Y - targetBefore.Value.Y;

                    // Converts a shift in grid units into scroll pixels. If grid.Width is not set
                    // it is NaN, so the offsets become NaN and the return below skips the scroll.
                    double multiplicatorX = e.ExtentWidth / grid.Width;
                    double multiplicatorY = e.ExtentHeight / grid.Height;

                    // Example: grid x 500 was under the mouse and 450 is there now, with
                    // multiplier 2; the offset grows by 100, bringing 500 back under the mouse.
                    double newOffsetX = scrollViewer.HorizontalOffset - dXInTargetPixels * multiplicatorX;
                    double newOffsetY = scrollViewer.VerticalOffset - dYInTargetPixels * multiplicatorY;

                    if (double.IsNaN(newOffsetX) || double.IsNaN(newOffsetY))
                    {
                        return;
                    }

                    scrollViewer.ScrollToHorizontalOffset(newOffsetX);
                    scrollViewer.ScrollToVerticalOffset(newOffsetY);
                }
            }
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
                // A manual zoom turns off refitting on resize.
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
            // Resets the scale to 100% but leaves the refit-on-resize setting unchanged.
            _scaleX = 1;
            _scaleY = 1;
            percentValue.Text = Convert.ToInt32((_scaleX * 100)).ToString();
            ValueChanged();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scroll = sender as ScrollViewer;
            // Scrolls by the raw wheel delta in pixels: one notch up (delta 120) moves the view
            // 120 up.
            scroll.ScrollToVerticalOffset(scroll.VerticalOffset - e.Delta);
        }

        private void seeGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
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
            // Each ratio is rounded down to one decimal. A 1000x600 area and a 1920x1080 program
            // give 0.5 for width and 0.5 for height, so the scale is 0.5, shown as "50".
            double reW = Math.Floor(w / sW * 10) / 10.0;
            double reH = Math.Floor(h / sH * 10) / 10.0;
            double re = reW < reH ? reW : reH;
            // When the area is smaller than a tenth of the program, the ratio floors to 0, so 0.1
            // is used.
            if (re == 0) re = 0.1;
            _scaleX = re;
            _scaleY = re;
            percentValue.Text = Convert.ToInt32((re * 100)).ToString();
            ValueChanged();
        }
    }
}
