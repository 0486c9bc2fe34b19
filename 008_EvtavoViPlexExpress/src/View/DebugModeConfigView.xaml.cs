/*
 * Holds no logic beyond setup. It loads its XAML and takes Application.Current.MainWindow as
 * owner, where the sibling views use GlobalVariable.MainWindow.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.Language;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.WebSocket;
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
            this.Owner = System.Windows.Application.Current.MainWindow;

        }
    }
}
