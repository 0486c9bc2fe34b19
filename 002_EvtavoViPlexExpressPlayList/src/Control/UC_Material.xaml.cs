/*
 * The constructor only calls InitializeComponent, which builds this WPF user control from its
 * XAML-declared elements.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_Material.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Material : System.Windows.Controls.UserControl
    {
        
        public UC_Material()
        {
            InitializeComponent();
        }
        
    }
}
