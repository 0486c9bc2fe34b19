using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.View;
using System;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    /// <summary>
    /// V mode's main window: the program picked in its program list opens in the program window
    /// (PlayList_EditWindowStandAlone), which starts the dark play window.
    /// </summary>
    public class VModelMainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// True when the window may close without asking.
        /// </summary>
        public bool IsClose { get; set; }

        PlayListData _selectedPlaylist;
        public PlayListData SelectedPlaylist
        {
            get => _selectedPlaylist;
            set => SetProperty(ref _selectedPlaylist, value);
        }

        bool _isConfirmEnabled;
        public bool IsConfirmEnabled
        {
            get => _isConfirmEnabled;
            set => SetProperty(ref _isConfirmEnabled, value);
        }

        /// <summary>
        /// Selects a program in the program list (set by the list).
        /// </summary>
        public Action<PlayListData> SetPlaylistDataSelected { get; set; }

        /// <summary>
        /// The program list's selection changed.
        /// </summary>
        public void PlaylistDataSelectedChanged(PlayListData playList)
        {
            SelectedPlaylist = playList;
        }

        public void OnConfirmEnableChange(bool isEnabled)
        {
            IsConfirmEnabled = isEnabled;
        }

        /// <summary>
        /// 打开节目
        /// </summary>
        public ICommand OpenPlaylistCommand => new DelegateCommand<object>(obj => OpenPlaylist(obj as PlayListData ?? SelectedPlaylist, true));

        /// <summary>
        /// 新建节目: a program the size of this screen, opened in the program window.
        /// </summary>
        public void AddPlaylist()
        {
            Tuple<int, int> screen = ScreenResolutionHelper.GetScreenResolution();
            PlayListData playList = new PlayListData { name = "Program" + DateTime.Now.ToString("yyyyMMddHHmmss"), width = screen.Item1, height = screen.Item2 };
            SetPlaylistDataSelected?.Invoke(playList);
            OpenPlaylist(playList, false);
        }

        private void OpenPlaylist(PlayListData playList, bool isEdit)
        {
            if (playList == null)
            {
                return;
            }
            PlayList_EditWindowStandAlone window = new PlayList_EditWindowStandAlone();
            PlaylistViewModelStandAlone model = (PlaylistViewModelStandAlone)window.DataContext;
            model.PlayListModel = (isEdit ? PlayListModelBLL.GetInstance().GetModelByGuid(playList.uuid) : null) ?? playList;
            model.ViewType = PlaylistEditViewType.StandAlone;
            model.IsEdit = isEdit;
            model.TempPlayListModel = iJsonConvert.SerializeObject(model.PlayListModel);
            PlayListData.SetInstance(model.PlayListModel);
            GlobalVariable.IsAddNewEditWin = true;
            window.Owner = GlobalVariable.MainWindow;
            window.Show();
        }
    }
}
