/*
 * Code-behind for a schedule item view that only loads its markup; its row loading handler does
 * nothing.
 */
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.AdvancedProgram.Control
{
    /// <summary>
    /// 时间信息
    /// </summary>
    public partial class UC_SchedulItem : UserControl
    {
        public UC_SchedulItem()
        {
            InitializeComponent();
        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
        }
    }
}
