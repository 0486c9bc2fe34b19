/*
 * Stand-alone play page that keeps its scroll viewer at the bottom whenever the viewer or its grid
 * resizes. It raises StopEvent on key presses in a time picker. A hyperlink climbs to the hosting
 * main board window and switches it to the stand-alone play view.
 */
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ScreenCtrl.Control;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.EmergencyChannel.Control;
using Evtavo.ViPlex.Express.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.StandAlonePlay
{
    /// <summary>
    /// StandAlonePlayView.xaml 的交互逻辑
    /// </summary>
    public partial class StandAlonePlayView : UserControl
    {
        public delegate void StopEventHandler();
        public event StopEventHandler StopEvent;

        public StandAlonePlayView()
        {
            InitializeComponent();
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var tempSender = sender as ScrollViewer;
            if (tempSender != null)
            {
                // The sum is always at least the bottom offset (extent minus viewport), and the
                // viewer clamps larger offsets. For example, extent 800 and viewport 300 scroll to
                // offset 500.
                var tempValue = tempSender.ActualHeight + tempSender.ViewportHeight + tempSender.ExtentHeight;
                tempSender.ScrollToVerticalOffset(tempValue);
            }
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Scrolls the same named viewer to the bottom when the grid resizes.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.ActualHeight + scrollViewer.ViewportHeight + scrollViewer.ExtentHeight);
        }

        private void TimeSpanPicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key in the time picker raises StopEvent; it does nothing if nothing has subscribed.
            StopEvent?.Invoke();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The search starts above StandAlonePlayWindow's own parent and climbs the visual
                // tree until it finds a Window or reaches the root.
                DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(this.StandAlonePlayWindow.Parent);
                while ((parent != null) && !(parent is Window))
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);

                if (parent is Window)
                {
                    // If the window is not a CtrlMainBoard, or its DataContext is another type,
                    // the cast throws and the empty catch leaves the view unchanged.
                    CtrlMainBoard window = (CtrlMainBoard)parent;
                    var content = (ViewModel.CtrlMainBoardViewModel)window.DataContext;
                    // The NavigatorEnum value, converted to int, serves as the view index.
                    content.SelectedViewIndex = Convert.ToInt32(ViewModel.NavigatorEnum.StandAlonePlay);
                }
            }
            catch (Exception)
            {

            }

        }
    }
}
