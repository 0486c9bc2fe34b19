/*
 * Code-behind for UC_HDMIFrist; it only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.VideoSource {
    /// <summary>
    /// UC_HDMIFrist.xaml 的交互逻辑
    /// </summary>
    public partial class UC_HDMIFrist : UserControl {
        public UC_HDMIFrist() {
            InitializeComponent();
        }
    }
}
