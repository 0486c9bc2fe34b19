/*
 * Hosts the editor's side panels. When the view model reports a change of the selected widget or
 * page, Editor_PropertyChanged rebuilds attributePanel with the panels that fit the new target,
 * binding each one to a view model or straight to the widget data. The other handlers serve the
 * layer list's drag and drop, the media library's double-click, the preview buttons and the
 * toolbar dialogs, all through the PlayListEditViewModel held in DataContext. Every dialog is
 * modal and owned by the editor's OwnerWindow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.ViPlex.Express.PlayList.Control;
using Evtavo.ViPlex.Express.PlayList.View.MediaViews;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// What the editor hosts beside the canvas: the property panels of the selected widget or window (the selection
    /// comes from ClickSomeWidget or the layer list), each with its view model, or with the widget itself where the
    /// panel has none; the layer list's drag and drop; the media library; and the dialogs its toolbar opens.
    /// </summary>
    public partial class PlayList_Edit_UC
    {
        /// <summary>
        /// The widget or window whose panels attributePanel shows, or null when there is none. It
        /// is compared by reference, so an unchanged selection isn't rebuilt.
        /// </summary>
        private object attributeTarget;

        /// <summary>
        /// The cast runs on every use, so a DataContext of another type makes these handlers throw.
        /// </summary>
        private PlayListEditViewModel Editor => (PlayListEditViewModel)DataContext;

        /// <summary>
        /// A new selection shows its panels; another page clears them.
        /// </summary>
        private void Editor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var vm = (PlayListEditViewModel)sender;
            // A SelectedPageMedia change takes the Tag of the selected element, and a
            // SelectedSceneListItem change clears the target. Any other property keeps the current
            // target, which the next check turns into a no-op.
            object target = e.PropertyName == nameof(PlayListEditViewModel.SelectedPageMedia) ? vm.SelectedFrameworkElement?.Tag
                : e.PropertyName == nameof(PlayListEditViewModel.SelectedSceneListItem) ? null : attributeTarget;
            if (target == attributeTarget)
                return;
            attributeTarget = target;
            // The old panels are removed before the new ones are added. A target that is neither
            // WidgetData nor WidgetContainerData leaves the area empty.
            attributePanel.Children.Clear();
            if (target is WidgetData widget)
                ShowWidgetPanels(vm, widget);
            else if (target is WidgetContainerData container)
                ShowContainerPanels(vm, container);
        }

        private void AddPanel(FrameworkElement panel, object model)
        {
            // Each panel gets its own model instead of inheriting the editor's DataContext.
            panel.DataContext = model;
            attributePanel.Children.Add(panel);
        }

        private void AddButton(string key, Action click)
        {
            var button = new Button();
            // A resource reference, not a copied string, so the caption follows if the resource
            // under key is replaced.
            button.SetResourceReference(ContentControl.ContentProperty, key);
            button.Click += (s, e) => click();
            attributePanel.Children.Add(button);
        }

        private static UC_Details_LayoutViewModel LayoutModel(layout layout, MediaTypeEnum type)
        {
            // Missing maxima become 0. Ilayout hands the panel the widget's own layout object.
            return new UC_Details_LayoutViewModel(false, type)
            {
                Ilayout = layout,
                XMax = layout.XMax ?? 0,
                YMax = layout.YMax ?? 0,
                WMax = layout.WMax ?? 0,
                HMax = layout.HMax ?? 0
            };
        }

        /// <summary>
        /// Place and border, then the panel of the widget's kind.
        /// </summary>
        private void ShowWidgetPanels(PlayListEditViewModel vm, WidgetData widget)
        {
            MediaTypeEnum type;
            // This Enum.TryParse overload is case-sensitive: "PICTURE" parses, but "picture"
            // doesn't and leaves type at the enum's default value.
            Enum.TryParse(widget.type, out type);
            AddPanel(new UC_Details_Layout(), LayoutModel(widget.layout, type));
            AddPanel(new UC_BorderAttribute(), new UC_BorderAttributeViewModel { BorderData = widget.border });
            // Built for every widget but added only for PICTURE, GIF and VIDEO.
            var display = new UC_MediaDisplayViewModel
            {
                WidgetModel = widget,
                AnimationTypeList = new ObservableCollection<MemberValue>(new MemberValue().GetAnimationTypeList())
            };
            // Each kind adds at most two more panels after place and border. Kinds with no case
            // here get only those two.
            switch (type)
            {
                case MediaTypeEnum.RICH_TEXT:
                    AddPanel(new UC_MediaTextAttribute(), widget);
                    break;
                case MediaTypeEnum.PICTURE:
                    AddPanel(new UC_MediaPictureAttribute(), widget);
                    AddPanel(new UC_MediaDisplay(), display);
                    break;
                case MediaTypeEnum.GIF:
                    AddPanel(new UC_MediaGifAttribute(), widget);
                    AddPanel(new UC_MediaDisplay(), display);
                    break;
                case MediaTypeEnum.VIDEO:
                    AddPanel(new UC_MediaDisplay(), display);
                    break;
                case MediaTypeEnum.ANALOG_CLOCK:
                    AddPanel(new UC_MediaAnalogClock(), widget);
                    break;
                case MediaTypeEnum.DIGITAL_CLOCK:
                    AddPanel(new UC_MediaClockAttribute(), widget);
                    break;
                case MediaTypeEnum.SIMPLE_RSS:
                    AddPanel(new UC_MediaRSSAttribute(), widget);
                    break;
                case MediaTypeEnum.SIMPLE_WEATHER:
                    // Metadata that is null or not a WeatherMediaInfo reaches EditWeatherLabels as
                    // null, and the button then does nothing.
                    AddButton("PlayList_Edit_WeatherLabels", () => EditWeatherLabels(vm, widget.metadata as WeatherMediaInfo));
                    break;
                case MediaTypeEnum.RT_MEDIA:
                    AddPanel(new UC_MediaRealTimeAttribute(), widget);
                    break;
                case MediaTypeEnum.COLORFUL_TEXT:
                    AddPanel(new UC_MediaColorfulTextAttribute(), widget);
                    break;
                case MediaTypeEnum.COUNT_TIMER:
                    AddPanel(new UC_MediaCountdownAttribute(), new UC_MediaCountdownViewModel(widget));
                    break;
                case MediaTypeEnum.TABLE:
                    AddPanel(new UC_MediaTable(), new UC_MediaTableViewModel { WidgetModel = widget });
                    break;
                case MediaTypeEnum.HTML:
                    AddPanel(new UC_MediaHTMLAttribute(), new UC_MediaHTMLViewModel { WidgetModel = widget });
                    break;
                case MediaTypeEnum.HDMI:
                    AddPanel(new UC_MediaHDMIAttribute(), new UC_MediaHDMIViewModel { WidgetModel = widget });
                    break;
                case MediaTypeEnum.STREAM_MEDIA:
                    AddPanel(new UC_SteamMediaAttribute(), widget);
                    break;
                case MediaTypeEnum.OfficeControl:
                    // When the office panel changes the media path, the editor's selected element
                    // is reset.
                    AddPanel(new UC_MediaOffice(), new UC_MediaOfficeViewModel { WidgetModel = widget, MediaPathChangeCallBack = w => vm.ResetSelectedFrameworkElement() });
                    break;
            }
        }

        /// <summary>
        /// A window's place and border; a fold window covers the page, and its parts are sized in FoldMoreAttribute.
        /// </summary>
        private void ShowContainerPanels(PlayListEditViewModel vm, WidgetContainerData container)
        {
            var layoutModel = LayoutModel(container.layout, MediaTypeEnum.None);
            // IsAllEnable is false for a fold, so its own place is not edited here, and it gets
            // the parts button instead of a border panel.
            layoutModel.IsAllEnable = container.Fold == null;
            AddPanel(new UC_Details_Layout(), layoutModel);
            if (container.Fold == null)
                AddPanel(new UC_BorderAttribute(), new UC_BorderAttributeViewModel { BorderData = container.border });
            else
                AddButton("PlayList_Edit_FoldParts", () => EditFoldParts(vm, container.Fold));
        }

        /// <summary>
        /// The parts of a fold: their widths side by side (HORIZONTAL), else their heights, each at most the page's.
        /// </summary>
        private static void EditFoldParts(PlayListEditViewModel vm, Platform.Model.JsonModel.FoldModel fold)
        {
            // The dialog's model comes from its own DataContext, and the editor only fills it.
            var window = new FoldMoreAttribute { Owner = vm.OwnerWindow };
            var model = (FoldMoreAttributeViewModel)window.DataContext;
            bool horizontal = fold.Orientation == "HORIZONTAL";
            // The orientation check is exact, so anything other than "HORIZONTAL" uses the page
            // height with flag 0. A 1920-wide horizontal program gives SetTips(1920, 1).
            model.SetTips((int)(horizontal ? vm.PlayListModel.width : vm.PlayListModel.height), horizontal ? 1 : 0);
            // The dialog edits a new list that holds the fold's items.
            model.LayoutBaseList = fold.LayoutItems.ToList();
            window.ShowDialog();
        }

        /// <summary>
        /// The weather widget's captions: each line of Regular keeps its "$" field and takes the caption typed for it.
        /// </summary>
        private static void EditWeatherLabels(PlayListEditViewModel vm, WeatherMediaInfo info)
        {
            if (info == null)
                return;
            var window = new EditWeatherLable { Owner = vm.OwnerWindow };
            var model = (EditWeatherLableViewModel)window.DataContext;
            model.Weather = info.WeatherLable;
            model.Temperature = info.TemperatureLable;
            model.WindPower = info.WindPowerLable;
            model.Humidity = info.HumidityLable;
            model.CurTemperature = info.CurTempLable;
            // Result rewrites Regular and then stores the five captions on info, so the dialog
            // opens with them next time.
            model.Result = ok =>
            {
                var captions = new Dictionary<string, string>
                {
                    { "$w", model.Weather }, { "$t", model.Temperature }, { "$b", model.WindPower }, { "$h", model.Humidity }, { "$c", model.CurTemperature }
                };
                info.Regular = string.Join("\n", (info.Regular ?? "").Split('\n').Select(line =>
                {
                    // The first caption key the line contains picks the caption. Lines with no key
                    // stay as they are, and a null Regular yields an empty string.
                    string field = captions.Keys.FirstOrDefault(line.Contains);
                    // The caption replaces everything before the line's first '$': with
                    // Temperature "Temp ", the line "T:$t" becomes "Temp " + "$t" = "Temp $t".
                    return field == null ? line : captions[field] + line.Substring(line.IndexOf('$'));
                }));
                info.WeatherLable = model.Weather;
                info.TemperatureLable = model.Temperature;
                info.WindPowerLable = model.WindPower;
                info.HumidityLable = model.Humidity;
                info.CurTempLable = model.CurTemperature;
            };
            window.ShowDialog();
        }

        /// <summary>
        /// 图层拖动：the layer held down is dragged (not the list's scroll bar); where it is dropped, DragMediaListItem moves it to.
        /// </summary>
        private void LayerList_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only with the left button down, a layer selected and the press inside
            // a ListBoxItem, so a press on the scroll bar or on empty space doesn't drag. The data
            // carried is SelectedPageMedia.
            if (e.LeftButton == MouseButtonState.Pressed && Editor.SelectedPageMedia != null
                && ItemsControl.ContainerFromElement(layerList, e.OriginalSource as DependencyObject) is ListBoxItem)
                DragDrop.DoDragDrop(layerList, Editor.SelectedPageMedia, DragDropEffects.Move);
        }

        private void LayerList_Drop(object sender, DragEventArgs e)
        {
            // A drop outside every item, or with nothing selected, is ignored.
            var item = ItemsControl.ContainerFromElement(layerList, e.OriginalSource as DependencyObject) as ListBoxItem;
            if (item == null || Editor.SelectedPageMedia == null)
                return;
            // The index of the item dropped on is set as DragPMIIndex before DragMediaListItem
            // runs.
            Editor.DragPMIIndex = layerList.ItemContainerGenerator.IndexFromContainer(item);
            Editor.DragMediaListItem();
        }

        /// <summary>
        /// 媒体库：a double-clicked row of the library is added to the page.
        /// </summary>
        private void Material_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var row = ItemsControl.ContainerFromElement(material.dataGrid, e.OriginalSource as DependencyObject) as DataGridRow;
            // A double-click on the header or on empty space finds no row and adds nothing.
            // Otherwise the row's Material hands its file path to AddMediaFile.
            if (row?.Item is Material media)
                Editor.AddMediaFile(media.FilePath);
        }

        /// <summary>
        /// 本地预览, as V mode's play bar starts and stops it.
        /// </summary>
        private void Preview_Click(object sender, RoutedEventArgs e)
        {
            // Playback runs in the view model, and stopping uses the same call with false.
            Editor.SetIsPlaying(true);
        }

        private void StopPreview_Click(object sender, RoutedEventArgs e)
        {
            Editor.SetIsPlaying(false);
        }

        /// <summary>
        /// The current page's schedule, copied to the pages picked in ScheduleApplyWindow.
        /// </summary>
        private void ScheduleApply_Click(object sender, RoutedEventArgs e)
        {
            // Without a selected page there is nothing to copy from, so no dialog opens.
            if (Editor.SelectedSceneListItem == null)
                return;
            var window = new ScheduleApplyWindow { Owner = Editor.OwnerWindow };
            var model = (ScheduleApplyViewModel)window.DataContext;
            model.PlayListModel = Editor.PlayListModel;
            // The dialog gets the page's uuid along with the whole program model.
            model.PageID = Editor.SelectedSceneListItem.uuid;
            window.ShowDialog();
        }

        /// <summary>
        /// 默认时长：the dialog shows the current default and closes on either button.
        /// </summary>
        private void DefaultDuration_Click(object sender, RoutedEventArgs e)
        {
            var window = new DefaultTimeSpanSetting { Owner = Editor.OwnerWindow };
            var model = (DefaultTimeSpanSettingViewModel)window.DataContext;
            model.Ititle = ResourceDictionaryManager.GetResource("PlayList_Edit_DefaultDuration");
            model.LabText = ResourceDictionaryManager.GetResource("PlayList_Edit_DefaultDurationLabel");
            // A null setting converts to 0. A non-numeric one makes Convert.ToInt32 throw before
            // the dialog opens.
            model.Duration = Convert.ToInt32(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser));
            // The callback here only closes the window.
            model.groupInfoChanged = duration => window.Close();
            window.ShowDialog();
        }
    }
}
