/*
 * Shows a network error notice owned by the global main window; CheckUpdateView opens it modally
 * when no update info arrives.
 */
using Evtavo.Platform.Global;
using System.Windows;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// NetworkExceptionView.xaml 的交互逻辑
    /// </summary>
    public partial class NetworkExceptionView : Window
    {
        public NetworkExceptionView()
        {
            InitializeComponent();

            this.Owner = Platform.Global.GlobalVariable.MainWindow;
        }
    }
}
