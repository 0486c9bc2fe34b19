/*
 * Code-behind for the sensor control page. Its hyperlink handler finds the window hosting the
 * control and sets that window's main board view model to the terminal upgrade page, following the
 * same steps as the RF management control. Exceptions are caught and ignored.
 */
using Evtavo.ViPlex.Express.ScreenCtrl.View;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Evtavo.ViPlex.Express.ViewModel;
using Evtavo.ViPlex.Express.ViewModel.Control_ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using System.Windows.Controls.Primitives;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.Sensor
{
    /// <summary>
    /// 感应器控制
    /// </summary>
    public partial class UC_SensorMain : UserControl
    {
        public UC_SensorMain()
        {
            InitializeComponent();

        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The search starts from the parent of the named element UC_SensorMainWindow; if
                // that parent is null, GetParent throws and the catch absorbs it.
                DependencyObject item = VisualTreeHelper.GetParent(this.UC_SensorMainWindow.Parent);
                while (item != null && !(item is Window))
                {
                    item = VisualTreeHelper.GetParent(item);
                }

                // A null item after the loop means there is no Window ancestor, so nothing
                // changes.
                if (item is Window)
                {
                    CtrlMainBoard Window = (CtrlMainBoard)item;
                    // This assumes the window's DataContext is a CtrlMainBoardViewModel; if it is
                    // not, the cast throws and the error is ignored.
                    CtrlMainBoardViewModel CtrlMainBoardViewModelWindow = (CtrlMainBoardViewModel)Window.DataContext;
                    // The view index is the enum's numeric value, so TerminalUpgrade sets it to
                    // 13.
                    CtrlMainBoardViewModelWindow.SelectedViewIndex = Convert.ToInt32(NavigatorEnum.TerminalUpgrade);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
