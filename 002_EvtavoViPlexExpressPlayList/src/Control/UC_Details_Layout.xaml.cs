/*
 * The constructor only calls InitializeComponent, which builds this WPF user control from its
 * XAML-declared elements.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// Interaction logic for UC_Details_Layout.xaml
    /// </summary>
    public partial class UC_Details_Layout : UserControl
    {
        public UC_Details_Layout()
        {
            this.InitializeComponent();
        }
    }
}
