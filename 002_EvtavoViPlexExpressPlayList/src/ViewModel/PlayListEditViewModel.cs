/*
 * Playlist page editing logic: finding the canvas control for a widget or container, reordering
 * the layer list by drag, and copying the resulting Zorder values into the page model. It also
 * opens the extra-widgets window, warns when inserted videos use different codecs, and adds
 * widgets or containers under a 20-item page limit with auto-numbered names. Most members share
 * the currently selected scene (its page model and its OwnCanvas), the layer rows in
 * MediaNameList, and the selected row SelectedPageMedia. A reorder must update row Zorders first,
 * then call FlushWidgetsZorder to write them into the page model, then call FlushMediaNameList to
 * rebuild the list with the dragged item still selected.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Newtonsoft.Json;
using Evtavo.Play;
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.PlayListEditBLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Helper.ThriftHelper;
using Evtavo.Platform.Model;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.PlayList.View;
using Evtavo.ViPlex.Express.PlayList.View.CustomTmp;
using Evtavo.ViPlex.Express.PlayList.ViewModel.CustomTmp;
using Evtavo.ViPlex.Express.Views;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Border = System.Windows.Controls.Border;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 节目单编辑 ViewModel
    /// </summary>
    public partial class PlayListEditViewModel : ViewModelBase
    {
        #region 方法

        /// <summary>
        /// 根据选中的素材列表，找到画布上对应的控件
        /// </summary>
        /// <param name="uuid"></param>
        private object GetMediaUC(Guid uuid, string pUUId = null)
        {
            if (SelectedSceneListItem != null)
            {
                WidgetData widget = null;
                WidgetContainerData container = null;
                foreach (WidgetData sml in SelectedSceneListItem?.page?.widgets)
                {
                    if (sml != null && sml.uuid == uuid)
                    {
                        widget = sml;
                        break;
                    }
                    widget = null;
                }
                // Once uuid is found among the top-level widgets, the container branch is not
                // tried, so a widget without a matching canvas control returns null.
                if (widget != null)
                {
                    foreach (object item in SelectedSceneListItem.OwnCanvas.Children)
                    {
                        // Children are matched by their exact runtime type name, so a subclass of
                        // Border or Image would fall to default and be skipped. DragControlHelper
                        // and ScrollingTextControl children are never returned.
                        switch (item.GetType().Name)
                        {
                            case "DragControlHelper":
                                break;
                            case "Border":
                                Border border = (Border)item;
                                // The type check on Tag keeps the cast safe; a Border used for
                                // some other purpose, with a different Tag, is passed over.
                                if (border.Tag is WidgetData)
                                {
                                    WidgetData borderWidget = (WidgetData)border.Tag;
                                    if (borderWidget.uuid == widget.uuid)
                                    {
                                        return border;
                                    }
                                }
                                break;
                            case "Image":
                                Image image = (Image)item;
                                if (image.Tag is WidgetData)
                                {
                                    WidgetData imageWidget = (WidgetData)image.Tag;
                                    if (imageWidget.uuid == widget.uuid)
                                    {
                                        return image;
                                    }
                                }
                                break;
                            case "GifImage":
                                GifImage gifImage = (GifImage)item;
                                if (gifImage.Tag is WidgetData)
                                {
                                    WidgetData gifImageWidget = (WidgetData)gifImage.Tag;
                                    if (gifImageWidget.uuid == widget.uuid)
                                    {
                                        return gifImage;
                                    }
                                }
                                break;
                            case "ScrollingTextControl":
                                break;
                            case "WidgetPictrueGroup":
                                WidgetPictrueGroup widgetPictrueGroup = (WidgetPictrueGroup)item;
                                if (widgetPictrueGroup.Tag is WidgetData)
                                {
                                    WidgetData widgetPictrueGroupWidget = (WidgetData)widgetPictrueGroup.Tag;
                                    if (widgetPictrueGroupWidget.uuid == widget.uuid)
                                    {
                                        return widgetPictrueGroup;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // The uuid is not a top-level widget, so it may be a container itself.
                    foreach (WidgetContainerData wcd in SelectedSceneListItem.page.widgetContainers)
                    {
                        if (wcd.uuid == uuid)
                        {
                            container = wcd;
                            break;
                        }
                        container = null;
                    }
                    if (container != null)
                    {
                        foreach (object item in SelectedSceneListItem.OwnCanvas.Children)
                        {
                            switch (item.GetType().Name)
                            {
                                case "WidgetContainerControl":
                                    WidgetContainerControl ucwc = (WidgetContainerControl)item;
                                    if (ucwc.Tag is WidgetContainerData)
                                    {
                                        WidgetContainerData ucwcData = (WidgetContainerData)ucwc.Tag;
                                        if (ucwcData.uuid == container.uuid)
                                        {
                                            return ucwc;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // Reached when uuid is neither a top-level widget nor a container, or when a
                    // matching container has no control on the canvas. The parent container's
                    // control then stands in for its child. new Guid throws if pUUId is not a
                    // valid Guid string.
                    if (pUUId != null)
                    {
                        foreach (WidgetContainerData wcmedia in SelectedSceneListItem.page.widgetContainers)
                        {
                            if (wcmedia.uuid == new Guid(pUUId))
                            {
                                container = wcmedia;
                                break;
                            }
                            container = null;
                        }
                        if (container != null)
                        {
                            foreach (object item in SelectedSceneListItem.OwnCanvas.Children)
                            {
                                switch (item.GetType().Name)
                                {
                                    case "WidgetContainerControl":
                                        WidgetContainerControl ucwc = (WidgetContainerControl)item;
                                        if (ucwc.Tag is WidgetContainerData)
                                        {
                                            WidgetContainerData ucwcData = (WidgetContainerData)ucwc.Tag;
                                            if (ucwcData.uuid == container.uuid)
                                            {
                                                return ucwc;
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 层级列表拖动改变画布中控件的层级
        /// </summary>
        public void DragMediaListItem()
        {
            if (MediaNameList != null && SelectedPageMedia != null)
            {
                //变化前的下标
                int originalIndex = MediaNameList.IndexOf(SelectedPageMedia);
                //变化后的下标
                int targetIndex = DragPMIIndex;
                // The null checks come first because two null ParentUUIDs would also compare
                // equal. This branch is meant only for siblings inside one container.
                if (MediaNameList[originalIndex].ParentUUID != null
                    && MediaNameList[targetIndex].ParentUUID != null
                    && MediaNameList[originalIndex].ParentUUID == MediaNameList[targetIndex].ParentUUID)
                {//如果被拖动的和拖动的相同父节点
                    PageMediaItem targetItem = MediaNameList[DragPMIIndex];
                    //父级控件
                    WidgetContainerData wc = SelectedSceneListItem?.page?.widgetContainers?.FirstOrDefault(o => o.uuid == new Guid(SelectedPageMedia.ParentUUID));
                    if (wc != null)
                    {
                        if (WcViewModel != null)
                        {
                            // These are positions within the container's own widget list, not
                            // positions in MediaNameList. If either uuid is not found, its index
                            // stays 0.
                            int oUUIDIndex = 0;
                            int tUUIDIndex = 0;
                            for (int index = 0; index < wc.contents.Widgets.Count; index++)
                            {
                                if (wc.contents.Widgets[index].uuid == SelectedPageMedia.UUID)
                                {
                                    oUUIDIndex = index;
                                }
                                else if (wc.contents.Widgets[index].uuid == targetItem.UUID)
                                {
                                    tUUIDIndex = index;
                                }
                            }
                            // The reorder of children is delegated to the container's view model,
                            // and the list is rebuilt with the dragged item selected again.
                            WcViewModel.DropChildWidgets(oUUIDIndex, tUUIDIndex);
                            FlushMediaNameList(SelectedPageMedia?.UUID.ToString());
                        }

                        if (wc != null)
                        {
                            // In long-screen mode the same reorder is also applied through
                            // CrossWcViewModel, using indexes computed the same way.
                            if (IsLongScreen)//判断是否是交叉线控件
                            {
                                if (CrossWcViewModel != null)
                                {
                                    int oUUIDIndex = 0;
                                    int tUUIDIndex = 0;
                                    for (int index = 0; index < wc.contents.Widgets.Count; index++)
                                    {
                                        if (wc.contents.Widgets[index].uuid == SelectedPageMedia.UUID)
                                        {
                                            oUUIDIndex = index;
                                        }
                                        else if (wc.contents.Widgets[index].uuid == targetItem.UUID)
                                        {
                                            tUUIDIndex = index;
                                        }
                                    }
                                    CrossWcViewModel.DropChildWidgets(oUUIDIndex, tUUIDIndex);
                                    FlushMediaNameList(SelectedPageMedia?.UUID.ToString());
                                }
                            }
                        }
                    }
                }
                // Top-level reorder. The dragged row takes the target row's Zorder, and every
                // top-level row between them shifts by one toward the gap. Child rows are skipped,
                // so their Zorders stay as they are.
                if (MediaNameList[originalIndex].ParentUUID == null && MediaNameList[targetIndex].ParentUUID == null)
                {//如果都不是组件的子元素
                    // Worked example: rows at indexes 0 to 3 have Zorders 5, 4, 3, 2, and index 0
                    // is dropped on index 2. The dragged row gets 3, and rows 1 and 2 become 5 and
                    // 4, so the four values stay distinct.
                    if (targetIndex > originalIndex)
                    {
                        MediaNameList[originalIndex].Zorder = MediaNameList[targetIndex].Zorder;
                        for (int index = originalIndex + 1; index <= targetIndex; index++)
                        {
                            if (MediaNameList[index].ParentUUID == null)
                            {
                                MediaNameList[index].Zorder = MediaNameList[index].Zorder + 1;
                            }
                        }
                    }
                    else
                    {
                        // Moving toward a lower index does the reverse. Top-level rows from
                        // targetIndex up to, but not including, originalIndex each lose one. The
                        // dragged row is outside that loop because its value was just set.
                        MediaNameList[originalIndex].Zorder = MediaNameList[targetIndex].Zorder;
                        for (int index = targetIndex; index < originalIndex; index++)
                        {
                            if (MediaNameList[index].ParentUUID == null)
                            {
                                MediaNameList[index].Zorder = MediaNameList[index].Zorder - 1;
                            }
                        }
                    }
                    // Zorders are written into the page model before the list is rebuilt, because
                    // FlushWidgetsZorder reads from the current rows.
                    FlushWidgetsZorder();
                    FlushMediaNameList(SelectedPageMedia?.UUID.ToString());
                    // Puts the drag helper on the moved item's new Zorder so it stays level with
                    // the item it wraps.
                    dragHelper.SetValue(Panel.ZIndexProperty, SelectedPageMedia.Zorder);
                }
                // A top-level row dropped onto a child row cannot enter the container. Instead the
                // drop is redirected to a top-level position next to that child's container.
                if (MediaNameList[originalIndex].ParentUUID == null && MediaNameList[targetIndex].ParentUUID != null)
                {//如果不在同一父控件下
                    PageMediaItem pMediaModel = MediaNameList.FirstOrDefault(o => o.UUID == new Guid(MediaNameList[targetIndex].ParentUUID));//组件父控件
                    // The target Zorder is the container's own Zorder when dragging toward higher
                    // indexes, and one below it when dragging upward. For example, a container at
                    // Zorder 6 gives 6 when moving down and 5 when moving up.
                    int parentNextOrder = (int)pMediaModel.Zorder - (originalIndex > targetIndex ? 1 : 0);
                    PageMediaItem pMediaModel1 = MediaNameList.FirstOrDefault(o => o.Zorder == parentNextOrder)//处于组件下方或以下
                        ?? MediaNameList.Where(o => o.ParentUUID == null && o.Zorder <= parentNextOrder).OrderByDescending(o => o.Zorder).FirstOrDefault()
                        ?? pMediaModel;
                    // When no row has that Zorder, the nearest top-level row below it, or the container itself, is used.
                    targetIndex = MediaNameList.IndexOf(pMediaModel1);//组件的视觉下一个的下边
                    // From here the shift matches the top-level case, using the redirected
                    // targetIndex.
                    if (targetIndex > originalIndex)
                    {
                        MediaNameList[originalIndex].Zorder = MediaNameList[targetIndex].Zorder;
                        for (int index = originalIndex + 1; index <= targetIndex; index++)
                        {
                            if (MediaNameList[index].ParentUUID == null)
                            {
                                MediaNameList[index].Zorder = MediaNameList[index].Zorder + 1;
                            }
                        }
                    }
                    else
                    {
                        MediaNameList[originalIndex].Zorder = MediaNameList[targetIndex].Zorder;
                        for (int index = targetIndex; index < originalIndex; index++)
                        {
                            if (MediaNameList[index].ParentUUID == null)
                            {
                                MediaNameList[index].Zorder = MediaNameList[index].Zorder - 1;
                            }
                        }
                    }
                    FlushWidgetsZorder();
                    FlushMediaNameList(SelectedPageMedia?.UUID.ToString());
                    dragHelper.SetValue(Panel.ZIndexProperty, SelectedPageMedia.Zorder);
                }
            }
        }

        /// <summary>
        /// 根据素材模型Zorder属性刷新页面模型对象中Widget控件的Zorder属性
        /// </summary>
        private void FlushWidgetsZorder()
        {
            if (SelectedSceneListItem == null)
            {
                return;
            }
            // Marks whether the row was already matched to a widget, so the container search runs
            // only for rows that were not.
            bool isDisplay = false;
            foreach (PageMediaItem pMediaModel in MediaNameList)
            {
                isDisplay = false;
                //遍历Widget
                foreach (WidgetData widget in SelectedSceneListItem?.page?.widgets)
                {
                    if (pMediaModel.UUID == widget.uuid)
                    {
                        widget.zOrder = pMediaModel.Zorder;
                        isDisplay = true;
                        break;
                    }
                }
                if (isDisplay == false)
                {
                    foreach (WidgetContainerData widgetContainer in SelectedSceneListItem?.page?.widgetContainers)
                    {
                        if (pMediaModel.UUID == widgetContainer.uuid)
                        {
                            widgetContainer.zOrder = pMediaModel.Zorder;
                            break;
                        }
                    }
                }
            }
        }
        #endregion
        #region 命令
        /// <summary>
        /// 打开更多区域窗口。
        /// </summary>
        public ICommand MoreCommand
        {
            get { return new DelegateCommand<object>(OnMoreCommand, o => true); }
        }

        /// <summary>
        /// 打开测试窗口
        /// </summary>
        /// <param name="obj"></param>
        public void OnMoreCommand(object obj)
        {
            var win = new TmpMainWindow();
            win.Owner = OwnerWindow;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var model = (TmpMainWindowViewModel)win.DataContext;
            // The playlist width and height are cast to int, so any fraction is dropped before the
            // window receives them.
            model.Width = (int)playListModel.width;
            model.Height = (int)playListModel.height;
            // The callback receives a media type and a second argument. A page type adds a page.
            // Any type other than page or office document goes to AddWidgetToEditArea together
            // with the second argument.
            model.AddWidget = (i, l) =>
            {
                if (i == MediaTypeEnum.Page)
                {
                    AddPage();
                    return;
                }
                // An office document is picked from a file, as the toolbar's button does.
                else if (i == MediaTypeEnum.OfficeControl)
                {
                    OnAddMediaCommand(i);
                }
                else
                {
                    AddWidgetToEditArea(i, l);
                }
            };

            // ShowDialog blocks until the window closes, and every add runs through the callback
            // while it is open.
            win.ShowDialog();
        }
        #endregion
        #region 媒体插入视频解码格式检测
        /// <summary>
        /// Reads the new video's decode type with FFmpegHelper and compares it with every VIDEO
        /// widget in widgets. Because of continue, a tip dialog is shown once for each video whose
        /// type differs.
        /// </summary>
        private void CheckVedioDecodeType(ObservableCollection<WidgetData> widgets, WidgetData widget)
        {

            string widgetDecode = "";
            FFmpegHelper.TryGetVideoDecodeType(widget.originalDataSource, out widgetDecode);
            if (widgets.Count > 0)
            {
                foreach (WidgetData item in widgets)
                {
                    if (item.type == "VIDEO")
                    {
                        string itemDecode = "";
                        FFmpegHelper.TryGetVideoDecodeType(item.originalDataSource, out itemDecode);
                        if (widgetDecode != itemDecode)
                        {
                            // Dispatcher.Invoke runs the dialog on the UI thread and waits for it,
                            // so this check can be called from a background thread.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                string msg = ResourceDictionaryManager.GetResource("VideoDecodeTypeTip");
                                ShowTipsAndNeverTip neverTip = new ShowTipsAndNeverTip("VideoDecodeType", msg);
                                neverTip.ShowDialog();
                            });
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the overload above, but it also checks VIDEO widgets inside each container. It
        /// returns after the first mismatch, so at most one tip is shown per call.
        /// </summary>
        private void CheckVedioDecodeType(ObservableCollection<WidgetData> widgets, ObservableCollection<WidgetContainerData> containers, WidgetData widget)
        {
            string widgetDecode = "";
            FFmpegHelper.TryGetVideoDecodeType(widget.originalDataSource, out widgetDecode);
            if (widgets.Count > 0)
            {
                foreach (WidgetData item in widgets)
                {
                    if (item.type == "VIDEO")
                    {
                        string itemDecode = "";
                        FFmpegHelper.TryGetVideoDecodeType(item.originalDataSource, out itemDecode);
                        if (widgetDecode != itemDecode)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                string msg = ResourceDictionaryManager.GetResource("VideoDecodeTypeTip");
                                ShowTipsAndNeverTip neverTip = new ShowTipsAndNeverTip("VideoDecodeType", msg);
                                neverTip.ShowDialog();
                            });
                            return;
                        }
                    }
                }
            }
            // Reached only when no top-level video differed; each container's child widgets are
            // then compared in turn.
            if (containers.Count > 0)
            {
                foreach (WidgetContainerData container in containers)
                {
                    foreach (WidgetData item in container.contents.Widgets)
                    {
                        if (item.type == "VIDEO")
                        {
                            string itemDecode = "";
                            FFmpegHelper.TryGetVideoDecodeType(item.originalDataSource, out itemDecode);
                            if (widgetDecode != itemDecode)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    string msg = ResourceDictionaryManager.GetResource("VideoDecodeTypeTip");
                                    ShowTipsAndNeverTip neverTip = new ShowTipsAndNeverTip("VideoDecodeType", msg);
                                    neverTip.ShowDialog();
                                });
                                return;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="widgetContainer"></param>
        /// <returns></returns>
        private bool AddWidgetContanerData(WidgetContainerData widgetContainer)
        {
            if (GetWidgetsResidues() <= 0)
            {
                return true;
            }
            int num = 0;
            var widgetContainerName = widgetContainer.name;
            // The first run of digits is taken as the name's number and removed. Replace removes
            // every occurrence of that same digit string, so "Area1" becomes the base "Area".
            Regex regex = new Regex(@"\d+");

            if (regex.IsMatch(widgetContainer.name))
            {
                widgetContainer.name = widgetContainer.name.Replace(regex.Match(widgetContainer.name).Value, "");
            }
            if (SelectedSceneListItem.page.widgetContainers.Count > 0)
            {
                // Contains is a substring test, so any existing name holding the base counts, for
                // example "MyArea7" as well as "Area2".
                if (SelectedSceneListItem.page.widgetContainers.Where(
                                                            x => x.name.Contains(widgetContainer.name)).Count() != 0)//判断名称是否包含，包含就提取数字部分进行加1
                {

                    // The new number is one more than the largest first-digit run among matching
                    // names, with names that have no digits counting as 0. For example, existing
                    // "Area1" and "Area4" give "Area5"; if no name matches, the result is "Area1".
                    num = SelectedSceneListItem.page.widgetContainers.Max(x =>
                    {
                        if (x.name.Contains(widgetContainer.name))
                        {
                            string arrStr = regex.Match(x.name).Value;
                            if (arrStr == "")
                            {
                                return 0;
                            }
                            else
                            {
                                return Convert.ToInt32(arrStr);
                            }
                        }
                        return 0;
                    });

                    widgetContainer.name += (num + 1).ToString();
                }
                else
                {
                    widgetContainer.name += 1.ToString();
                }
            }
            else
            {
                widgetContainer.name += 1.ToString();
            }
            // The name is changed in place on the passed object before it is added, so the
            // caller's instance carries the new name.
            SelectedSceneListItem.page.widgetContainers.Add(widgetContainer);
            return false;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="widget"></param>
        /// <returns></returns>
        private bool AddWidgetData(WidgetData widget)
        {
            if (GetWidgetsResidues() <= 0)
            {
                return true;
            }
            int num = 0;
            var widgetName = widget.name;
            Regex regex = new Regex(@"\d+");

            if (regex.IsMatch(widget.name))
            {
                // For example, "Video3" becomes the base "Video". If "Video1" and "Video4" already
                // exist, the widget is added as "Video5".
                widget.name = widget.name.Replace(regex.Match(widget.name).Value, "");
            }
            if (SelectedSceneListItem.page.widgets.Count > 0)
            {
                if (SelectedSceneListItem.page.widgets.Where(
                                                            x => x.name.Contains(widget.name)).Count() != 0)//判断名称是否包含，包含就提取数字部分进行加1
                {

                    // Names that contain the base but have no digits count as 0, so a lone "Video"
                    // leads to "Video1".
                    num = SelectedSceneListItem.page.widgets.Max(x =>
                    {
                        if (x.name.Contains(widget.name))
                        {
                            string arrStr = regex.Match(x.name).Value;
                            if (arrStr == "")
                            {
                                return 0;
                            }
                            else
                            {
                                return Convert.ToInt32(arrStr);
                            }
                        }
                        return 0;
                    });

                    widget.name += (num + 1).ToString();
                }
                else
                {
                    widget.name += 1.ToString();
                }
            }
            else
            {
                widget.name += 1.ToString();
            }
            // Only the page model is changed here; placing a control on the canvas is left to the
            // caller.
            SelectedSceneListItem.page.widgets.Add(widget);
            return false;
        }
        /// <summary>
        /// 剩余控件数，一页共20个控件
        /// </summary>
        /// <returns></returns>
        private int GetWidgetsResidues()
        {
            var currentCount = selectedSceneListItem.page.widgets.Count + selectedSceneListItem.page.widgetContainers.Count - RemoveWidgetList.Count;
            return 20 - currentCount;
        }
        /// <summary>
        /// 供窗口调用 正确刷新填充编辑器的属性
        /// </summary>
        public void ResetSelectedFrameworkElement()
        {
            ClickSomeWidget(SelectedFrameworkElement);
        }
    }
}
