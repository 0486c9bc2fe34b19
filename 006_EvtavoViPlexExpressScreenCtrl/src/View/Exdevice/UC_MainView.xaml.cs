/*
 * User control code-behind whose constructor only builds the content declared in its XAML file.
 */
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.Exdevice
{
    /// <summary>
    /// UC_MainView.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MainView : UserControl
    {
        public UC_MainView()
        {
            InitializeComponent();
        }
    }
}
