using System;
using System.Linq;
using Evtavo.Platform.Source.Data;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// The program list as V mode's main window uses it (UC_PlayListManageNoCheckBox): one program is picked, and
    /// the window hears which one and whether it may be opened.
    /// </summary>
    public partial class UC_PlayListManageViewModel
    {
        private PlayListData selectedPlayList;
        public PlayListData SelectedPlayList
        {
            get { return selectedPlayList; }
            set
            {
                SetProperty(ref selectedPlayList, value);
                PlayListModelChanged?.Invoke(value);
                ConfirmEnableChanged?.Invoke(value != null);
            }
        }

        public Action<PlayListData> PlayListModelChanged { get; set; }

        public Action<bool> ConfirmEnableChanged { get; set; }

        public void SetPlayListModelSelected(PlayListData playList)
        {
            SelectedPlayList = PlayListList.FirstOrDefault(x => x.uuid == playList?.uuid) ?? playList;
        }
    }
}
