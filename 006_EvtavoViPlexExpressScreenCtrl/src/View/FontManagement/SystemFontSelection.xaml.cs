/*
 * Window code-behind that only loads its XAML and sets the global main window as its owner.
 */
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.FontManagement
{
    /// <summary>
    /// SystemFontSelection.xaml 的交互逻辑
    /// </summary>
    public partial class SystemFontSelection : Window
    {
        public SystemFontSelection()
        {
            InitializeComponent();
            Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }

    }
}
