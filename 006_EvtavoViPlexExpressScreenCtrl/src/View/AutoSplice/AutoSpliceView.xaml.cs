/*
 * Code-behind for the auto-splice view. When the grid or scroll viewer resizes, it scrolls the
 * viewer to its bottom and resizes the tip panel to fit. Any key press in the time-span picker
 * raises StopEvent. Clicking the hyperlink walks up the visual tree to the hosting window and sets
 * that window's view model to the AutoSplice page.
 */
namespace Evtavo.ViPlex.Express.ScreenCtrl.View.AutoSplice
{
    using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// 一键分发界面.
    /// </summary>
    public partial class AutoSpliceView : UserControl
    {
        /// <summary>
        /// 声明停止功能.
        /// </summary>
        public delegate void StopEventHandler();

        /// <summary>
        /// 事件.
        /// </summary>
        public event StopEventHandler StopEvent;

        /// <summary>
        /// 初始化.
        /// </summary>
        public AutoSpliceView()
        {
            this.InitializeComponent();
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            if (scrollViewer != null)
            {
                // The sum of the three heights is always at least the largest scrollable offset,
                // so scrolling to it leaves the view at the bottom.
                double scrollViewerHeight = scrollViewer.ActualHeight + scrollViewer.ViewportHeight + scrollViewer.ExtentHeight;
                scrollViewer.ScrollToVerticalOffset(scrollViewerHeight);
            }
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.ActualHeight + this.scrollViewer.ViewportHeight + this.scrollViewer.ExtentHeight);
            this.UpdateTextBlockWidth();
        }

        private void UpdateTextBlockWidth()
        {
            if (this.scrollViewer != null && this.tipPanel != null)
            {
                // The panel is kept 50 units narrower than the viewer, so a width of 300 gives
                // 250. Widths under 50 are clamped to 0 so the panel never gets a negative width.
                double textBlockWidth = System.Math.Max(0, this.scrollViewer.ActualWidth - 50);
                this.tipPanel.Width = textBlockWidth;
            }
        }

        private void TimeSpanPicker_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // This fires for every key, not a chosen one, and does nothing when no handler is
            // subscribed.
            this.StopEvent?.Invoke();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CtrlMainBoard windows;
                CtrlMainBoardViewModel viewModel;
                // The walk starts from the parent of AutoSpliceWindow's parent.
                DependencyObject parentControl = System.Windows.Media.VisualTreeHelper.GetParent(this.AutoSpliceWindow.Parent);
                while (parentControl != null && !(parentControl is Window))
                {
                    parentControl = System.Windows.Media.VisualTreeHelper.GetParent(parentControl);
                }

                if (parentControl is Window)
                {
                    // If the window is not a CtrlMainBoard, or its DataContext is another type,
                    // the cast throws and the empty catch ends the click quietly.
                    windows = (CtrlMainBoard)parentControl;
                    viewModel = (CtrlMainBoardViewModel)windows.DataContext;
                    viewModel.SelectedViewIndex = System.Convert.ToInt32(NavigatorEnum.AutoSplice);
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
