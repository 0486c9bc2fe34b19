/*
 * Code-behind for a window that loads its markup, then makes the main window its owner unless an
 * owner is already set or it is itself the main window.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Model;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.RFManagement
{
    /// <summary>
    /// FollowDeviceListView.xaml 的交互逻辑
    /// </summary>
    public partial class FollowDeviceListView : Window
    {
        public FollowDeviceListView()
        {
            InitializeComponent();

            if (Owner == null && this != Evtavo.Platform.Global.GlobalVariable.MainWindow)
                this.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }
    }
}
