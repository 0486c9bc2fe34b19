using Evtavo.ViPlex.Express.PlayList.ViewModel;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// V mode's program list: the programs page's programs (UC_PlayListManageViewModel), one of them picked to be
    /// opened in V mode's program window.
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
