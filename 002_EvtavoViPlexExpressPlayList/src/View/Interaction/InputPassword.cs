/*
 * Loads the window's XAML and assigns the main window as owner, so it stays above it and closes
 * with it.
 */
using System.Windows;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.PlayList.View.Interaction
{
    /// <summary>
    /// InputPassword.xaml 的交互逻辑
    /// </summary>
    public partial class InputPassword : Window
    {
        public InputPassword()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }
    }
}
