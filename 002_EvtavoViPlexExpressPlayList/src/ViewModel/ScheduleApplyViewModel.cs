/*
 * Lets the user copy the schedule constraints of one scene in a play list onto other scenes of the
 * same list. Loading fills ProgramThumbnailList with one checkable thumbnail for each scene whose
 * uuid differs from PageID, so PlayListModel and PageID must be set before the Loaded command
 * runs. The select-all command and the per-thumbnail Checked and Unchecked handlers keep
 * IsAllChecked and the thumbnails in step. Confirming copies the source scene's constraints to
 * each checked scene, matched by page name, and then closes the window passed as the command
 * parameter.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class ScheduleApplyViewModel : ViewModelBase
    {
        ObservableCollection<ProgramThumbnail> _programThumbnailList;
        PlayListData _playListModel;

        public ScheduleApplyViewModel()
        {
            this.Loaded = new DelegateCommand<object>(this.OnLoaded);
            this.SecletAllCommand = new DelegateCommand<object>(this.OnSelectAllCommand);
            this.ConfirmCommand = new DelegateCommand<object>(this.OnConfirmCommand);
        }

        private void OnLoaded(object obj)
        {
            LoadPageData();
        }
        /// <summary>
        /// 页面集合
        /// </summary>
        public ObservableCollection<ProgramThumbnail> ProgramThumbnailList
        {
            get { return _programThumbnailList; }
            set { SetProperty(ref _programThumbnailList, value, "ProgramThumbnailList"); }
        }
        /// <summary>
        /// 列表
        /// </summary>
        public PlayListData PlayListModel
        {
            get { return _playListModel; }
            set { SetProperty(ref _playListModel, value, "PlayListModel"); }
        }
        /// <summary>
        /// 页面ID
        /// </summary>
        public Guid PageID { get; set; }

        bool _isAllChecked;
        public bool IsAllChecked
        {
            get { return _isAllChecked; }
            set { SetProperty(ref _isAllChecked, value, "IsAllChecked"); }
        }

        /// <summary>
        /// 加载页面时候的命令
        /// </summary>
        public ICommand Loaded { get; set; }
        public ICommand SecletAllCommand { get; set; }
        public ICommand ConfirmCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        private void OnSelectAllCommand(object obj)
        {
            // Applies the current IsAllChecked value to every thumbnail, so the one command can
            // both check and clear the whole list.
            for (int i = 0; i < ProgramThumbnailList.Count; i++)
            {
                ProgramThumbnailList[i].IsChecked = IsAllChecked;
            }
        }

        private void OnConfirmCommand(object obj)
        {
            // Needs a scene whose uuid equals PageID; with none, indexing the empty list throws.
            // The source constraints are serialized to text only once, before the loop.
            var sceneItem = PlayListModel.sceneItems.Where(x => x.uuid == PageID).ToList()[0];
            var constraints = Platform.JsonConvert.iJsonConvert.SerializeObject(sceneItem.constraints, 1);
            //遍历要应用的页面
            foreach (var item in ProgramThumbnailList.Where(x => x.IsChecked == true))
            {
                var scene = PlayListModel.sceneItems.Where(x => x.page.name == item.ThumbnailName).ToList()[0];
                // Deserializing once per target gives each checked scene its own new constraint
                // list, so later edits to one scene change neither the source nor the other
                // targets. Targets are found by page name, and when several scenes share a name
                // only the first receives the copy.
                scene.constraints = Platform.JsonConvert.iJsonConvert.DeserializeObject<List<Platform.Source.JsonModel.constraints>>(constraints);
            }
            // A null parameter casts to null and the null-conditional call skips Close; a
            // parameter of any other type throws on the cast.
            var win = (View.ScheduleApplyWindow)obj;
            win?.Close();
        }

        private void LoadPageData()
        {
            ProgramThumbnailList = new ObservableCollection<ProgramThumbnail>();
            // Example: with scenes A, B and C where A has uuid PageID, the list holds thumbnails
            // for B and C only.
            foreach (SceneData scenedata in PlayListModel.sceneItems.Where(x => x.uuid != PageID).ToList())
            {
                ProgramThumbnail thumbnail = new ProgramThumbnail();
                thumbnail.SetValue(FrameworkElement.StyleProperty, Application.Current.Resources["ScheduleApply"]);
                thumbnail.ThumbnailName = scenedata.page.name;
                // Renders the scene's canvas to a bitmap and converts it to an image source for
                // the thumbnail's centre image.
                var bit = scenedata.OwnCanvas.ToBitmap(0, 0, 0, 0).BitmapToImageSource();
                thumbnail.SetValue(ProgramThumbnail.CenterImagePathProperty, bit);
                thumbnail.Checked += PageData_Checked;
                thumbnail.Unchecked += PageData_Unchecked;
                ProgramThumbnailList.Add(thumbnail);
            }
            
        }

        /// <summary>
        /// 单个页面未选中时
        /// </summary>
        private void PageData_Unchecked(object sender, RoutedEventArgs e)
        {
            // Example: with thumbnails B and C both checked, unchecking C leaves 1 of 2 checked,
            // so the counts differ and IsAllChecked becomes false.
            if (!(ProgramThumbnailList.Count() == ProgramThumbnailList.Where(x => x.IsChecked == true).Count()))
            {
                IsAllChecked = false;
            }
        }
        /// <summary>
        /// 单个页面选中时
        /// </summary>
        private void PageData_Checked(object sender, RoutedEventArgs e)
        {
            // Only when the last unchecked thumbnail is checked do the counts match, so
            // IsAllChecked turns true just at that point.
            if (ProgramThumbnailList.Count() == ProgramThumbnailList.Where(x => x.IsChecked == true).Count())
            {
                IsAllChecked = true;
            }
        }
    }
}
