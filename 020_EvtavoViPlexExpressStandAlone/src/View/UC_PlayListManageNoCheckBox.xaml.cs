using Evtavo.ViPlex.Express.PlayList.ViewModel;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// V mode's program list: the programs page's list (UC_PlayListManage) over its view model, where a program is
    /// picked rather than checked.
    /// </summary>
    public partial class UC_PlayListManageNoCheckBox : UserControl
    {
        public UC_PlayListManageNoCheckBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reloads the list.
        /// </summary>
        public void Test()
        {
            ((UC_PlayListManageViewModel)DataContext).FlushDataGrid();
        }
    }
}
