/*
 * A window whose constructor loads its markup and then makes the application's main window its
 * owner, so it stays above that window.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// UNAndPWWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UNAndPWWindow : Window
    {
        public UNAndPWWindow()
        {
            InitializeComponent();
            this.Owner =Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }
    }
}
