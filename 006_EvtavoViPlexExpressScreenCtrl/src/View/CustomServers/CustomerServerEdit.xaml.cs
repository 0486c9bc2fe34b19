/*
 * Window code-behind with no logic of its own beyond loading its XAML and making the main window
 * its owner.
 */
using System.Windows;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.CustomServers;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.CustomServers
{
    /// <summary>
    /// CustomerServerEdit.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerServerEdit : Window
    {
        public CustomerServerEdit()
        {
            InitializeComponent();
            Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }
    }
}
