/*
 * Owned window whose Closing handler invokes ServerFormClosing only when its view model's
 * CheckIsSame returns false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.CustomServers;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.CustomServers
{
    /// <summary>
    /// CustomerServer.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerServer : Window
    {
        /// <summary>
        /// The creator assigns this; if it stays null, closing notifies no one.
        /// </summary>
        public Action ServerFormClosing;

        public CustomerServer()
        {
            InitializeComponent();
            Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }

        private void window_Closing(object sender, CancelEventArgs e)
        {
            // DataContext must be a CustomerServerViewModel here, and the handler never cancels
            // the close.
            var tmp = (CustomerServerViewModel)DataContext;
            if (!tmp.CheckIsSame())
            {
                ServerFormClosing?.Invoke();
            }
        }
    }
}
