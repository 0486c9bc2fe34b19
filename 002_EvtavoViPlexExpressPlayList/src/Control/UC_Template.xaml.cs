/*
 * Code-behind for a template user control; its constructor just loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_Template.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Template : UserControl
    {
        public UC_Template()
        {
            // Without this call the control shows nothing at runtime.
            InitializeComponent();
        }
    }
}
