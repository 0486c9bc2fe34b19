/*
 * Main window code-behind; the constructor only builds the layout defined in XAML.
 */
using System.Windows;

namespace Evtavo.Platform.DHCPServerControl
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
