/*
 * Code-behind for a user control whose only code builds the content declared in its XAML.
 */
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.BrightnessAdjust
{
    /// <summary>
    /// UC_BrightnessAdjust.xaml 的交互逻辑
    /// </summary>
    public partial class UC_BrightnessAdjust : UserControl
    {
        public UC_BrightnessAdjust()
        {
            InitializeComponent();
        }
    }
}
