/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content, with
 * no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.EmergencyChannel.Control
{
    /// <summary>
    /// UC_EmergencyChannel.xaml 的交互逻辑
    /// </summary>
    public partial class UC_EmergencyChannel : UserControl
    {
        public UC_EmergencyChannel()
        {
            InitializeComponent();
        }
    }
}
