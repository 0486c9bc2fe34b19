using Evtavo.Platform.BLL.ShortCut;
using Evtavo.Platform.BLL.TestCenter;
using Evtavo.Platform.Global;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.Language;
using Evtavo.Platform.LocalWebServer;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.WebSocket;
using Evtavo.ViPlex.Express.Application;
using Evtavo.ViPlex.Express.DataCenter;
using Evtavo.ViPlex.Express.Global;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// DebugModeConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class DebugModeConfigView : Window
    {
        public DebugModeConfigView()
        {
            InitializeComponent();
            // Unlike the other dialogs here, the owner is the application's current MainWindow
            // rather than the shared global main window.
            this.Owner = System.Windows.Application.Current.MainWindow;

        }
    }
}
