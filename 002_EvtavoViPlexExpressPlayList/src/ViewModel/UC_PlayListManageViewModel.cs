/*
 * Program list page. Every command receives the clicked row's program as its parameter and opens a
 * modal window for it. Commands that can change the stored programs (new, delete, import, edit)
 * refresh the list afterwards through FlushDataGrid. Publish, export and schedule are each given a
 * freshly loaded copy by uuid. FlushDataGrid always rereads the store and applies the current
 * search text, so the list reflects the store rather than earlier edits to the collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.Interaction;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.PlayList.View;
using Evtavo.ViPlex.Express.PlayList.View.Interaction;
using Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 节目管理页：the stored programs (filtered by name as the search box is typed), and per program edit, delete,
    /// publish, export and schedule; new, import, revoke spots and the guide for the page.
    /// </summary>
    public partial class UC_PlayListManageViewModel : ViewModelBase
    {
        public UC_PlayListManageViewModel()
        {
            // Each load rereads the whole list from the store.
            Loaded = new DelegateCommand<object>(o => FlushDataGrid(), arg => true);
            NewCommand = new DelegateCommand<object>(OnNewCommand, arg => true);
            EditCommand = new DelegateCommand<object>(o => Edit(o as PlayListData, PlaylistEditViewType.Normal), arg => true);
            DeleteCommand = new DelegateCommand<object>(OnDeleteCommand, arg => true);
            PublishCommand = new DelegateCommand<object>(OnPublishCommand, arg => true);
            ExportCommand = new DelegateCommand<object>(OnExportCommand, arg => true);
            ImportCommand = new DelegateCommand<object>(OnImportCommand, arg => true);
            ScheduleCommand = new DelegateCommand<object>(OnScheduleCommand, arg => true);
            // Revoke spots and the guide are owned by the main window and are not tied to a row.
            RevokeSpotsCommand = new DelegateCommand<object>(o => new RevokeSpotsWindows { Owner = GlobalVariable.MainWindow }.ShowDialog(), arg => true);
            GuideCommand = new DelegateCommand<object>(o => new PlayListGuide(0) { Owner = GlobalVariable.MainWindow }.ShowDialog(), arg => true);
        }

        private ObservableCollection<PlayListData> playListList = new ObservableCollection<PlayListData>();
        public ObservableCollection<PlayListData> PlayListList
        {
            get { return playListList; }
            set { SetProperty(ref playListList, value); }
        }

        private string searchKey;
        /// <summary>
        /// 搜索关键字：the list keeps the programs whose name contains it, any case
        /// </summary>
        public string SearchKey
        {
            get { return searchKey; }
            set
            {
                SetProperty(ref searchKey, value);
                // Refreshes on every change of the text, so typing filters immediately.
                FlushDataGrid();
            }
        }

        public ICommand Loaded { get; set; }
        public ICommand NewCommand { get; set; }
        public ICommand EditCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand PublishCommand { get; set; }
        public ICommand ExportCommand { get; set; }
        public ICommand ImportCommand { get; set; }
        public ICommand ScheduleCommand { get; set; }
        public ICommand RevokeSpotsCommand { get; set; }
        public ICommand GuideCommand { get; set; }

        public void FlushDataGrid()
        {
            // A null result from the store is treated as an empty list.
            var all = PlayListModelBLL.GetInstance().GetModelList() ?? new System.Collections.Generic.List<PlayListData>();
            if (!string.IsNullOrEmpty(SearchKey))
                all = all.Where(x => x.name != null && x.name.IndexOf(SearchKey, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            // The collection is replaced rather than edited, so the grid rebinds to the new one.
            PlayListList = new ObservableCollection<PlayListData>(all);
        }

        public void OnNewCommand(object obj)
        {
            var info = new PlayList_Info(PlaylistEditViewType.NewOpen);
            var vm = (PlayList_InfoViewModel)info.DataContext;
            // Stays null unless the info window stored a program, i.e. cancel or a failed save
            // skip the editor.
            PlayListData created = null;
            vm.SaveAction = p => created = p;
            info.ShowDialog();
            // Refreshed before the editor opens so the new program is already in the list.
            FlushDataGrid();
            if (created != null)
                Edit(created, PlaylistEditViewType.NewOpen);
        }

        /// <summary>
        /// 打开节目编辑窗口，as the advanced programs page does (021's UtilHelper); the list is refreshed when it closes
        /// </summary>
        public void Edit(PlayListData playList, PlaylistEditViewType viewType)
        {
            // A null row is ignored.
            if (playList != null)
                AdvancedProgram.UtilHelper.EditPlaylist(playList, FlushDataGrid, viewType);
        }

        public void OnDeleteCommand(object obj)
        {
            var playList = obj as PlayListData;
            if (playList == null)
                return;
            // Deletion waits for the confirmation dialog; only the answer "1" deletes, by uuid and
            // name.
            var dialog = new DialogWindow { Owner = GlobalVariable.MainWindow };
            var vm = (DialogBoxViewModel)dialog.DataContext;
            vm.Content = ResourceDictionaryManager.GetResource("DeleteSure");
            vm.Callback = res =>
            {
                if (res == "1")
                    PlayListModelBLL.GetInstance().DeleteByPlaylistGuid(playList.uuid, playList.name);
            };
            dialog.ShowDialog();
            // Refreshed after the dialog whatever the answer.
            FlushDataGrid();
        }

        public void OnPublishCommand(object obj)
        {
            var playList = obj as PlayListData;
            if (playList == null)
                return;
            var publish = new Publish { Owner = GlobalVariable.MainWindow };
            ((PublishViewModel)publish.DataContext).PlayListModel = PlayListModelBLL.GetInstance().GetModelByGuid(playList.uuid);
            publish.ShowDialog();
        }

        public void OnExportCommand(object obj)
        {
            var playList = obj as PlayListData;
            if (playList == null)
                return;
            // Export takes a list; a single program is wrapped in a one-item collection.
            var export = new Playlist_ExportWindow();
            ((Playlist_ExportViewModel)export.DataContext).PlayListDataList =
                new ObservableCollection<PlayListData>(new[] { PlayListModelBLL.GetInstance().GetModelByGuid(playList.uuid) });
            export.ShowDialog();
        }

        /// <summary>
        /// 导入节目：the programs listed in the chosen folder's command.json are shown, and imported on confirm
        /// </summary>
        public void OnImportCommand(object obj)
        {
            string path;
            // The folder dialog is disposed before the import window opens; cancelling it ends the
            // import.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                path = dialog.SelectedPath;
            }
            var import = new Playlist_ImportWindow();
            var vm = (Playlist_ImportViewModel)import.DataContext;
            var importBLL = new PlaylistImportBLL(vm.listener, path);
            vm.ExportPath = path;
            // Programs are read from the chosen folder's JSON file; a null result shows an empty
            // list.
            vm.ProgramDataList = new ObservableCollection<Platform.Model.Bll.ScreenControl.ProgramData>(importBLL.GetProgramDataListByJsonFile() ?? new System.Collections.Generic.List<Platform.Model.Bll.ScreenControl.ProgramData>());
            vm.CallBack = res =>
            {
                if (res == CallBackEnum.Confirm.ToString())
                {
                    vm.IsImporting = true;
                    // The import is given the currently stored programs together with the folder's
                    // content.
                    importBLL.StartImport(new ObservableCollection<PlayListData>(PlayListModelBLL.GetInstance().GetModelList()));
                }
                else if (res == CallBackEnum.Cancel.ToString())
                {
                    import.Close();
                }
            };
            import.ShowDialog();
            // Runs after the import window closes, so imported programs appear at once.
            FlushDataGrid();
        }

        public void OnScheduleCommand(object obj)
        {
            var playList = obj as PlayListData;
            if (playList == null)
                return;
            var schedule = new SchedulInfo();
            ((SchedulInfoVM)schedule.DataContext).playListModel = PlayListModelBLL.GetInstance().GetModelByGuid(playList.uuid);
            schedule.ShowDialog();
        }
    }
}
