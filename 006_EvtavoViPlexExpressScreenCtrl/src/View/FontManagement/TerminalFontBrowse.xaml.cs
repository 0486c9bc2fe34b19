/*
 * Window code-behind whose constructor loads its XAML, then parents the window to the global main
 * window.
 */
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.FontManagement
{
    /// <summary>
    /// TerminalFontBrowse.xaml 的交互逻辑
    /// </summary>
    public partial class TerminalFontBrowse : Window
    {
        public TerminalFontBrowse()
        {
            InitializeComponent();
            Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }
    }
}
