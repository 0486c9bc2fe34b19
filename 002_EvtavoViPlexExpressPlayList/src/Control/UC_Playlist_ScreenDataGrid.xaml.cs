using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_Playlist_ScreenDataGrid.xaml 的交互逻辑：the terminals a new program can take its size from
    /// (ScreenList and SelectedScreen of the hosting view's model)
    /// </summary>
    public partial class UC_Playlist_ScreenDataGrid : UserControl
    {
        public UC_Playlist_ScreenDataGrid()
        {
            InitializeComponent();
        }
    }
}
