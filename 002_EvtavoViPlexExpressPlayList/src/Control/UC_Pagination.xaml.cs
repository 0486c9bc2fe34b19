/*
 * Code-behind for a pagination user control; its only logic builds the content declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_Pagination.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Pagination : UserControl
    {
        public UC_Pagination()
        {
            InitializeComponent();
        }
    }
}
