/*
 * Collects the details of a new program and stores it. The terminal list feeds the size fields,
 * and Confirm validates the name before saving. CreatePlayList and NewPageConstraints build the
 * stored object: one page with an every-day play window. Both are static, so they can be used
 * without this window. SaveAction is the only way the caller receives the created program.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 新建节目：name, size (typed, or taken from a terminal picked in the list) and description. Confirm stores the
    /// program with one empty page and hands it to SaveAction; the window closes only when that worked.
    /// </summary>
    public class PlayList_InfoViewModel : ViewModelBase
    {
        public PlayList_InfoViewModel()
        {
            // Confirm and Cancel both receive the window as their parameter so they can close it;
            // a null parameter just skips the close.
            ConfirmCommand = new DelegateCommand<object>(OnConfirmCommand, arg => true);
            CancelCommand = new DelegateCommand<object>(o => (o as Window)?.Close(), arg => true);
            // Terminals with no usable size (width or height zero or less) are left out, so
            // picking any listed one always gives a positive program size.
            ScreenList = new ObservableCollection<ScreenProtoModel>(ScreenProtoStore.GetInstance().Screenlist.Where(x => x.Width > 0 && x.Height > 0));
        }

        public PlaylistEditViewType ViewType { get; set; }

        private string playListName;
        public string PlayListName
        {
            get { return playListName; }
            set { SetProperty(ref playListName, value); }
        }

        /// <summary>
        /// Default size used until the user types another or picks a terminal.
        /// </summary>
        private double playListWidth = 1920;
        public double PlayListWidth
        {
            get { return playListWidth; }
            set { SetProperty(ref playListWidth, value); }
        }

        private double playListHeight = 1080;
        public double PlayListHeight
        {
            get { return playListHeight; }
            set { SetProperty(ref playListHeight, value); }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set { SetProperty(ref description, value); }
        }

        public ObservableCollection<ScreenProtoModel> ScreenList { get; set; }

        private ScreenProtoModel selectedScreen;
        /// <summary>
        /// 选中终端后，节目大小取该终端的分辨率
        /// </summary>
        public ScreenProtoModel SelectedScreen
        {
            get { return selectedScreen; }
            set
            {
                SetProperty(ref selectedScreen, value);
                // Clearing the selection (null) keeps the size already shown, whether typed or
                // taken from the previous terminal.
                if (value != null)
                {
                    PlayListWidth = value.Width;
                    PlayListHeight = value.Height;
                }
            }
        }

        /// <summary>
        /// 保存后的节目，交给打开编辑器的调用方
        /// </summary>
        public Action<PlayListData> SaveAction { get; set; }

        public ICommand ConfirmCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        public void OnConfirmCommand(object obj)
        {
            // The name is trimmed before both checks and before storing, so "  Lobby " is saved as
            // "Lobby" and a name of only spaces counts as empty.
            string name = PlayListName?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                WaitingBox.ShowResource("PlaylistNameIsEmpty", 5, 5);
                return;
            }
            // Duplicate names are refused before anything is written, so the window stays open for
            // another name.
            if (PlayListModelBLL.GetInstance().IsExistedByName(name))
            {
                WaitingBox.ShowResource("PlaylistNameIsExist", 5, 5);
                return;
            }
            PlayListData playList = CreatePlayList(name, PlayListWidth, PlayListHeight, Description);
            // Add takes the program by ref and reports failure as zero or less; the window stays
            // open and SaveAction is not called then.
            if (PlayListModelBLL.GetInstance().Add(ref playList) <= 0)
            {
                WaitingBox.ShowResource("SaveFail", 5, 5);
                return;
            }
            (obj as Window)?.Close();
            // Runs after the window has been told to close, with the same object that was just
            // stored.
            SaveAction?.Invoke(playList);
        }

        /// <summary>
        /// 新节目：one page named after the program's first page, lasting the default widget duration, playing every day
        /// </summary>
        public static PlayListData CreatePlayList(string name, double width, double height, string desc)
        {
            // pickPolicy "ORDER" is set here for every new program. The page takes the localized
            // page title plus "1", the same text as its PageData name.
            var playList = new PlayListData { name = name, width = width, height = height, desc = desc, pickPolicy = "ORDER" };
            var scene = new SceneData
            {
                name = ResourceDictionaryManager.GetResource("PlayList_Edit_Page") + "1",
                orderNumber = 1,
                duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)),
                constraints = NewPageConstraints(),
                page = new PageData { name = ResourceDictionaryManager.GetResource("PlayList_Edit_Page") + "1" }
            };
            playList.sceneItems.Add(scene);
            return playList;
        }

        /// <summary>
        /// 新页面的播放时间：all day, every day, from 1970 with no end (the week schedule shows it in every week)
        /// </summary>
        public static List<constraints> NewPageConstraints()
        {
            // Start and end strings are plain literals, not computed. The cron lists all seven
            // weekdays, so the constraint matches every day.
            return new List<constraints> { new constraints { startTime = "1970-01-01T00:00:00Z+08:00", endTime = "4012-01-01T24:00:00Z+08:00",
                cron = new List<string> { "0 0 0 ? * 1,2,3,4,5,6,7" } } };
        }
    }
}
