/*
 * Code-behind for a user control whose only behaviour is a hyperlink handler. The handler walks up
 * the visual tree from the control's parent to the hosting window, then tells that window's view
 * model to show the terminal upgrade page. Any exception along the way is swallowed, so a failed
 * lookup leaves the current page unchanged.
 */
using Evtavo.ViPlex.Express.ScreenCtrl.View;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using Evtavo.ViPlex.Express.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.RFManagement
{
    /// <summary>
    /// UC_RFManagement.xaml 的交互逻辑
    /// </summary>
    public partial class UC_RFManagement : UserControl
    {
        public UC_RFManagement()
        {
            InitializeComponent();
        }
  

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DependencyObject item = VisualTreeHelper.GetParent(this.UC_RFManagementWindow.Parent);
                // Climbs one ancestor at a time and stops at the first Window, or at the tree
                // root, where GetParent returns null.
                while (item != null && !(item is Window))
                {
                    item = VisualTreeHelper.GetParent(item);
                }

                if (item is Window)
                {
                    // If the window is not a CtrlMainBoard, or its DataContext is not a
                    // CtrlMainBoardViewModel, the cast throws and the empty catch makes the click
                    // a no-op.
                    CtrlMainBoard Window = (CtrlMainBoard)item;
                    CtrlMainBoardViewModel CtrlMainBoardViewModelWindow = (CtrlMainBoardViewModel)Window.DataContext;
                    // Switches the main board to the page at index 13 (TerminalUpgrade).
                    CtrlMainBoardViewModelWindow.SelectedViewIndex = Convert.ToInt32(NavigatorEnum.TerminalUpgrade);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
