using System;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.PlayList.View;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 节目编辑窗口的视图模型：the opener sets the program, the view type and the saved JSON; once the window
    /// has loaded, the editor control is built on that program and shown as UserControlContent.
    /// </summary>
    public class PlaylistViewModelBase : ViewModelBase
    {
        public PlaylistViewModelBase()
        {
            Loaded = new DelegateCommand<object>(OnLoaded, arg => true);
        }

        public bool IsInsertPlay { get; set; }

        public PlaylistEditViewType ViewType { get; set; }

        private PlayListData playListModel;
        public PlayListData PlayListModel
        {
            get { return playListModel; }
            set { SetProperty(ref playListModel, value); }
        }

        /// <summary>
        /// 打开时节目的 JSON，关闭时据此判断是否有改动
        /// </summary>
        public string TempPlayListModel { get; set; }

        /// <summary>
        /// 节目是否已改动（保存或放弃都会置位）
        /// </summary>
        public bool IsChangedPlaylistItem = false;

        public Action FlushDataGridAction { get; set; }

        private object userControlContent;
        public object UserControlContent
        {
            get { return userControlContent; }
            set { SetProperty(ref userControlContent, value); }
        }

        public ICommand Loaded { get; set; }

        public void OnLoaded(object obj)
        {
            var editor = new PlayList_Edit_UC(PlayListModel, IsInsertPlay, FlushDataGridAction, obj as Window, ref IsChangedPlaylistItem);
            var editorModel = (PlayListEditViewModel)editor.DataContext;
            editorModel.ViewType = ViewType;
            // The editor's verdict on closing (saved or discarded) is what the opener reads here.
            editorModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(PlayListEditViewModel.IsChangedPlaylistItem))
                    IsChangedPlaylistItem = editorModel.IsChangedPlaylistItem;
            };
            UserControlContent = editor;
        }
    }
}
