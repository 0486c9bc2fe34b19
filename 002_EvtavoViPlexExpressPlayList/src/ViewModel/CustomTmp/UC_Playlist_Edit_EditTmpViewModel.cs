/*
 * Backs a WPF canvas editor for a custom template. The Load command receives the canvas, adds a
 * drag helper, and builds a bordered WidgetContainerControl for each stored widget container, with
 * the control and its border both carrying the WidgetContainerData in Tag. Clicking selects a
 * container and binds the drag helper to its layout. While a drag is changing, a 50 ms timer snaps
 * the layout to neighbouring containers on the UI thread, and drag completion stops the timer.
 * Add, delete and z-order edit both the first scene's widgetContainers and the canvas children, so
 * the two must stay in step.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Border = System.Windows.Controls.Border;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.CustomTmp
{
    public class UC_Playlist_Edit_EditTmpViewModel : ViewModelBase
    {

        /// <summary>
        /// Playlist being edited. Add, delete, snapping and z-order all work on the page of the
        /// first entry in sceneItems, and its width and height give the canvas size.
        /// </summary>
        private PlayListData _iPlaylistData;
        public PlayListData iPlaylistData
        {
            get { return _iPlaylistData; }
            set { SetProperty(ref _iPlaylistData, value); }
        }
        /// <summary>
        /// Layout of the selected container. It is set whenever a selection, drag or drag end
        /// rebinds the drag helper, and cleared together with the selection.
        /// </summary>
        private layout _iLayout;

        public layout Ilayout
        {
            get { return _iLayout; }
            set { SetProperty(ref _iLayout, value); }
        }

        /// <summary>
        /// Copied from the static path once, when the view model is built, so a later change to
        /// that static value is not seen here.
        /// </summary>
        private string TmpMainFilePath = TmpMainWindowViewModel.TmpMainFilePath;

        /// <summary>
        /// Called from OnLoadCommand, where MainCanvas has just been set to the same canvas. The
        /// drag helper is added before any container, then every scene's containers are built, and
        /// finally the canvas is sized from the playlist. A null canvas skips all of this.
        /// </summary>
        private void LoadData(PlayListData playlistItem, Canvas iCanvas)
        {
            if (iCanvas == null)
            { return; }
            LoadDragHelper(iCanvas);
            foreach (SceneData scene in playlistItem.sceneItems)
            {
                foreach (var wc in scene.page.widgetContainers)
                {
                    InitWidgetContainer(MainCanvas, wc);
                }
            }
            iCanvas.Width = iPlaylistData.width;
            iCanvas.Height = iPlaylistData.height;
        }
        #region DragHelper
        /// <summary>
        /// Single overlay that shows handles for the selected container. It is created on load and
        /// used again by selection, z-order, delete and save.
        /// </summary>
        private UICommon.Controls.DragControlHelper dragHelper;
        private void LoadDragHelper(Canvas iCanvas)
        {
            dragHelper = new UICommon.Controls.DragControlHelper();
            iCanvas.Children.Add(dragHelper);
            dragHelper.CornerWidth = 10;
            // These three handlers form the selection step and the drag cycle, in which changing
            // events are followed by one completed event.
            dragHelper.TargetElementChangedEvent += TargetElementChanged;
            dragHelper.RaisenDragCompleted += RaisenDragCompleted;
            dragHelper.RaisenDragChanging += RaisenDragChanging;
        }
        private FrameworkElement SelectedFrameworkElement { get; set; }

        private WidgetContainerData SelectedWidgetContainerData { get; set; }
        /// <summary>
        /// Chooses the selection from the runtime type name of e.Source. A WidgetContainerControl
        /// is selected directly, a Border selects its child control, and any other source clears
        /// the selection. The helper is rebound only when the selected element's Tag holds
        /// WidgetContainerData, which AddWidgetContainer sets on both the control and the border.
        /// </summary>
        private void TargetElementChanged(object Sender, MouseButtonEventArgs e)
        {
            string SourceControlType = e.OriginalSource.GetType().Name;
            string ControlType = e.Source.GetType().Name;
            if (ControlType == "WidgetContainerControl")
            {
                SelectedFrameworkElement = e.Source as FrameworkElement;
                dragHelper.Visibility = Visibility.Visible;
                dragHelper.TargetElement = SelectedFrameworkElement;
                if (SelectedFrameworkElement.Tag != null)
                {
                    if (SelectedFrameworkElement.Tag is WidgetContainerData)
                    {
                        SelectedWidgetContainerData = SelectedFrameworkElement.Tag as WidgetContainerData;
                        Ilayout = SelectedWidgetContainerData.layout;
                        WidgetDataOperationBLL.GetInstance().SetBindingToxywh(dragHelper, Ilayout);
                    }
                }
            }
            else if (ControlType == "Border")
            {
                Border b = e.Source as Border;
                // Borders built in AddWidgetContainer wrap the control, so a click on the striped
                // frame resolves to the inner WidgetContainerControl.
                SelectedFrameworkElement = b?.Child as FrameworkElement;
                dragHelper.Visibility = Visibility.Visible;
                dragHelper.TargetElement = SelectedFrameworkElement;
                if (SelectedFrameworkElement.Tag != null)
                {
                    if (SelectedFrameworkElement.Tag is WidgetContainerData)
                    {
                        SelectedWidgetContainerData = SelectedFrameworkElement.Tag as WidgetContainerData;
                        Ilayout = SelectedWidgetContainerData.layout;
                        WidgetDataOperationBLL.GetInstance().SetBindingToxywh(dragHelper, Ilayout);
                    }
                }
            }
            else
            {
                // This branch leaves the drag helper's visibility and target as they were and only
                // drops the stored selection.
                SelectedFrameworkElement = null;
                Ilayout = null;
                SelectedWidgetContainerData = null;
            }
        }

        private System.Threading.Timer dragTimer;
        /// <summary>
        /// Each drag-changing event replaces the single timer that fires every 50 ms. The timer is
        /// disposed when the drag completes.
        /// </summary>
        private void RaisenDragChanging(Rect NewRect)
        {

            dragTimer?.Dispose();
            // With a due time of 0 and a period of 50 ms, the callback runs at once and then
            // repeatedly on a thread-pool thread. Its work is therefore posted to the application
            // dispatcher before it touches WPF objects or the selection.
            dragTimer = new System.Threading.Timer(r =>
            {
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    // Snapping edits the selected layout's x and y strings in place. Reading
                    // wc.layout back from the Tag and rebinding then shows the snapped values on
                    // the helper.
                    if (SelectedWidgetContainerData != null)
                    {
                        // Snapping and rebinding both run on the UI thread.
                        Adsorbent(SelectedWidgetContainerData.uuid, Ilayout);

                        if (SelectedFrameworkElement != null)
                        {
                            if (SelectedFrameworkElement?.Tag is WidgetContainerData)
                            {
                                WidgetContainerData wc = SelectedFrameworkElement.Tag as WidgetContainerData;

                                WidgetDataOperationBLL.GetInstance().SetBindingToxywh(dragHelper, wc.layout);
                                Ilayout = wc.layout;
                            }
                        }
                    }
                });

            }
            , null, 0, 50);
        }
        /// <summary>
        /// Snaps the dragged layout to the edges of other containers in the first scene when they
        /// are within 6 units, writing the new x or y string back into layout. It skips containers
        /// whose height is the string "NaN" and the dragged one itself, matched by uuid. Each of
        /// the four checks reads the current x or y, so a later check can override an earlier snap.
        /// Example: x=100, width=200, neighbour x=303 gives |300-303| = 3, so x becomes 103.
        /// </summary>
        private void Adsorbent(System.Guid uuid, layout layout)
        {
            if (layout.height == "NaN")
            {
                return;
            }
            // Snap tolerance in canvas units: a gap or an overlap of up to 6 on either side
            // triggers a snap.
            int difference = 6;
            SceneData sceneData = iPlaylistData.sceneItems.FirstOrDefault();
            if (sceneData == null) return;
            foreach (var wc in sceneData.page.widgetContainers)
            {
                if (wc.layout.height == "NaN")
                {
                    continue;
                }
                if (wc.uuid == uuid)
                {
                    continue;
                }
                if (wc.layout != null && layout.height.ToString() != "NaN")
                {
                    //吸附左
                    if (Math.Abs(System.Convert.ToInt32(layout.x) + System.Convert.ToInt32(layout.width) - System.Convert.ToInt32(wc.layout.x)) <= difference)
                    {

                        // Places the dragged container so that its right edge meets the
                        // neighbour's left edge.
                        int x = System.Convert.ToInt32(wc.layout.x) - System.Convert.ToInt32(layout.width);
                        // A snap that would put the container outside the playlist width is
                        // dropped, and x keeps its dragged value.
                        if ((x >= 0) && (x <= System.Convert.ToInt32(iPlaylistData.width) - System.Convert.ToInt32(layout.width)))
                        {
                            layout.x = x.ToString();
                        }

                    }
                    //吸附右
                    if (Math.Abs(System.Convert.ToInt32(layout.x) - (System.Convert.ToInt32(wc.layout.x) + System.Convert.ToInt32(wc.layout.width))) <= difference)
                    {
                        // Places the dragged container's left edge on the neighbour's right edge.
                        int w = System.Convert.ToInt32(wc.layout.x) + System.Convert.ToInt32(wc.layout.width);
                        if ((w >= 0) && (w <= System.Convert.ToInt32(iPlaylistData.width) - System.Convert.ToInt32(layout.width)))
                        {
                            layout.x = w.ToString();
                        }

                    }
                    //吸附上
                    if (Math.Abs(System.Convert.ToInt32(layout.y) + System.Convert.ToInt32(layout.height) - System.Convert.ToInt32(wc.layout.y)) <= difference)
                    {

                        // Places the dragged container's bottom edge on the neighbour's top edge.
                        int y = System.Convert.ToInt32(wc.layout.y) - System.Convert.ToInt32(layout.height);
                        if ((y >= 0) && (y <= System.Convert.ToInt32(iPlaylistData.height) - System.Convert.ToInt32(layout.height)))
                        {
                            layout.y = y.ToString();
                        }

                    }
                    //吸附下
                    if (Math.Abs(System.Convert.ToInt32(layout.y) - (System.Convert.ToInt32(wc.layout.y) + System.Convert.ToInt32(wc.layout.height))) <= difference)
                    {
                        // Places the top edge on the neighbour's bottom edge, checked against the
                        // playlist height in the same way as x.
                        int h = System.Convert.ToInt32(wc.layout.y) + System.Convert.ToInt32(wc.layout.height);
                        if ((h >= 0) && (h <= System.Convert.ToInt32(iPlaylistData.height) - System.Convert.ToInt32(layout.height)))
                        {
                            layout.y = h.ToString();
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Stops the snapping timer and rebinds the helper to the selected layout, so the final
        /// position is what stays shown. It reads SelectedFrameworkElement without a null check and
        /// relies on TargetElementChanged having made a selection.
        /// </summary>
        private void RaisenDragCompleted(Rect NewRect)
        {
            dragTimer?.Dispose();
            dragTimer = null;
            if (SelectedFrameworkElement.Tag is WidgetContainerData)
            {
                WidgetContainerData wc = SelectedFrameworkElement.Tag as WidgetContainerData;
                WidgetDataOperationBLL.GetInstance().SetBindingToxywh(dragHelper, wc.layout);
                Ilayout = wc.layout;
            }
        }

        /// <summary>
        /// Uses the given data unchanged, or, when wc is null, creates a container at a random
        /// position. In both cases it refreshes the screen size and the XMax/YMax/WMax/HMax limits,
        /// sets the name and puts the container on the canvas. Example for a 1920x1080 playlist: x
        /// is capped at 960 and y at 360, random x falls in [0,384) and y in [0,216), width is
        /// "960" because 1536 &gt; 960, and height is "360" because 864 &gt; 360.
        /// </summary>
        public WidgetContainerData InitWidgetContainer(Canvas iCanvas, WidgetContainerData wc = null)
        {
            WidgetContainerData wcNew = new WidgetContainerData();
            if (wc != null)
            {
                wcNew = wc;
            }
            else
            {
                int x = (int)iPlaylistData.width / 2;
                int y = (int)iPlaylistData.height / 3;
                int strx = new Random().Next(0, (int)iPlaylistData.width / 5);
                int stry = new Random().Next(0, (int)iPlaylistData.height / 5);
                wcNew.layout.x = (strx > x ? x : strx).ToString();
                wcNew.layout.y = (stry > y ? y : stry).ToString();
                // Width and height each take the smaller of half (or a third, for height) and four
                // fifths of the playlist size.
                wcNew.layout.width = (int)iPlaylistData.width * 4 / 5 > x ? x.ToString() : ((int)iPlaylistData.width * 4 / 5).ToString();
                wcNew.layout.height = (int)iPlaylistData.height * 4 / 5 > y ? y.ToString() : ((int)iPlaylistData.height * 4 / 5).ToString();

            }
            wcNew.layout.screenHeight = iPlaylistData.height;
            wcNew.layout.screenWidth = iPlaylistData.width;
            // Limits for the bound position and size: the largest x and y that keep the current
            // size on screen, and the largest width and height from the current position. With the
            // 1920x1080 example, XMax is 960 and YMax is 720.
            wcNew.layout.XMax = Convert.ToInt32(wcNew.layout.screenWidth - Convert.ToInt32(wcNew.layout.width));
            wcNew.layout.YMax = Convert.ToInt32(wcNew.layout.screenHeight - Convert.ToInt32(wcNew.layout.height));
            wcNew.layout.WMax = Convert.ToInt32(wcNew.layout.screenWidth - Convert.ToInt32(wcNew.layout.x));
            wcNew.layout.HMax = Convert.ToInt32(wcNew.layout.screenHeight - Convert.ToInt32(wcNew.layout.y));
            // This also runs for loaded containers, so their stored name is replaced by the
            // resource text.
            wcNew.name = ResourceDictionaryManager.GetResource("PlayList_Edit_Con").ToString();
            try
            {
                // Stacks the container one above the number already in the first scene. With no
                // scene, FirstOrDefault yields null, the access throws, and zOrder falls back to
                // 1.
                wcNew.zOrder = iPlaylistData.sceneItems.FirstOrDefault().page.widgetContainers.Count + 1;

            }
            catch (Exception ex)
            {
                wcNew.zOrder = 1;
            }

            AddWidgetContainer(wcNew, iCanvas);
            return wcNew;
        }

        /// <summary>
        /// Builds the on-canvas pair for one container: a WidgetContainerControl bound to wcData's
        /// position and size, wrapped in a Border with the same Tag and bindings. Only the Border
        /// is added to the canvas; the returned control is its child. Both are marked selectable
        /// and editable so that the drag helper accepts them.
        /// </summary>
        public WidgetContainerControl AddWidgetContainer(WidgetContainerData wcData, Canvas iCanvas)
        {
            wcData.layout.screenHeight = iPlaylistData.height;
            wcData.layout.screenWidth = iPlaylistData.width;
            WidgetContainerControl wc = new WidgetContainerControl();
            wc.Style = ResourceDictionaryManager.GetResourceObj("WidgetContainerControlNoText") as Style;
            wc.SetValue(UICommon.Controls.DragControlHelper.IsSelectableProperty, true);
            wc.SetValue(UICommon.Controls.DragControlHelper.IsEditableProperty, true);
            wc.IsEnabled = true;

            WidgetDataOperationBLL.GetInstance().SetBindingToxywh(wc, wcData);
            wc.Tag = wcData;

            Border ForEmptyControls = new Border();
            ForEmptyControls.SetValue(UICommon.Controls.DragControlHelper.IsSelectableProperty, true);
            ForEmptyControls.SetValue(UICommon.Controls.DragControlHelper.IsEditableProperty, true);
            ForEmptyControls.BorderThickness = new Thickness(3);
            ForEmptyControls.Child = wc;
            ForEmptyControls.Tag = wcData;
            // A repeating gradient mapped in absolute 5-unit steps along the diagonal draws the
            // 3-unit border as alternating coloured and transparent bands. This keeps an empty
            // container visible.
            System.Windows.Media.LinearGradientBrush linearGradientBrush = new System.Windows.Media.LinearGradientBrush()
            {
                SpreadMethod = System.Windows.Media.GradientSpreadMethod.Repeat,
                StartPoint = new System.Windows.Point(0, 5),
                EndPoint = new System.Windows.Point(5, 0),
                MappingMode = System.Windows.Media.BrushMappingMode.Absolute
            };
            System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
            System.Windows.Media.Color brushF = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFAFAFA");
            linearGradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop()
            {
                Color = brushF,
                Offset = 0
            });
            linearGradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop()
            {
                Color = brushF,
                Offset = 0.2
            });
            linearGradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop()
            {
                Color = System.Windows.Media.Colors.Transparent,
                Offset = 0.4
            });
            linearGradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop()
            {
                Color = System.Windows.Media.Colors.Transparent,
                Offset = 0.6
            });
            linearGradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop()
            {
                Color = brushF,
                Offset = 0.8
            });
            linearGradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop()
            {
                Color = brushF,
                Offset = 1
            });
            ForEmptyControls.BorderBrush = linearGradientBrush;

            WidgetDataOperationBLL.GetInstance().SetBindingToxywh(ForEmptyControls, wcData);
            iCanvas.Children.Add(ForEmptyControls);
            return wc;
        }
        #endregion

        public Action CloseAction { get; set; }
        /// <summary>
        /// Set by the host; it receives the edited playlist data when the user saves.
        /// </summary>
        public Action<PlayListData> SaveAction { get; set; }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedItems":
                    break;
            }
        }
        public ICommand ZoderCommand => new DelegateCommand<object>(OnZoderCommand, arg => true);
        /// <summary>
        /// Swaps the selected container's zOrder with its neighbour in zOrder order. A positive
        /// number swaps with the next higher container; zero or a negative number swaps with the
        /// next lower one. At either end the value stays the same. Example: A=1, B=2, C=3 with B
        /// selected and argument 1 gives C=2, B=3, and the helper's ZIndex becomes 4.
        /// </summary>
        public void OnZoderCommand(object obj)
        {        //-1 向下 移动，1-向上移动
            if (obj != null)
            {
                int num = 0;
                if (int.TryParse(obj.ToString(), out num))
                {
                    if (SelectedWidgetContainerData != null)
                    {
                        if (iPlaylistData != null)
                        {
                            SceneData s = iPlaylistData?.sceneItems?.FirstOrDefault();
                            if (s != null)
                            {
                                int Index = 0;
                                int zOrderValue = 0;
                                // The sorted list holds the same objects as the page, so the
                                // zOrder writes below change the stored data.
                                List<WidgetContainerData> widgetContainerDatas = s.page.widgetContainers.OrderBy(x => x.zOrder).ToList();
                                foreach (var wc in widgetContainerDatas)
                                {
                                    if (wc.uuid == SelectedWidgetContainerData.uuid)
                                    {
                                        zOrderValue = wc.zOrder ?? 0;
                                        if (num > 0)
                                        {
                                            if (Index < widgetContainerDatas.Count - 1)
                                            {
                                                zOrderValue = (int)widgetContainerDatas[Index + 1].zOrder;//记录原本的Z
                                                widgetContainerDatas[Index + 1].zOrder = (int)wc.zOrder;
                                            }
                                        }
                                        else
                                        {
                                            if (Index > 0)
                                            {
                                                zOrderValue = (int)widgetContainerDatas[Index - 1].zOrder;//记录原本的Z
                                                widgetContainerDatas[Index - 1].zOrder = (int)wc.zOrder;
                                            }
                                        }
                                        wc.zOrder = zOrderValue;


                                        // Keeps the drag helper one level above the moved
                                        // container's new zOrder, so its handles stay on top.
                                        dragHelper.SetValue(Panel.ZIndexProperty, zOrderValue + 1);
                                        break;
                                    }
                                    Index++;
                                }
                            }
                        }
                    }
                }
            }
        }
        private Canvas MainCanvas { get; set; }

        public ICommand LoadCommand => new DelegateCommand<object>(OnLoadCommand, arg => true);
        /// <summary>
        /// The view passes its canvas as the command parameter. Anything other than a Canvas is
        /// ignored, so loading waits until MainCanvas is known.
        /// </summary>
        public void OnLoadCommand(object obj)
        {
            if (obj != null)
            {
                if (obj is Canvas)
                {
                    MainCanvas = (Canvas)obj;
                    LoadData(iPlaylistData, MainCanvas);
                }
            }
        }
        public ICommand AddContainer => new DelegateCommand<object>(OnAddContainer, arg => true);
        /// <summary>
        /// Refuses to add once the canvas holds more than 20 children, a count that includes the
        /// drag helper and one Border per container, and shows a resource message instead.
        /// Otherwise the new container goes into the first scene.
        /// </summary>
        public void OnAddContainer(object obj)
        {
            if (MainCanvas.Children.Count > 20)
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5, false);
            }
            else
            {
                WidgetContainerData wc = InitWidgetContainer(MainCanvas);
                if (wc != null)
                {
                    SceneData scene = iPlaylistData.sceneItems.FirstOrDefault();
                    if (scene != null)
                    {
                        scene.page.widgetContainers.Add(wc);
                    }
                    else
                    {
                        // Builds a new page and scene so that later first-scene lookups find this
                        // container.
                        PageData page = new PageData();
                        page.widgetContainers.Add(wc);
                        SceneData newScene = new SceneData()
                        {
                            page = page
                        };
                        iPlaylistData.sceneItems.Add(newScene);
                    }
                }
            }

        }
        public ICommand DeleteContainer => new DelegateCommand<object>(OnDeleteContainer, arg => true);

        /// <summary>
        /// Asks for confirmation in a modal dialog before deleting the selected container. Only a
        /// callback result of "1" deletes it.
        /// </summary>
        public void OnDeleteContainer(object obj)
        {
            var wc = SelectedFrameworkElement?.Tag as WidgetContainerData;
            if (wc != null)
            {
                DialogWindow window = new DialogWindow();
                DialogBoxViewModel dialogBoxViewModel = (window.DataContext as DialogBoxViewModel);
                string MSG = ResourceDictionaryManager.GetResource("DeleteSure").ToString();
                dialogBoxViewModel.Content = MSG;
                dialogBoxViewModel.Callback = (res) =>
                {
                    if (res == "1")
                    {
                        Delete(wc);
                    }
                };
                window.ShowDialog();

            }

        }
        /// <summary>
        /// Removes the data from the first scene, then removes the first canvas child whose Tag has
        /// the same uuid, which is the Border made by AddWidgetContainer. It then clears the
        /// selection and hides the helper. The loop breaks right after the removal, so the changed
        /// children collection is not enumerated again.
        /// </summary>
        private void Delete(WidgetContainerData inputWc)
        {
            if (inputWc != null)
            {
                SceneData data = iPlaylistData.sceneItems.FirstOrDefault();
                if (data != null)
                {
                    data.page.widgetContainers.Remove(inputWc);
                    foreach (var item in MainCanvas.Children)
                    {
                        FrameworkElement cvsWc = item as FrameworkElement;
                        if (cvsWc.Tag is WidgetContainerData)
                        {
                            WidgetContainerData wc = (cvsWc.Tag as WidgetContainerData);
                            if (wc.uuid == inputWc.uuid)
                            {
                                MainCanvas.Children.Remove(item as FrameworkElement);
                                break;
                            }
                        }
                    }
                    SelectedFrameworkElement = null;
                    Ilayout = null;
                    SelectedWidgetContainerData = null;
                    dragHelper.Visibility = Visibility.Hidden;
                }
            }
        }




        public ICommand SaveCommand => new DelegateCommand<object>(OnSaveCommand, arg => true);
        /// <summary>
        /// Blocks the save when the main template file already lists another template, one with a
        /// different Guid, under the same name. Otherwise it calls SaveAction and queues a canvas
        /// thumbnail written to TmpFilePath as the uuid plus ".png".
        /// </summary>
        public void OnSaveCommand(object obj)
        {
            //判断文件是否重名
            if (System.IO.File.Exists(TmpMainFilePath))
            {

                TmpMainFileJsonModel playListJson = null;
                try
                {
                    // A file that fails to parse is treated like a missing file, so the name check
                    // is skipped and saving continues.
                    playListJson = FileManager.ObjectFromFile<TmpMainFileJsonModel>(TmpMainFilePath);
                }
                catch (Exception ex)
                {
                    playListJson = null;
                }
                if (playListJson != null)
                {
                    TmpFileItemJsonModel oldTmpJson = playListJson.TmpFileItemList.FirstOrDefault(x => x.Name == iPlaylistData.name && x.Guid != iPlaylistData.uuid.ToString());

                    if (oldTmpJson != null)
                    {
                        WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("WaittingBoxTip10"), false, 5, 5);
                        return;
                    }
                }
            }


            // InvokeAsync queues the snapshot, so when this runs on the UI thread, SaveAction
            // below executes first and the image is written afterwards.
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
                string PicturePath = System.IO.Path.Combine(ConfigFileManager.TmpFilePath, iPlaylistData.uuid.ToString() + ".png");
                // Hides the drag helper during the capture so its handles are left out of the
                // image, and restores it only when it was visible before.
                if (dragHelper.Visibility == Visibility.Visible)
                {
                    dragHelper.Visibility = Visibility.Hidden;
                    ControlManager.SaveToImage(MainCanvas, PicturePath, 105, 70);
                    dragHelper.Visibility = Visibility.Visible;
                }
                else
                {
                    ControlManager.SaveToImage(MainCanvas, PicturePath, 105, 70);

                }
            });



            SaveAction?.Invoke(iPlaylistData);
        }
        public ICommand CloseCommand => new DelegateCommand<object>(OnCloseCommand, arg => true);
        public void OnCloseCommand(object obj)
        {
            // The host window supplies CloseAction; if it is unset, nothing happens.
            CloseAction?.Invoke();

        }




    }
}
