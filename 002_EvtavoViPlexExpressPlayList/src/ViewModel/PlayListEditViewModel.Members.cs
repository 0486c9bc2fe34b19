/*
 * Holds the playlist editor's state and builds the WPF canvas content for each page of the
 * program. Setting PlayListModel binds every page to a canvas and selects the first page.
 * Selecting a page loads its stored windows and widgets onto that canvas once, moves the shared
 * selection frame (dragHelper) there and rebuilds the layer list. Each widget goes onto the canvas
 * inside a Border tagged with its WidgetData and bound to its layout, and every addition refreshes
 * the layer list with the new item selected. A click on the canvas and a pick in the layer list
 * both end in ClickSomeWidget, which rebinds the frame to that item's layout and syncs the list
 * selection. Saving makes the serialized program the new baseline JSON, and local preview
 * publishes the program and plays the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Evtavo.Play;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.BLL.PlayListEditBLL;
using Evtavo.Platform.BLL.Preview;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.View;
using Microsoft.Practices.Composite.Presentation.Commands;
using UICommon.Controls;
using Border = System.Windows.Controls.Border;
using Image = System.Windows.Controls.Image;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// The editor's state (program, pages, the selected page and its layer list, the selection frame) and the
    /// helpers its other parts call: placing each kind of widget on the page canvas, default layouts, layers,
    /// pages, saving and the local preview.
    /// </summary>
    public partial class PlayListEditViewModel
    {
        // File dialog filters of the windows' media folders and of the file widgets.
        private const string PicFilter = "*.jpg;*.jpeg;*.png;*.bmp";
        private const string VideoFilter = "*.mp4;*.avi;*.mov;*.wmv;*.mkv;*.flv;*.ts";
        private const string OfficeFilter = "*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx";
        /// <summary>
        /// The starting CurrentFilter of a window's media folder: pictures, videos and GIF joined
        /// into one ';'-separated list, which LoadCurrentDirectoryFiles splits into one pattern per
        /// extension.
        /// </summary>
        private const string AllFilter = PicFilter + ";" + VideoFilter + ";*.gif";
        /// <summary>
        /// The same picture and video patterns without the GIF pattern.
        /// </summary>
        private const string CrossFilter = PicFilter + ";" + VideoFilter;
        // A program holds at most this many pages, as a page holds at most 20 items.
        private const int MaxPageCount = 20;

        /// <summary>
        /// One selection frame shared by all pages; LoadSceneCanvas moves it from the previous
        /// page's canvas to the current one, since a WPF element can sit in only one panel at a
        /// time.
        /// </summary>
        private readonly DragControlHelper dragHelper;
        private bool _isMoreChecked;
        /// <summary>
        /// The selected window's new outer width and height, read by FlushWidgetByWH, TimeCount and
        /// TimeCountBorder; a value of zero or less leaves that dimension untouched.
        /// </summary>
        private int newWidth;
        private int newHeight;
        public PlaycorePlaySolution playcorePlaySolution;

        public PlayListEditViewModel()
        {
            // The frame stays hidden until ClickSomeWidget shows it, and a change of its target
            // made by the frame itself goes through the same selection path as a click.
            dragHelper = new DragControlHelper { Visibility = Visibility.Hidden };
            dragHelper.TargetElementChangedEvent += (sender, e) => ClickSomeWidget(sender);
            MediaNameList = new ObservableCollection<PageMediaItem>();
            RemoveWidgetList = new List<WidgetData>();
            ListImage = new List<FrameworkElement>();
            // Two media-library view models, one for normal screens and one for long screens;
            // uc_WcViewModel picks between them by IsLongScreen.
            WcViewModel = new UC_WcViewModel(this);
            CrossWcViewModel = new UC_WcViewModel(this);
            // All three commands report themselves as always executable.
            AddMediaCommand = new DelegateCommand<object>(OnAddMediaCommand, arg => true);
            AddPageCommand = new DelegateCommand<object>(OnAddPlayList, arg => true);
            SaveCommand = new DelegateCommand<object>(o => SavePlaylist(), arg => true);
        }

        #region 节目与页面
        private PlayListData playListModel;
        /// <summary>
        /// 正在编辑的节目：setting it gives each page its canvas and selects the first page
        /// </summary>
        public PlayListData PlayListModel
        {
            get { return playListModel; }
            set
            {
                // The change is raised first; a null program or one without a page list stops
                // here, and the current page is left as it was.
                SetProperty(ref playListModel, value);
                if (value?.sceneItems == null)
                    return;
                foreach (SceneData scene in value.sceneItems)
                    WidgetDataOperationBLL.GetInstance().SetBindingToCanvas(scene, value);
                // Going through the property runs its setter, which loads the page's widgets and
                // builds the layer list; with no pages this sets null and that setter returns
                // early.
                SelectedSceneListItem = value.sceneItems.FirstOrDefault();
            }
        }

        private SceneData selectedSceneListItem;
        /// <summary>
        /// 当前页：its widgets are put on its canvas the first time it is shown
        /// </summary>
        public SceneData SelectedSceneListItem
        {
            get { return selectedSceneListItem; }
            set
            {
                SetProperty(ref selectedSceneListItem, value);
                if (value == null)
                    return;
                // Loading comes before FlushMediaNameList, so the layer list is built after the
                // page's controls are on the canvas.
                LoadSceneCanvas(value);
                FlushMediaNameList();
            }
        }

        /// <summary>当前页的画布</summary>
        private Canvas iCanvas => SelectedSceneListItem?.OwnCanvas;

        public PlaylistEditViewType ViewType { get; set; }

        /// <summary>
        /// Four view types count as long screens; this picks the media library and turns on the
        /// long-screen tips.
        /// </summary>
        public bool IsLongScreen => ViewType == PlaylistEditViewType.LongScreen || ViewType == PlaylistEditViewType.EditLongScreen
            || ViewType == PlaylistEditViewType.SALongScreen || ViewType == PlaylistEditViewType.EditLongScreenForT;

        public Window OwnerWindow { get; set; }
        public bool IsInsertPlay { get; set; }

        /// <summary>打开（或上次保存）时节目的 JSON</summary>
        public string TempPlayListModel { get; set; }

        private bool isChangedPlaylistItem;
        public bool IsChangedPlaylistItem
        {
            get { return isChangedPlaylistItem; }
            set { SetProperty(ref isChangedPlaylistItem, value); }
        }

        /// <summary>新建媒体继承的折叠属性</summary>
        public FoldModel TempFold { get; set; }
        #endregion

        #region 图层列表与选中
        private ObservableCollection<PageMediaItem> mediaNameList;
        public ObservableCollection<PageMediaItem> MediaNameList
        {
            get { return mediaNameList; }
            set { SetProperty(ref mediaNameList, value); }
        }

        private PageMediaItem selectedPageMedia;
        /// <summary>图层列表选中项：picking a layer selects its element on the canvas</summary>
        public PageMediaItem SelectedPageMedia
        {
            get { return selectedPageMedia; }
            set
            {
                // SetProperty returns false for an unchanged value, so picking the already
                // selected layer, or clearing the selection, does nothing on the canvas.
                if (!SetProperty(ref selectedPageMedia, value) || value == null)
                    return;
                // The canvas element is found by the layer's own UUID together with its
                // ParentUUID, the latter being set for widgets listed under a window.
                object element = GetMediaUC(value.UUID, value.ParentUUID);
                // An element that is already selected is not selected again, which avoids
                // rebinding the frame to the same layout.
                if (element != null && element != SelectedFrameworkElement)
                    ClickSomeWidget(element);
            }
        }

        /// <summary>拖动图层时的目标下标</summary>
        public int DragPMIIndex { get; set; }

        public FrameworkElement SelectedFrameworkElement { get; set; }

        /// <summary>已标记删除、仍在页面集合中的控件</summary>
        public List<WidgetData> RemoveWidgetList { get; set; }

        /// <summary>画布上的窗口控件</summary>
        public List<FrameworkElement> ListImage { get; set; }
        #endregion

        #region 窗口媒体库
        public UC_WcViewModel WcViewModel { get; set; }
        public UC_WcViewModel CrossWcViewModel { get; set; }
        internal UC_WcViewModel uc_WcViewModel => IsLongScreen ? CrossWcViewModel : WcViewModel;

        /// <summary>
        /// Starts true, as does IsHiddenButton, so the library and its button stay hidden until a
        /// window is double-clicked.
        /// </summary>
        private bool isHiddenResources = true;
        /// <summary>隐藏窗口的媒体库</summary>
        public bool IsHiddenResources
        {
            get { return isHiddenResources; }
            set { SetProperty(ref isHiddenResources, value); }
        }

        private bool isHiddenButton = true;
        public bool IsHiddenButton
        {
            get { return isHiddenButton; }
            set { SetProperty(ref isHiddenButton, value); }
        }

        private string currentFilter = AllFilter;
        public string CurrentFilter
        {
            get { return currentFilter; }
            set { SetProperty(ref currentFilter, value); }
        }

        public string SelectPathTemp { get; set; }

        /// <summary>
        /// 载入文件夹中与当前过滤器相符的媒体文件
        /// </summary>
        private void LoadCurrentDirectoryFiles(string path)
        {
            // Directory.GetFiles takes one search pattern per call, so each extension is queried
            // separately; e.g. "*.jpg;*.png" becomes two calls whose results are merged and sorted
            // by full path.
            var patterns = CurrentFilter.Split(';');
            // A folder that does not exist gives an empty file list rather than an exception.
            uc_WcViewModel.Files = new ObservableCollection<string>(Directory.Exists(path)
                ? patterns.SelectMany(p => Directory.GetFiles(path, p)).OrderBy(x => x)
                : Enumerable.Empty<string>());
        }

        private void Wcc_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click on a window opens its media folder beside the canvas.
            ClickSomeWidget(sender);
            IsHiddenResources = false;
            IsHiddenButton = false;
        }
        #endregion

        #region 状态
        public bool IsOnPlaying { get; set; }
        public bool IsPreviewing { get; set; }
        /// <summary>有媒体仍在后台载入（视频、文档）</summary>
        public bool IsLoadingWidget { get; set; }
        #endregion

        #region 命令
        public ICommand AddMediaCommand { get; set; }
        public ICommand AddPageCommand { get; set; }
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// File media are picked first and placed from the file; every other kind is added with its default content.
        /// </summary>
        public void OnAddMediaCommand(object obj)
        {
            // Any argument that is not a MediaTypeEnum is ignored.
            if (!(obj is MediaTypeEnum))
                return;
            var type = (MediaTypeEnum)obj;
            // PICTURE, VIDEO, GIF and OfficeControl are file-based and get their patterns; every
            // other kind maps to null and is added without a file.
            string filter = type == MediaTypeEnum.PICTURE ? PicFilter : type == MediaTypeEnum.VIDEO ? VideoFilter
                : type == MediaTypeEnum.GIF ? "*.gif" : type == MediaTypeEnum.OfficeControl ? OfficeFilter : null;
            if (filter == null)
            {
                AddWidgetToEditArea(type);
                return;
            }
            // The filter is "description|patterns", and the enum name serves as the description.
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = type + "|" + filter };
            // ShowDialog returns a nullable bool, so only a confirmed pick (true) adds media; a
            // cancel adds nothing.
            if (dialog.ShowDialog() == true)
                AddMediaToCanvas(type, iCanvas, dialog.FileName);
        }

        /// <summary>
        /// A file from outside the toolbar (the media library): its kind follows its extension, as the file dialogs' filters
        /// have it; other files are left out.
        /// </summary>
        public void AddMediaFile(string filePath)
        {
            // E.g. "C:\media\Clip.MP4" becomes "*.mp4", found in VideoFilter, so the type is
            // VIDEO; a null path gives "*", which matches no list, so the type is None.
            string pattern = "*" + Path.GetExtension(filePath ?? "").ToLowerInvariant();
            MediaTypeEnum type = pattern == "*.gif" ? MediaTypeEnum.GIF : PicFilter.Split(';').Contains(pattern) ? MediaTypeEnum.PICTURE
                : VideoFilter.Split(';').Contains(pattern) ? MediaTypeEnum.VIDEO : OfficeFilter.Split(';').Contains(pattern) ? MediaTypeEnum.OfficeControl
                : MediaTypeEnum.None;
            // File.Exists is false for a null or missing path, so such input adds nothing.
            if (type != MediaTypeEnum.None && File.Exists(filePath))
                AddMediaToCanvas(type, iCanvas, filePath);
        }

        /// <summary>
        /// 添加页面
        /// </summary>
        public void OnAddPlayList(object obj)
        {
            AddPage();
        }
        #endregion

        #region 页面
        private int GetPageResidues()
        {
            // With no program or no page list the count is taken as 0, giving the full 20.
            return MaxPageCount - (playListModel?.sceneItems?.Count ?? 0);
        }

        /// <summary>
        /// A new empty page after the last one, lasting the default widget duration and playing every day as a new program's
        /// page does; it becomes the current page.
        /// </summary>
        private void AddPage()
        {
            // At 20 pages a message is shown and no page is added.
            if (GetPageResidues() <= 0)
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error2").ToString(), 5, 5);
                return;
            }
            // With 3 pages the new page is numbered 4, and both its name suffix and its
            // orderNumber are 4.
            int number = playListModel.sceneItems.Count + 1;
            string name = ResourceDictionaryManager.GetResource("PlayList_Edit_Page") + number;
            var scene = new SceneData
            {
                name = name,
                orderNumber = number,
                duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)),
                constraints = PlayList_InfoViewModel.NewPageConstraints(),
                page = new PageData { name = name }
            };
            playListModel.sceneItems.Add(scene);
            // The new page is bound to its canvas before it is selected, so LoadSceneCanvas finds
            // the canvas ready.
            WidgetDataOperationBLL.GetInstance().SetBindingToCanvas(scene, playListModel);
            SelectedSceneListItem = scene;
        }

        /// <summary>
        /// Puts a page's stored windows and widgets on its canvas, once, with the selection frame on top.
        /// </summary>
        private void LoadSceneCanvas(SceneData scene)
        {
            // A page with no canvas yet is bound here, so the lines below always have one to work
            // with.
            if (scene.OwnCanvas == null)
                WidgetDataOperationBLL.GetInstance().SetBindingToCanvas(scene, playListModel);
            Canvas canvas = scene.OwnCanvas;
            // The frame is taken off whichever panel holds it, since adding it below while it
            // still has a parent would throw.
            if (dragHelper.Parent is Panel oldCanvas)
                oldCanvas.Children.Remove(dragHelper);
            // A page's items are loaded only into an empty canvas; once they are there, a later
            // visit finds children and skips reloading.
            if (canvas.Children.Count == 0 && scene.page != null)
            {
                // Windows are added before widgets, and ToList snapshots both collections so
                // adding controls cannot disturb the loops.
                foreach (var container in scene.page.widgetContainers.ToList())
                    AddWidgetContainer(container, canvas);
                foreach (var widget in scene.page.widgets.ToList())
                    AddWidgetControl(widget, canvas);
            }
            // The frame is re-added last and hidden, so it starts with no target on the newly
            // shown page.
            canvas.Children.Add(dragHelper);
            dragHelper.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// A stored widget's control, by its type.
        /// </summary>
        private void AddWidgetControl(WidgetData widget, Canvas canvas)
        {
            MediaTypeEnum type;
            // The stored type text must name a MediaTypeEnum value, matched case-sensitively by
            // this overload; anything else gets no control, as does any parsed type with no case
            // below.
            if (!Enum.TryParse(widget.type, out type))
                return;
            switch (type)
            {
                case MediaTypeEnum.PICTURE:
                    var picture = new Image { Tag = widget };
                    // A missing picture file still leaves an empty Image placed with its stored
                    // layout.
                    if (File.Exists(widget.originalDataSource))
                        picture.Source = FileManager.GetImage(widget.originalDataSource);
                    // isOld true keeps the stored layout and z-order instead of assigning new
                    // ones.
                    AddImage(picture, ref widget, true, canvas);
                    break;
                case MediaTypeEnum.GIF:
                    var gif = new GifImage { Source = widget.originalDataSource, Tag = widget };
                    AddContentControl(gif, widget, canvas);
                    break;
                case MediaTypeEnum.VIDEO:
                case MediaTypeEnum.HTML:
                case MediaTypeEnum.STREAM_MEDIA:
                case MediaTypeEnum.HDMI:
                    // A video shows its stored thumbnail when that file exists, else the
                    // empty-video image; web, stream and HDMI widgets always show their fixed
                    // placeholders.
                    string show = type == MediaTypeEnum.HTML ? ConfigFileManager.PlaceholderHtml
                        : type == MediaTypeEnum.STREAM_MEDIA ? ConfigFileManager.PlaceholderSteamMediaPath
                        : type == MediaTypeEnum.HDMI ? ConfigFileManager.PlaceholderHDMI
                        : File.Exists(widget.ShowPic) ? widget.ShowPic : GetVideoEmptyImage();
                    // RelativeOrAbsolute accepts either form of path for the shown image.
                    var image = new Image { Tag = widget, Source = new BitmapImage(new Uri(show, UriKind.RelativeOrAbsolute)) };
                    AddImageBorder(image, ref widget, true);
                    break;
                case MediaTypeEnum.RICH_TEXT:
                    AddRichText(widget, canvas);
                    break;
                case MediaTypeEnum.ANALOG_CLOCK:
                    AddAnalogClock(widget, canvas);
                    break;
                case MediaTypeEnum.DIGITAL_CLOCK:
                    AddDigitalClock(widget, canvas);
                    break;
                case MediaTypeEnum.SIMPLE_RSS:
                    AddSimpleRSS(widget, canvas);
                    break;
                case MediaTypeEnum.SIMPLE_WEATHER:
                    AddSimpleWeather(widget, canvas);
                    break;
                case MediaTypeEnum.RT_MEDIA:
                    AddRealTimeMedia(widget, canvas);
                    break;
                case MediaTypeEnum.COLORFUL_TEXT:
                    AddColorfulTextMedia(widget, canvas);
                    break;
                case MediaTypeEnum.COUNT_TIMER:
                    AddCountdownMedia(widget, canvas);
                    break;
                case MediaTypeEnum.OfficeControl:
                    AddWidgetPicGroup(widget, canvas);
                    break;
            }
        }
        #endregion

        #region 布局
        /// <summary>
        /// 层级：1 gives the topmost z-order on the page, anything else the lowest (0 on an empty page)
        /// </summary>
        private int GetZorderList(int type)
        {
            // A missing zOrder counts as 0; e.g. widgets at 3 and 7 and a window at 5 give 7 for
            // type 1 and 3 for any other type.
            var page = SelectedSceneListItem?.page;
            var orders = page == null ? new List<int>()
                : page.widgets.Select(x => x.zOrder ?? 0).Concat(page.widgetContainers.Select(x => x.zOrder ?? 0)).ToList();
            if (orders.Count == 0)
                return 0;
            // Callers take the type-1 result plus one to place a new item above everything else.
            return type == 1 ? orders.Max() : orders.Min();
        }

        /// <summary>
        /// 默认布局：the first item of an empty page (isNew) fills the page; later ones take the middle half of the
        /// page (a text strip a fifth high when isMedia is false), stepped from the items already there (isOffset).
        /// </summary>
        private void SetMediaLayout(layout layout, bool isMedia, bool isNew, bool isOffset)
        {
            // E.g. on a 1920x1080 program a new page's first medium gets 0,0,1920,1080, and a text
            // item on such a page gets 1920x216.
            int width = (int)playListModel.width, height = (int)playListModel.height;
            layout.screenWidth = width;
            layout.screenHeight = height;
            if (isNew)
            {
                layout.x = "0";
                layout.y = "0";
                layout.width = width.ToString();
                layout.height = (isMedia ? height : Math.Max(1, height / 5)).ToString();
            }
            else
            {
                // Later items are half the page, e.g. 960x540 for media and 960x216 for text on
                // 1920x1080; Math.Max keeps every size at least 1 on tiny screens.
                layout.width = Math.Max(1, width / 2).ToString();
                layout.height = Math.Max(1, isMedia ? height / 2 : height / 5).ToString();
                if (isOffset)
                {
                    // Offset placement only sets x and y, keeping the size chosen above.
                    InitMediaStartPoint(layout, isMedia, isNew);
                }
                else
                {
                    // Without an offset the item is centred, e.g. a 960x540 item on 1920x1080 gets
                    // x=480, y=(1080-540)/2=270.
                    layout.x = (width / 4).ToString();
                    layout.y = ((height - Convert.ToInt32(layout.height)) / 2).ToString();
                }
            }
            SetLayoutLimits(layout);
        }

        /// <summary>
        /// 初始坐标：each new item steps 20 px right and down from the last, wrapping inside the page
        /// </summary>
        private void InitMediaStartPoint(layout layout, bool isMedia, bool isNew)
        {
            // The step grows with the number of items already on the current page, windows
            // included.
            int count = SelectedSceneListItem == null ? 0 : SelectedSceneListItem.page.widgets.Count + SelectedSceneListItem.page.widgetContainers.Count;
            int step = 20 * count;
            int width = (int)playListModel.width, height = (int)playListModel.height;
            layout.screenWidth = width;
            layout.screenHeight = height;
            // The modulo keeps the start point within the page's first half; e.g. 3 items on
            // 1920x1080 give step 60, so x=60 and y=60, while 30 items give step 600, so x=600 and
            // y=600 mod 540=60.
            layout.x = (isNew ? 0 : step % Math.Max(1, width / 2)).ToString();
            layout.y = (isNew ? 0 : step % Math.Max(1, height / 2)).ToString();
        }

        private static void SetLayoutLimits(layout layout)
        {
            // XMax and YMax are the farthest positions at which the item still fits; e.g. a
            // 960-wide item on a 1920 screen gets XMax 960.
            layout.XMax = Convert.ToInt32(layout.screenWidth - Convert.ToInt32(layout.width));
            layout.YMax = Convert.ToInt32(layout.screenHeight - Convert.ToInt32(layout.height));
            // Width and height may grow up to the whole screen.
            layout.WMax = Convert.ToInt32(layout.screenWidth);
            layout.HMax = Convert.ToInt32(layout.screenHeight);
        }

        /// <summary>
        /// 适配画布（超出截取）：a picture larger than the room right and below its position is cut to that room
        /// </summary>
        private void AdjaustPictureToCavas(ref Image img, Canvas canvas, double sourceWidth = 0, double sourceHeight = 0)
        {
            // Only an Image tagged with WidgetData is adjusted; any other tag leaves it as it is.
            var widget = img.Tag as WidgetData;
            if (widget == null)
                return;
            double x = CustomConvert.ToDouble(widget.layout.x), y = CustomConvert.ToDouble(widget.layout.y);
            // A positive source size replaces the stored size before cutting.
            double width = sourceWidth > 0 ? sourceWidth : CustomConvert.ToDouble(widget.layout.width);
            double height = sourceHeight > 0 ? sourceHeight : CustomConvert.ToDouble(widget.layout.height);
            // E.g. x=1500 with an 800-wide picture on a 1920 page becomes 420 wide; the int cast
            // drops any fraction.
            widget.layout.width = ((int)Math.Min(width, playListModel.width - x)).ToString();
            widget.layout.height = ((int)Math.Min(height, playListModel.height - y)).ToString();
            // The limits are recomputed from the cut size, so dragging respects the new bounds.
            SetLayoutLimits(widget.layout);
        }

        /// <summary>
        /// A window's size changed: its shown widget takes the new inner size.
        /// </summary>
        private void FlushWidgetByWH()
        {
            var container = SelectedFrameworkElement?.Tag as WidgetContainerData;
            var shown = container?.SelectWidget as FrameworkElement;
            if (shown == null)
                return;
            // The border width is subtracted from the window size, e.g. a new width of 400 with a
            // border of 2 gives 398 for the shown widget.
            int border = container.border?.Width ?? 0;
            if (newWidth > 0)
                shown.Width = Math.Max(1, newWidth - border);
            if (newHeight > 0)
                shown.Height = Math.Max(1, newHeight - border);
        }

        /// <summary>
        /// After a window's height changed, the stored sizes of its widgets follow its inner height.
        /// </summary>
        private void TimeCount()
        {
            var container = SelectedFrameworkElement?.Tag as WidgetContainerData;
            if (container == null || newHeight <= 0)
                return;
            // Every widget in the window gets the same inner height, stored as text in its layout.
            foreach (var widget in container.contents.Widgets)
                widget.layout.height = Math.Max(1, newHeight - (container.border?.Width ?? 0)).ToString();
        }

        /// <summary>
        /// After a window's size changed, the stored widths of its widgets follow its inner width.
        /// </summary>
        private void TimeCountBorder()
        {
            var container = SelectedFrameworkElement?.Tag as WidgetContainerData;
            if (container == null || newWidth <= 0)
                return;
            foreach (var widget in container.contents.Widgets)
                widget.layout.width = Math.Max(1, newWidth - (container.border?.Width ?? 0)).ToString();
        }

        /// <summary>
        /// A real-time (sensor) widget in the window takes the window's new height.
        /// </summary>
        private void ChangeRealTimeHeight(int height)
        {
            var container = SelectedFrameworkElement?.Tag as WidgetContainerData;
            // Only a real-time control shown in the selected window is resized; any other shown
            // widget is left as it is.
            if (container?.SelectWidget is RealTimeMediaControl control)
                control.Height = height;
        }

        /// <summary>
        /// A layout value changed (x, y, w or h): the selection frame stays on top of the moved item.
        /// </summary>
        private void RaiseDragHelperAndSelectImage(string name, int value)
        {
            // The frame is kept one z-level above the highest item, so it stays clickable over
            // whatever was just moved.
            dragHelper.SetValue(Panel.ZIndexProperty, GetZorderList(1) + 1);
        }
        #endregion

        #region 选中与图层
        /// <summary>
        /// 选中画布上的控件：the selection frame follows it and its layer is selected in the list
        /// </summary>
        private void ClickSomeWidget(object obj)
        {
            var element = obj as FrameworkElement;
            if (element == null)
                return;
            // The element becomes the selection and the frame's target before its layout binding
            // is made.
            SelectedFrameworkElement = element;
            dragHelper.TargetElement = element;
            dragHelper.Visibility = Visibility.Visible;
            Guid uuid = Guid.Empty;
            if (element.Tag is WidgetData widget)
            {
                // The frame's position and size are bound to the item's layout, so dragging the
                // frame edits the stored x, y, w and h.
                WidgetDataOperationBLL.GetInstance().SetBindingToxywh(dragHelper, widget.layout, RaiseDragHelperAndSelectImage);
                uuid = widget.uuid;
            }
            else if (element.Tag is WidgetContainerData container)
            {
                WidgetDataOperationBLL.GetInstance().SetBindingToxywh(dragHelper, container.layout, RaiseDragHelperAndSelectImage);
                uuid = container.uuid;
            }
            // One above the top z-order, so the frame is drawn over every item on the page.
            dragHelper.SetValue(Panel.ZIndexProperty, GetZorderList(1) + 1);
            dragHelper.Focus();
            // Writing the field rather than the property skips the SelectedPageMedia setter, which
            // would call this method again; an element whose tag is neither widget nor window
            // keeps Guid.Empty and clears the list selection.
            selectedPageMedia = MediaNameList.FirstOrDefault(x => x.UUID == uuid);
            RaisePropertyChanged(nameof(SelectedPageMedia));
        }

        /// <summary>
        /// 刷新图层列表：the page's windows (each followed by its widgets) and widgets, topmost first; the item
        /// with the given uuid is selected
        /// </summary>
        private void FlushMediaNameList(string uuid = null)
        {
            var list = new ObservableCollection<PageMediaItem>();
            var page = SelectedSceneListItem?.page;
            if (page != null)
            {
                // Windows and page widgets are merged and sorted by z-order, highest first; e.g. a
                // window at 5 holding widgets a and b plus a widget at 7 lists the widget, then
                // the window, then a and b.
                var top = page.widgetContainers.Select(x => new { z = x.zOrder ?? 0, item = new PageMediaItem { UUID = x.uuid, Name = x.name, Zorder = x.zOrder, Type = x.WCtype }, children = x.contents.Widgets.ToList() })
                    .Concat(page.widgets.Select(x => new { z = x.zOrder ?? 0, item = new PageMediaItem { UUID = x.uuid, Name = x.name, Zorder = x.zOrder, Type = x.type }, children = new List<WidgetData>() }))
                    .OrderByDescending(x => x.z);
                foreach (var entry in top)
                {
                    list.Add(entry.item);
                    foreach (var child in entry.children)
                        list.Add(new PageMediaItem { UUID = child.uuid, Name = child.name, Zorder = child.zOrder, Type = child.type, ParentUUID = entry.item.UUID.ToString() });
                }
            }
            // A new collection replaces the old one rather than being edited, so the bound list
            // receives fresh items each time.
            MediaNameList = list;
            if (uuid != null)
            {
                // The match is made on the Guid's text form, which is how callers pass the uuid
                // through widget.uuid.ToString().
                selectedPageMedia = list.FirstOrDefault(x => x.UUID.ToString() == uuid);
                RaisePropertyChanged(nameof(SelectedPageMedia));
            }
        }
        #endregion

        #region 画布控件
        /// <summary>
        /// Puts a control on the canvas inside a border that carries the widget, bound to the widget's layout.
        /// </summary>
        private Border AddInBorder(FrameworkElement child, WidgetData widget, Canvas canvas)
        {
            child.Tag = widget;
            var box = new Border { Child = child, Tag = widget };
            box.SetValue(DragControlHelper.IsSelectableProperty, true);
            // A widget with a Fold value is selectable but not editable on the canvas.
            box.SetValue(DragControlHelper.IsEditableProperty, widget.Fold == null);
            // The screen size is set before the limits, since SetLayoutLimits computes them from
            // it.
            widget.layout.screenWidth = playListModel.width;
            widget.layout.screenHeight = playListModel.height;
            SetLayoutLimits(widget.layout);
            // The border is added to the canvas before its bindings to the widget's layout and own
            // values are made.
            canvas.Children.Add(box);
            WidgetDataOperationBLL.GetInstance().SetBindingToxywh(box, widget);
            WidgetDataOperationBLL.GetInstance().SetBindingToOwn(box, widget);
            // Each added widget refreshes the layer list with itself selected.
            FlushMediaNameList(widget.uuid.ToString());
            return box;
        }

        /// <summary>
        /// 添加图片：isOld for a widget that already has its place (from the store), else it gets a default one, the top
        /// z-order and its thumbnail
        /// </summary>
        private void AddImage(Image img, ref WidgetData widget, bool isOld = false, Canvas canvas = null)
        {
            // A new widget without a width gets the half-page size and the stepped start point.
            if (!isOld && widget.layout.width == null)
                SetMediaLayout(widget.layout, true, false, true);
            if (!isOld)
            {
                // An existing zOrder is kept; otherwise the widget goes one above the current top.
                widget.zOrder = widget.zOrder ?? GetZorderList(1) + 1;
                widget.ShowPic = widget.ShowPic ?? WidgetDataOperationBLL.GetInstance().GetShowPic(widget);
            }
            img.Tag = widget;
            // With no canvas given, the current page's canvas is used.
            WidgetDataOperationBLL.GetInstance().AddImage(img, widget, canvas ?? iCanvas, playListModel);
            FlushMediaNameList(widget.uuid.ToString());
        }

        /// <summary>
        /// 添加带边框的图片（网页、流媒体、HDMI、视频封面）
        /// </summary>
        private Border AddImageBorder(Image img, ref WidgetData widget, bool isOld = false)
        {
            // Fill stretches the picture to the border's size whatever its aspect ratio.
            img.Stretch = Stretch.Fill;
            return AddInBorder(img, widget, iCanvas);
        }

        private void AddContentControl(GifImage gif, WidgetData widget, Canvas canvas)
        {
            AddInBorder(gif, widget, canvas);
        }

        private WidgetPictrueGroup AddWidgetPicGroup(WidgetData widget, Canvas canvas)
        {
            // The group control reads the widget through its DataContext.
            var group = new WidgetPictrueGroup { DataContext = widget };
            AddInBorder(group, widget, canvas);
            return group;
        }

        private Border AddRichText(WidgetData widget, Canvas canvas)
        {
            var text = new FormatedText();
            var box = AddInBorder(text, widget, canvas);
            WidgetDataOperationBLL.GetInstance().BindingTextProperty(widget, text);
            return box;
        }

        private Border AddAnalogClock(WidgetData widget, Canvas canvas)
        {
            var clock = new WidgetAnalogClock();
            // For each widget kind below, the widget's values are prepared and the control bound
            // to them before the control is wrapped and placed.
            WidgetDataOperationBLL.GetInstance().SetAnalogClockBingValue(widget);
            WidgetDataOperationBLL.GetInstance().BindingAnalogClockProperty(widget, clock);
            return AddInBorder(clock, widget, canvas);
        }

        private Border AddDigitalClock(WidgetData widget, Canvas canvas)
        {
            var clock = new ClockWidgetControl();
            WidgetDataOperationBLL.GetInstance().SetClockBingValue(widget);
            WidgetDataOperationBLL.GetInstance().BindingClockProperty(widget, clock);
            return AddInBorder(clock, widget, canvas);
        }

        private Border AddSimpleRSS(WidgetData widget, Canvas canvas)
        {
            var rss = new RSSWidgetControl();
            WidgetDataOperationBLL.GetInstance().SetRSSBindingValue(widget);
            WidgetDataOperationBLL.GetInstance().BindingRSSProperty(widget, rss);
            return AddInBorder(rss, widget, canvas);
        }

        private Border AddSimpleWeather(WidgetData widget, Canvas canvas)
        {
            var weather = new WeatherWidgetControl();
            WidgetDataOperationBLL.GetInstance().SetWeatherBingingValue(widget);
            WidgetDataOperationBLL.GetInstance().BindingWeatherProperty(widget, weather);
            return AddInBorder(weather, widget, canvas);
        }

        private Border AddRealTimeMedia(WidgetData widget, Canvas canvas)
        {
            var realTime = new RealTimeMediaControl();
            WidgetDataOperationBLL.GetInstance().SetRTMediaBindingValue(widget);
            WidgetDataOperationBLL.GetInstance().BindingRTMediaProperty(widget, realTime);
            return AddInBorder(realTime, widget, canvas);
        }

        private Border AddColorfulTextMedia(WidgetData widget, Canvas canvas)
        {
            var colorful = new ColorfulTextMediaControl();
            WidgetDataOperationBLL.GetInstance().BindingCTextMediaProperty(widget, colorful);
            return AddInBorder(colorful, widget, canvas);
        }

        private Border AddCountdownMedia(WidgetData widget, Canvas canvas)
        {
            var countdown = new CountdownMediaControl();
            WidgetDataOperationBLL.GetInstance().SetCountdownPropertyValue(widget);
            return AddInBorder(countdown, widget, canvas);
        }

        /// <summary>
        /// 表格：the table widget with its default content, placed like the other widgets
        /// </summary>
        private void InitWidgetData(MediaTypeEnum type)
        {
            // A null result means this type has no default widget, so nothing is added.
            WidgetData widget = WidgetDataOperationBLL.GetInstance().InitWidgetData(type, (int)playListModel.width, (int)playListModel.height);
            if (widget == null)
                return;
            // The table goes above every item already on the page.
            widget.zOrder = GetZorderList(1) + 1;
            MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widget);
            widget.IsLoadingInfo = false;
            // A true result from AddWidgetData stops here with a message, and no control is put on
            // the canvas.
            if (AddWidgetData(widget))
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                return;
            }
            // The table is shown as the placeholder picture in a border, then selected so the
            // frame surrounds it.
            var image = new Image { Source = new BitmapImage(new Uri(ConfigFileManager.PlaceholderPicturePath, UriKind.RelativeOrAbsolute)) };
            ClickSomeWidget(AddImageBorder(image, ref widget));
        }

        /// <summary>
        /// 视频无封面时显示的图片
        /// </summary>
        private string GetVideoEmptyImage()
        {
            return ConfigFileManager.VideoEmptyPath;
        }

        /// <summary>
        /// A new text widget opens ready for typing.
        /// </summary>
        private void CheckRichTextInputStatus(FormatedText text)
        {
            text?.Focus();
        }

        /// <summary>
        /// Ends any text input before another item is added, so the typed text is kept.
        /// </summary>
        private void ClearInputText()
        {
            // Keyboard.ClearFocus takes keyboard focus away from whichever control holds it, so a
            // text box in edit loses focus.
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// 长屏的视频提示：a long screen plays a single video window only
        /// </summary>
        private void LongScreenTip(MediaTypeEnum type)
        {
            // On a long screen the tip is shown for any type except the cross-line window.
            if (IsLongScreen && type != MediaTypeEnum.CrossLineWidgetContainer)
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("LongScreenTip").ToString(), 5, 5);
        }

        private void UpdateLSVideoTipVis()
        {
            if (IsLongScreen)
                LongScreenTip(MediaTypeEnum.VIDEO);
        }

        /// <summary>
        /// The window flashes when a click lands on it while a dialog of its own is open.
        /// </summary>
        public void Shake()
        {
            // Activate brings the owner window to the foreground when one is set.
            OwnerWindow?.Activate();
        }
        #endregion

        #region 保存与预览
        /// <summary>
        /// 保存节目：the saved JSON becomes the new "unchanged" state
        /// </summary>
        public bool SavePlaylist()
        {
            // The model is passed by ref, so the save call may replace the instance held here; a
            // result of zero or less counts as failure.
            int result = PlayListModelBLL.GetInstance().AddOrUpdate(ref playListModel, IsLongScreen);
            if (result <= 0)
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("SaveFail").ToString(), 5, 5);
                return false;
            }
            // The serialized form after saving becomes the baseline that TempPlayListModel holds
            // for this program.
            TempPlayListModel = Platform.JsonConvert.iJsonConvert.SerializeObject(playListModel, 1);
            // The flag is raised only after a successful save.
            IsChangedPlaylistItem = true;
            return true;
        }

        private void savePlaylistData()
        {
            // Dispatcher.Invoke runs the save on the UI thread and waits for it, so this can be
            // called from a background thread.
            Application.Current.Dispatcher.Invoke(() => SavePlaylist());
        }

        /// <summary>
        /// 本地预览：the program's play files, built as for publishing, played by the local player
        /// </summary>
        public void StartPlay()
        {
            string path = PublishBLL.GetInstance().PublishPlaylist(playListModel, true, ViewType);
            // An empty publish path means nothing plays; the callback clears IsOnPlaying when
            // playback ends, and the && skips StartPlay when there is no path.
            IsOnPlaying = !string.IsNullOrEmpty(path) && PreviewBLL.GetInstance().StartPlay(path, () => IsOnPlaying = false);
        }

        public void ClosePlay()
        {
            // The flag is cleared here as well, whether or not the player's end callback runs.
            PreviewBLL.GetInstance().StopPlay();
            IsOnPlaying = false;
        }

        public void ClosePreview()
        {
            PreviewBLL.GetInstance().ClosePreView();
            IsPreviewing = false;
        }
        #endregion
    }
}
