/*
 * A dialog window that creates a ConnectViewModel and fills it from the optional screen list, the
 * SSH flag and the SSH callback. It binds that view model to the grid, puts keyboard focus on the
 * password box once loaded, and tells the view model when the window closes.
 */
using System.Collections.Generic;
using System.Windows;
using Evtavo.Platform;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// ConnectView.xaml 的交互逻辑
    /// </summary>
    public partial class ConnectView
    {
        private ConnectViewModel login;

        public ConnectView(List<ScreenProtoModel> modelList=null, 
                                    bool isSsh = false, System.Action action = null)
        {
            this.InitializeComponent();
            this.login = new ConnectViewModel();
            this.login.ModelList = modelList;
            this.login.IsSsh = isSsh;
            this.login.SshAction = action;
            this.grid.DataContext = this.login;
            // Owning the window to the main window keeps it above the main window and ties its
            // minimising and closing to it.
            this.Owner = GlobalVariable.MainWindow;
        }

        private void WindowsForm_Loaded(object sender, RoutedEventArgs e)
        {
            this.password.Focus();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
        }

        private void WindowsForm_Closed(object sender, System.EventArgs e)
        {
            this.login.OnClosed();
        }
    }
}
