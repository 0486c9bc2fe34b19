using System;
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.Data;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// PlayList_Edit_UC.xaml 的交互逻辑：the program editor as a control, for the windows that host it
    /// (PlayList_EditWindow, the stand-alone mode window).
    /// </summary>
    public partial class PlayList_Edit_UC : UserControl
    {
        private readonly Action flushDataGrid;

        public PlayList_Edit_UC(PlayListData playList, bool isInsertPlay, Action flushDataGrid, Window owner, ref bool isChangedPlaylistItem)
        {
            InitializeComponent();
            this.flushDataGrid = flushDataGrid;
            var vm = new PlayListEditViewModel
            {
                IsInsertPlay = isInsertPlay,
                OwnerWindow = owner,
                IsChangedPlaylistItem = isChangedPlaylistItem
            };
            vm.PlayListModel = playList;
            // The saved form the closing check compares against, taken as the editor opens.
            vm.TempPlayListModel = Platform.JsonConvert.iJsonConvert.SerializeObject(playList, 1);
            DataContext = vm;
        }

        /// <summary>
        /// Asked when the hosting window closes: true keeps it open. Unsaved changes are offered for saving
        /// (cancel keeps the window, a failed save too).
        /// </summary>
        public bool GetRes()
        {
            var vm = (PlayListEditViewModel)DataContext;
            if (vm.IsOnPlaying)
                vm.ClosePlay();
            if (Platform.JsonConvert.iJsonConvert.SerializeObject(vm.PlayListModel, 1) == vm.TempPlayListModel)
            {
                DfValueManager.ClearAllTheDfValue();
                return false;
            }
            bool cancel = true;
            var dialog = new DialogWindow { Owner = vm.OwnerWindow };
            var dialogVM = (DialogBoxViewModel)dialog.DataContext;
            dialogVM.Content = ResourceDictionaryManager.GetResource("PlaylistEditView_CloseTip");
            dialogVM.Callback = res =>
            {
                if (res == "1")
                {
                    cancel = !vm.SavePlaylist();
                    vm.IsChangedPlaylistItem = true;
                }
                else if (res == "0")
                {
                    cancel = false;
                    vm.IsChangedPlaylistItem = true;
                }
            };
            dialog.ShowDialog();
            if (!cancel)
            {
                DfValueManager.ClearAllTheDfValue();
                flushDataGrid?.Invoke();
            }
            return cancel;
        }
    }
}
