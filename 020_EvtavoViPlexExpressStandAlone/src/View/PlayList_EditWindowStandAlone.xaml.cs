using Evtavo.ViPlex.Express.StandAlone.ViewModel;
using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// V mode's program window: the play list editor (PlayList_Edit_UC) under V mode's menu, with the dark play
    /// window started on load (PlaylistViewModelStandAlone).
    /// </summary>
    public partial class PlayList_EditWindowStandAlone : Window
    {
        public PlayList_EditWindowStandAlone()
        {
            InitializeComponent();
            Loaded += (sender, e) => ((PlaylistViewModelStandAlone)DataContext).Loaded.Execute(this);
            Closed += (sender, e) => ((PlaylistViewModelStandAlone)DataContext).Closed.Execute(this);
        }
    }
}
