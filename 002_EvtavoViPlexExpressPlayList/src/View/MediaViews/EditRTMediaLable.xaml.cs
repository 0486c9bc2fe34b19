/*
 * Loads this window's XAML and sets the main window as owner, keeping it above that window.
 */
using System.Windows;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.PlayList.View.MediaViews
{
    /// <summary>
    /// EditRTMediaLable.xaml 的交互逻辑
    /// </summary>
    public partial class EditRTMediaLable : System.Windows.Window
    {
        public EditRTMediaLable()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }
    }
}
