/*
 * User control code-behind whose construction only builds the XAML-declared content, with no
 * further logic here.
 */
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.FontManagement
{
    /// <summary>
    /// UC_FontManagement.xaml 的交互逻辑
    /// </summary>
    public partial class UC_FontManagement : UserControl
    {
        public UC_FontManagement()
        {
            InitializeComponent();
        }
    }
}
