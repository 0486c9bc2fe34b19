/*
 * Loads the window's markup and attaches it to the main window as owner, which keeps it in front
 * of that window and closes it along with it.
 */
using Evtavo.Platform.Global;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// Settings.xaml 的交互逻辑
    /// </summary>
    public partial class Settings : Window
    {
        public Settings()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }
    }
}
