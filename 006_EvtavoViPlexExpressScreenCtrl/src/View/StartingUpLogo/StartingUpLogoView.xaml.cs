/*
 * Startup logo page that pins its scroll viewer to the bottom on every resize of the viewer or its
 * grid. It raises its own StopEvent on key presses in a time picker. A hyperlink finds the hosting
 * main board window and sets that board's selected view to the startup logo entry.
 */
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static Evtavo.ViPlex.Express.ScreenCtrl.View.StandAlonePlay.StandAlonePlayView;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.StartingUpLogo
{
    /// <summary>
    /// StartingUpLogoView.xaml 的交互逻辑
    /// </summary>
    public partial class StartingUpLogoView : UserControl
    {
        public delegate void StopEventHandler();
        public event StopEventHandler StopEvent;

        public StartingUpLogoView()
        {
            InitializeComponent();
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var tempSender = sender as ScrollViewer;
            if (tempSender != null)
            {
                // Adding the three heights always reaches or passes the bottom offset, and the
                // viewer clamps the excess. For example, extent 1000 and viewport 400 end at
                // offset 600.
                var tempValue = tempSender.ActualHeight + tempSender.ViewportHeight + tempSender.ExtentHeight;
                tempSender.ScrollToVerticalOffset(tempValue);
            }
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same bottom scroll, triggered by the grid rather than the viewer.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.ActualHeight + scrollViewer.ViewportHeight + scrollViewer.ExtentHeight);
        }

        private void TimeSpanPicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key raises StopEvent; it does nothing if nothing has subscribed.
            StopEvent?.Invoke();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The climb begins above StartingUpLogoWindow's parent and stops at the first
                // Window, or at null when none is found.
                DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(this.StartingUpLogoWindow.Parent);
                while ((parent != null) && !(parent is Window))
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);

                if (parent is Window)
                {
                    // Any failed cast here, on the window or on its DataContext, is caught and
                    // ignored, so the selected view stays as it was.
                    CtrlMainBoard window = (CtrlMainBoard)parent;
                    var content = (ViewModel.CtrlMainBoardViewModel)window.DataContext;
                    // The enum value, converted to int, is used directly as the board's view
                    // index.
                    content.SelectedViewIndex = Convert.ToInt32(ViewModel.NavigatorEnum.StartingUpLogo);
                }
            }
            catch(Exception)
            {

            }

        }
    }
}
