/*
 * A time panel that keeps its scroll viewer pinned to the bottom when the viewer or its grid
 * resizes. It raises StopEvent on any key press in the picker and sends a hyperlink click to the
 * main board's upgrade page.
 */
using Evtavo.ViPlex.Express.Views.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.Time
{
    /// <summary>
    /// TimeManagerView.xaml 的交互逻辑
    /// </summary>
    public partial class TimeManagerView : UserControl
    {
        public delegate void StopEventHandler();

        public event StopEventHandler StopEvent;
        public TimeManagerView()
        {
            InitializeComponent();
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            if (scrollViewer != null)
            {
                // Adding the actual, viewport and extent heights gives an offset past the largest
                // reachable one. The viewer clamps it, so the view ends up at the bottom.
                double y = scrollViewer.ActualHeight + scrollViewer.ViewportHeight + scrollViewer.ExtentHeight;

                scrollViewer.ScrollToVerticalOffset(y);
            }


        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.ActualHeight + this.scrollViewer.ViewportHeight + this.scrollViewer.ExtentHeight);
        }

        private void TimeSpanPicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Does nothing if nothing has subscribed to StopEvent.
            StopEvent?.Invoke();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Climbs the visual tree from the parent of the element named window until it
                // reaches the enclosing Window or runs out of parents.
                var wind = System.Windows.Media.VisualTreeHelper.GetParent(this.window.Parent);
                while (wind != null && !(wind is Window))
                {
                    wind = System.Windows.Media.VisualTreeHelper.GetParent(wind);
                }
                if (wind is Window)
                {
                    // The casts assume the Window is a CtrlMainBoard whose DataContext is a
                    // CtrlMainBoardViewModel. Any exception here is swallowed, and the click then
                    // does nothing.
                    var rootWindow = (CtrlMainBoard)wind;
                    var vm = (ViewModel.CtrlMainBoardViewModel)rootWindow.DataContext;
                    // Setting SelectedViewIndex to the integer value of TerminalUpgrade switches
                    // the main board to that page.
                    vm.SelectedViewIndex = Convert.ToInt32(ViewModel.NavigatorEnum.TerminalUpgrade);
                }
            }
            catch (Exception )
            {
            }
        }
    }
}
