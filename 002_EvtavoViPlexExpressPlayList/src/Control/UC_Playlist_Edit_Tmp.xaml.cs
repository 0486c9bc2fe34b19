using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_Playlist_Edit_Tmp.xaml 的交互逻辑：the preset layouts of a new page
    /// </summary>
    public partial class UC_Playlist_Edit_Tmp : UserControl
    {
        public UC_Playlist_Edit_Tmp()
        {
            InitializeComponent();
        }
    }
}
