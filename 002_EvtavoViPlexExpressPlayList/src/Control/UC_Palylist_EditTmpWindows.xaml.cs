/*
 * Code-behind for a playlist template-window editing control, whose constructor only loads the
 * component declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_Palylist_EditTmpWindows.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Palylist_EditTmpWindows : UserControl
    {
        public UC_Palylist_EditTmpWindows()
        {
            InitializeComponent();
        }
    }
}
