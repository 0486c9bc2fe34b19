/*
 * Code-behind for a window that only loads its markup; it keeps no state and handles no events in
 * code.
 */
using System.Windows;
using System.Windows.Controls;

using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.Platform.Log;
using Evtavo.Platform.Model;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;

using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ServerConfig;
namespace Evtavo.ViPlex.Express.ScreenCtrl.View.ServerConfig
{
    /// <summary>
    /// AddUserDefinedServer.xaml 的交互逻辑
    /// </summary>
    public partial class AddUserDefinedServer : Window
    { 
      

        public AddUserDefinedServer()
        {
            // Builds the controls declared in the XAML; without it the window opens empty.
            InitializeComponent();
        }
    }
}
