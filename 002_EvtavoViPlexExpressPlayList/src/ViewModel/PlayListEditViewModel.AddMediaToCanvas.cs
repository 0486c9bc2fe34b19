/*
 * Turns media files and template choices into widgets on the playlist editing canvas.
 * AddMediaToCanvas asks WidgetDataOperationBLL for a WidgetData and sets its initial values. It
 * registers the data with AddWidgetData, builds the matching WPF element, stores the data in the
 * element's Tag and selects the element. Video and Office files do their slow preparation inside a
 * WaitingBox work delegate and finish placement in its result callback; both share the captured
 * widgetData local. InitWidgetContainer registers a text container and derives its drag and resize
 * limits from the playlist size. OnBtn_AddPlaylistLoaded hooks a template view model so that a
 * chosen template key creates a new playlist, after which AddSomeToArea splits the screen into
 * regions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Enums;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.View;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 节目单编辑ViewModel
    /// </summary>
    public partial class PlayListEditViewModel : ViewModelBase
    {
        /// <summary>添加媒体</summary>
        private Platform.Source.Data.WidgetData AddMediaToCanvas(MediaTypeEnum mediaTypeEnum, Canvas canvas,string filePath=null)
        {
            // 节点初始化
            var widgetData = new Platform.Source.Data.WidgetData();
            // Only PICTURE, VIDEO, GIF and OfficeControl are handled. Any other type falls through
            // and returns the empty WidgetData created above. filePath is dereferenced in every
            // handled case, so it must not be null for them.
            switch (mediaTypeEnum)
            {
                // Both the data initialisation and the image load sit inside the try, so a failure
                // in either one shows the unsupported-format message and returns null before
                // anything is registered.
                case MediaTypeEnum.PICTURE:
                    Image img = new Image();
                    try
                    {
                        widgetData= Evtavo.Platform.Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(filePath, mediaTypeEnum);
                        img.Source = FileManager.GetImage(filePath);
                    }
                    catch (Exception e)
                    {
                        WaitingBox.ShowResource("UnsupportedFormat", 5, 5);
                        return null;
                    }
                    img.Tag = widgetData;                    //对媒体对象赋值
                    // The initial values are applied only after the data object is stored in the
                    // image's Tag. Because the call takes widgetData by ref, it may replace the
                    // reference, in which case Tag would still hold the earlier object.
                    MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);

                    widgetData.IsLoadingInfo = false;
                    // A true result from AddWidgetData is handled as a failure. The error text is
                    // shown and the switch is left without putting the image on the canvas, but
                    // the method still returns widgetData, not null.
                    if (AddWidgetData(widgetData))//添加节点
                    {
                        WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                        break;
                    }
                    // The source's own width and height are read before AddImage runs and are
                    // passed to AdjaustPictureToCavas, which clips the picture to the canvas. The
                    // picture is then selected.
                    double sourceWidth = img.Source.Width;
                    double sourceHeight = img.Source.Height;      
                    AddImage(img, ref widgetData, false,canvas);
                    AdjaustPictureToCavas(ref img, canvas, sourceWidth, sourceHeight);//适配画布（超出截取）     
                    ClickSomeWidget(img);
                    break;
                case MediaTypeEnum.VIDEO:

                    // The preview image is created before the wait box so that the result callback
                    // below can fill and place it.
                    Image VIDEOimg = new Image();

                    //此方法链接API生成视频预览的媒体信息
                    WaitingBox.ShowCallBackResult(() =>
                    {
                        // This runs in the work delegate. Reassigning the captured widgetData
                        // makes the new object visible to the result callback and to the method's
                        // final return. A null result makes the delegate stop early, and the
                        // callback then reports a parsing failure.
                        widgetData = Evtavo.Platform.Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(filePath, mediaTypeEnum);

                        if (widgetData == null) return;
                        // The decode-type check is given the widgets and containers of the
                        // currently selected scene, so SelectedSceneListItem and its page must be
                        // set before a video is added.
                        CheckVedioDecodeType(SelectedSceneListItem.page.widgets, SelectedSceneListItem.page.widgetContainers, widgetData);
                        // Any metadata produced by initialisation is replaced with fresh video
                        // metadata whose volume starts at 100.
                        widgetData.metadata = new VideoMediaData() { Volume = 100};
                        MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
                        widgetData.IsLoadingInfo = false;
                    },
                    ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideo").ToString(),
                    ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideoSuccess").ToString(),
                    ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideoError").ToString(),
                    res =>
                    {
                        //关闭窗口，告诉底层brother不再制作视频预览
                        if (res == "close")
                        {
                            // A "close" result tells the BLL to stop its video work, and nothing
                            // is added to the canvas.
                            WidgetDataOperationBLL.GetInstance().StopVideoWork();
                        }
                        //视频解析失败    
                        else if (widgetData == null)
                        {
                            WaitingBox.ShowResource("Video_Parsing_Failed", 5, 5);
                        }
                        else
                        {
                            // ShowPic is treated as a relative or absolute URI for the preview
                            // frame. Its pixel size later becomes the default widget size.
                            VIDEOimg.Source = new BitmapImage(new Uri(widgetData.ShowPic, System.UriKind.RelativeOrAbsolute));
                            // The same convention as the picture case applies: only a false result
                            // from AddWidgetData goes on to build the border, size the layout and
                            // select the element. A true result adds nothing and shows no message
                            // here.
                            if (!AddWidgetData(widgetData))//添加节点
                            {
                                AddImageBorder(VIDEOimg, ref widgetData, false);
                                int width = (int)VIDEOimg.Source.Width;
                                int height = (int)VIDEOimg.Source.Height;
                                //如果是新打开的节目单，采用默认尺寸
                                if (ViewType == PlaylistEditViewType.NewOpen||ViewType==PlaylistEditViewType.Normal||ViewType==PlaylistEditViewType.OpenTemplate)
                                {
                                    // Once InitMediaStartPoint has chosen x and y, each dimension
                                    // is clamped so the widget ends at the playlist's edge. For
                                    // example, with a playlist width of 1920, x = 200 and a
                                    // preview 1800 wide, 1920 − 200 = 1720 is smaller than 1800,
                                    // so layout.width becomes "1720". Convert.ToInt32 throws if x
                                    // or y is not a numeric string.
                                    InitMediaStartPoint(widgetData.layout, false, false);//初始化坐标
                                    if (width > PlayListModel.width - Convert.ToInt32(widgetData.layout.x))
                                        widgetData.layout.width = (PlayListModel.width - Convert.ToInt32(widgetData.layout.x)).ToString();
                                    else
                                        widgetData.layout.width = width.ToString();
                                    if (height > PlayListModel.height - Convert.ToInt32(widgetData.layout.y))
                                        widgetData.layout.height = (PlayListModel.height - Convert.ToInt32(widgetData.layout.y)).ToString();
                                    else
                                        widgetData.layout.height = height.ToString();
                                }
                                //否则，采用当前编辑区尺寸
                                else
                                {
                                    // For the other view types, the layout comes from
                                    // SetMediaLayout instead of the preview's size.
                                    SetMediaLayout(widgetData.layout, true, false, false);
                                }
                                VIDEOimg.Tag = widgetData;                    //对媒体对象赋值
                                
                                // The element's Tag is set just before fitting and selecting it,
                                // so these two calls can read the widget data from the element.
                                AdjaustPictureToCavas(ref VIDEOimg, canvas);//适配画布（超出截取）
                                ClickSomeWidget(VIDEOimg);
                            }
                        }
                    });
                    //视频预览，强制拿取焦点
                    this.dragHelper.Focus();
                    // These two calls run right after ShowCallBackResult returns, regardless of
                    // the result the callback later receives.
                    UpdateLSVideoTipVis();
                    break;
                case MediaTypeEnum.GIF:
                    // Only the file name parts are split out here. The size check below is what
                    // decides whether the file is accepted.
                    string[] splitT = filePath.Split('.');
                    string type = splitT[splitT.Count() - 1];
                    string[] splitStr = filePath.Split('\\');
                    string mediaName = splitStr[splitStr.Count() - 1];

                    int gifWidth = 0;
                    int gifHeight = 0;

                    // GetGif reports the frame size through the two ref ints. A false result
                    // rejects the file with the not-a-GIF tip and returns null before any widget
                    // data exists.
                    if (WidgetDataOperationBLL.GetInstance().GetGif(filePath, ref gifWidth, ref gifHeight) == false)
                    {
                        WaitingBox.ShowResource("NotGifTip", 5, 5);
                        return null;
                    }
                    widgetData = Evtavo.Platform.Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(filePath, mediaTypeEnum);
                    // GifImage is given the file path, not a decoded image, as its Source.
                    Evtavo.ViPlex.Express.Views.Controls.GifImage img2 = new Evtavo.ViPlex.Express.Views.Controls.GifImage();
                    img2.Source = filePath;
                    //如果是新打开的节目单，采用默认尺寸
                    if (ViewType == PlaylistEditViewType.NewOpen||ViewType == PlaylistEditViewType.Normal || ViewType == PlaylistEditViewType.OpenTemplate)
                    {
                        InitMediaStartPoint(widgetData.layout, false, false);//初始化坐标

                        // The clamping works as in the video case, but it uses the size reported
                        // by GetGif. For example, with a playlist height of 1080, y = 900 and a
                        // GIF 300 high, 1080 − 900 = 180, so layout.height becomes "180".
                        if (gifWidth > PlayListModel.width - Convert.ToInt32(widgetData.layout.x))
                            widgetData.layout.width = (PlayListModel.width - Convert.ToInt32(widgetData.layout.x)).ToString();
                        else
                            widgetData.layout.width = gifWidth.ToString();
                        if (gifHeight > PlayListModel.height - Convert.ToInt32(widgetData.layout.y))
                            widgetData.layout.height = (PlayListModel.height - Convert.ToInt32(widgetData.layout.y)).ToString();
                        else
                            widgetData.layout.height = gifHeight.ToString();
                    }
                    //否则，采用当前编辑区尺寸
                    else
                    {
                        SetMediaLayout(widgetData.layout, true, false, false);
                    }
                    MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
                    widgetData.IsLoadingInfo = false;
                    // A true result shows the error and leaves the GIF off the canvas, while
                    // widgetData is still returned. Otherwise the control is added, tagged and
                    // selected.
                    if (AddWidgetData(widgetData))//添加节点
                    {
                        WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                        break;
                    }
                    AddContentControl(img2, widgetData,canvas);
                    //对媒体对象赋值
                    img2.Tag = widgetData;
                    ClickSomeWidget(img2);

                    break;

                //office格式处理，PPT PPTX DOCX DOC
                case MediaTypeEnum.OfficeControl:
                    try
                    {
                        // The layout is set before conversion because the converter receives the
                        // layout's height and width as the target size.
                        widgetData = Evtavo.Platform.Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(filePath, mediaTypeEnum);

                        SetMediaLayout(widgetData.layout, true, false, false);

                        //Office节目单里新增转换后需要的参数
                        OfficeData OfficeDataModel = widgetData.metadata as OfficeData;
                        OfficeDataModel.WidgetLayout = widgetData.layout;
                        OfficeDataModel.OfficeOrgPath = filePath; // 将弹出窗口传进来单文件的路径提前存储

                        // flag and errorCode are captured by the work delegate. flag tells the
                        // result callback whether the image list was stored. errorCode carries the
                        // converter's code back to the dialog after the wait box.
                        MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
                        bool flag = false;
                        //添加office生成最后的返回值
                        int errorCode = 0;
                        WaitingBox.ShowCallBackResultNoFlag(() =>
                        {
                            //内层新建集合代表缓存，不能直接在外层新建集合,防止外层集合数据丢失
                            var TempList = new List<string>();
                            //接口解析----
                            try
                            {
                                // The converter receives the widget's Guid as a string and sets
                                // errorCode through ref. An exception here makes the delegate
                                // return -1. IsFristLoad is cleared only when the conversion
                                // returns without throwing.
                                TempList = OfficeDataModel
                                                .OfficeCoverter(filePath,
                                                                OfficeDataModel.Guid.ToString(),
                                                                ref errorCode,
                                                                Convert.ToInt32(widgetData.layout.height),
                                                                Convert.ToInt32(widgetData.layout.width));
                                //将配置文件读取标志修改为false
                                OfficeDataModel.IsFristLoad = false;
                            }
                            catch (Exception e)
                            {
                                return -1;
                            }
                            //缓存如果不等于0（处理异常）
                            if (errorCode != 0)
                            {
                                //缓存异常返回一个1000
                                return 1000;
                            }
                            else
                            {
                                // A null or empty list returns -2, which the result callback
                                // checks for as the string "-2" to show a failure message.
                                if (TempList == null || TempList.Count == 0)
                                {
                                    return -2;
                                }
                                else
                                {
                                    //外层集合赋值
                                    Application.Current.Dispatcher.Invoke(new System.Action(() =>
                                    {
                                        // The assignment is marshalled through the WPF dispatcher,
                                        // so ImagePaths is changed on the UI thread even when the
                                        // delegate runs elsewhere. flag is set only after that
                                        // Invoke returns.
                                        OfficeDataModel.ImagePaths = TempList;
                                    }));
                                    flag = true;
                                    return 1;
                                }
                            }
                        },
                       ResourceDictionaryManager.GetResource("MediaOffice_DoSomeFile").ToString(),
                       ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideoSuccess").ToString(),
                       ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideoError").ToString(),
                       res =>
                       {
                           //Office解析失败，弹出提示框
                           if (res == "-2")
                           {
                               // FailMsg is shown once and then cleared, so a later failure
                               // without its own message falls back to the generic parsing-failure
                               // text.
                               Application.Current.Dispatcher.Invoke(new System.Action(() =>
                               {
                                   //解析滥用后返回消息提示---------------//
                                   var num = OfficeDataModel.FailMsg;
                                   if (!string.IsNullOrEmpty(num))
                                   {
                                       WaitingBox.ShowResult(num, 5, 5);
                                       OfficeDataModel.FailMsg = null;
                                   }
                                   else
                                   {
                                       WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("Excel_ParsingFailure").ToString(), 5, 5);
                                   }
                               }));
                           }
                           //缓存解析成功
                           else
                           {
                               // Results other than "-2" reach this branch, including the -1 and
                               // 1000 codes. Those codes leave flag false, so they return here
                               // without adding anything.
                               if (!flag) return;
                               // The new widget's zOrder is one more than the value
                               // GetZorderList(1) returns. The loading flag is cleared on both the
                               // widget and its Office metadata before registration.
                               widgetData.zOrder = GetZorderList(1) + 1;
                               widgetData.IsLoadingInfo = false;
                               OfficeDataModel.IsLoadingInfo = false;
                               if (AddWidgetData(widgetData))//添加节点
                               {
                                   WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                               }
                               else
                               {
                                   // The converted pages are shown as a picture group. The group
                                   // is tagged with the widget data and selected.
                                   var wgc = AddWidgetPicGroup(widgetData, canvas);
                                   //对媒体对象赋值
                                   wgc.Tag = widgetData;
                                   ClickSomeWidget(wgc);
                               }
                           }
                       });
                        //安装office(有对应高版本的插件php就能解析成功)
                        if (errorCode != 0)
                        {
                            // The tip window is owned by the global control window. Its view model
                            // is configured with the not-tip part collapsed, the second content
                            // style and a warning image before ShowDialog.
                            var dia = new DialogTipWindow();
                            dia.Owner = GlobalVariable.ctrlWindow;
                            var vmDia = dia.DataContext as Evtavo.ViPlex.Express.Views.ViewModel.DialogTipWindowViewModel;
                            vmDia.NotTipVisibility = System.Windows.Visibility.Collapsed;
                            vmDia.IsContentV2 = true;
                            vmDia.Img = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/waring.png";
                            //文件正在被占用
                            if (errorCode == 1)
                            {
                                dia.TipText = ResourceDictionaryManager.GetResource("FileIsOther");
                            }
                            //安装插件
                            else
                            {
                                dia.TipText = ResourceDictionaryManager.GetResource("Text_PPT_Tip");
                            }
                            dia.ShowDialog();
                        }
                    }
                    //office文件占用
                    catch (IOException ioException)
                    {
                        // This catch must stay ahead of the general Exception catch. A file in use
                        // shows its own message and returns null.
                        WaitingBox.ShowResource("FileIsOther", 5, 5);
                        return null;
                    }
                   
                    catch (Exception e)
                    {
                        WaitingBox.ShowResource("UnsupportedFormat", 5, 5);
                        return null;
                    }
                    // Focus goes back to the drag helper after the Office flow, as in the video
                    // case.
                    this.dragHelper.Focus();
                    break;
            }
            // For the picture and GIF cases, widgetData is returned even when registration failed.
            // For video and Office, it holds whatever the shared local contains at this point.
            return widgetData;
        }
        #region 初始化带框文字集合对象
        /// <summary>
        /// 初始化带框文字集合对象
        /// </summary>
        /// <param name="WcData">媒体对象</param>
        /// <param name="iCanvas">编辑区</param>
        /// <returns>带框文字集合</returns>
        public WidgetContainerControl InitWidgetContainer(WidgetContainerData WcData, Canvas iCanvas,Evtavo.Platform.Source.JsonModel.layout layout=null,FoldModel foldModel=null)
        {
            // A true result from AddWidgetContanerData is treated as failure: the error is shown
            // and null is returned, so nothing is laid out or drawn.
            if (AddWidgetContanerData(WcData))
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                return null;
            }
            else
            {
                if (layout == null)
                {
                    // Without a caller-supplied layout, TextLayout builds one from the playlist's
                    // integer width and height.
                    var layoutModel = PlaylistTmpBLL.GetInstance().TextLayout((int)playListModel.width, (int)playListModel.height);
                    WcData.layout = layoutModel;
                }
                else
                {
                    WcData.layout = layout;
                }

                // The fold model, which may be null, is set on both the container and its border.
                WcData.Fold = foldModel;
                WcData.border.Fold = foldModel;

                #region 触发拖动、缩放初始化参数
                // The limits are derived from the screen size. For example, on a 1920 × 1080
                // playlist with a container 640 wide and 360 high, XMax = 1280, YMax = 720, WMax =
                // 1920 and HMax = 1080. Convert.ToInt32 throws if the layout's width or height is
                // not numeric.
                WcData.layout.screenHeight = playListModel.height;
                WcData.layout.screenWidth = playListModel.width;
                WcData.layout.XMax = Convert.ToInt32(WcData.layout.screenWidth - Convert.ToInt32(WcData.layout.width));//定义组件左上角X轴在画板中的坐标最大值
                WcData.layout.YMax = Convert.ToInt32(WcData.layout.screenHeight - Convert.ToInt32(WcData.layout.height));//定义组件左上角Y轴在画板中的坐标最大值
                WcData.layout.WMax = Convert.ToInt32(WcData.layout.screenWidth - 0);//定义组件宽度或高度最大值 
                WcData.layout.HMax = Convert.ToInt32(WcData.layout.screenHeight - 0);//定义组件宽度或高度最大值 
                #endregion

                // The new container's zOrder is one more than GetZorderList(1) returns. The final
                // argument false is passed through to AddWidgetContainer.
                WcData.zOrder = GetZorderList(1) + 1;
                return AddWidgetContainer(WcData, iCanvas,false);
            }
        } 
        #endregion

        /// <summary>
        /// Backed by _isMoreChecked. SetProperty raises the change notification under the name
        /// "IsMoreChecked".
        /// </summary>
        public bool IsMoreChecked
        {
            get { return this._isMoreChecked; }
            set { base.SetProperty(ref this._isMoreChecked, value, "IsMoreChecked"); }
        }
        /// <summary>
        ///首页右侧打开模版（添加节目单）窗口触发事件，将右侧菜单栏条高隐藏
        /// </summary>
        public ICommand Btn_AddPlaylistLoaded
        {
            // A new DelegateCommand is created on each read. Its CanExecute always returns true,
            // and Execute forwards the argument to OnBtn_AddPlaylistLoaded.
            get
            {
                return new DelegateCommand<object>(this.OnBtn_AddPlaylistLoaded, (arg) => { return true; });
            }
        }
        /// <summary>首页右侧“添加节目单”窗口初始加载后响应事件</summary>
        public void OnBtn_AddPlaylistLoaded(object obj)
        {
            // The handler ignores anything that is not the template editing control, and only that
            // control's view model is wired.
            if (obj == null) return;
            if (!(obj is Evtavo.ViPlex.Express.PlayList.Control.UC_Playlist_Edit_Tmp)) return;

            Evtavo.ViPlex.Express.PlayList.Control.UC_Playlist_Edit_Tmp tmp = (Evtavo.ViPlex.Express.PlayList.Control.UC_Playlist_Edit_Tmp)obj;

            // The DataContext is cast directly, so the control's DataContext must be a
            // UC_Playlist_Edit_TmpViewModel or this line throws.
            var vm = (UC_Playlist_Edit_TmpViewModel)tmp.DataContext;
            //设置模版布局
            vm.AddTmpNo = new Action<string>((r) =>
                //接口访问次数限制
                {
                    // When GetPageResidues() is zero or negative, the limit message is shown and
                    // no playlist is created.
                    if (GetPageResidues() <= 0)
                    {
                        WaitingBox.ShowResult(Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error2").ToString(), 5, 5);
                        return;
                    }
                    IsMoreChecked = false;
                    // The new playlist is created first. The width and height passed on are read
                    // from playListModel only when AddSomeToArea is called, which is after
                    // OnAddPlayList has run.
                    this.OnAddPlayList(null);

                    AddSomeToArea(r, (int)playListModel.width, (int)playListModel.height);
                });

        }

        //添加多个媒体到编辑区
        private void AddSomeToArea(string key, int width, int height)
        {
            //根据编辑区的种类，增加模版布局
            switch (key)
            {
                // Key "0" adds nothing, and any key outside "0" to "4" also adds nothing.
                case "0":
                    break;
                case "1":
                    // This case uses a rich-text band over the top third and one container for the
                    // rest. On 1920 × 1080, the band is at (0,0), 1920 × 360, with XMax 0 and YMax
                    // 720.
                    Platform.Source.JsonModel.layout ImgTopPName = new Platform.Source.JsonModel.layout();
                    ImgTopPName.screenHeight = height;
                    ImgTopPName.screenWidth = width;
                    ImgTopPName.x = "0";
                    ImgTopPName.y = "0";
                    ImgTopPName.width = ImgTopPName.screenWidth.ToString();
                    ImgTopPName.height = (Convert.ToInt32(ImgTopPName.screenHeight) / 3).ToString();
                    ImgTopPName.XMax = Convert.ToInt32(ImgTopPName.screenWidth - Convert.ToInt32(ImgTopPName.width));//定义组件左上角X轴在画板中的坐标最大值
                    ImgTopPName.YMax = Convert.ToInt32(ImgTopPName.screenHeight - Convert.ToInt32(ImgTopPName.height));//定义组件左上角Y轴在画板中的坐标最大值
                    ImgTopPName.WMax = Convert.ToInt32(ImgTopPName.screenWidth - 0);//定义组件宽度或高度最大值 
                    ImgTopPName.HMax = Convert.ToInt32(ImgTopPName.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.RICH_TEXT, ImgTopPName);

                    Platform.Source.JsonModel.layout MedioTwoUnderPName = new Platform.Source.JsonModel.layout();
                    MedioTwoUnderPName.screenHeight = height;
                    MedioTwoUnderPName.screenWidth = width;
                    MedioTwoUnderPName.x = "0";
                    // The container starts where the band ends. On 1080 high, y = 360 and height =
                    // 1080 − 360 = 720, which gives YMax 360.
                    MedioTwoUnderPName.y = (Convert.ToInt32(ImgTopPName.y) + Convert.ToInt32(ImgTopPName.height)).ToString();
                    MedioTwoUnderPName.width = MedioTwoUnderPName.screenWidth.ToString();
                    MedioTwoUnderPName.height = (Convert.ToInt32(MedioTwoUnderPName.screenHeight) -
                                                 Convert.ToInt32(MedioTwoUnderPName.y)).ToString();
                    MedioTwoUnderPName.XMax = Convert.ToInt32(MedioTwoUnderPName.screenWidth - Convert.ToInt32(MedioTwoUnderPName.width));//定义组件左上角X轴在画板中的坐标最大值
                    MedioTwoUnderPName.YMax = Convert.ToInt32(MedioTwoUnderPName.screenHeight - Convert.ToInt32(MedioTwoUnderPName.height));//定义组件左上角Y轴在画板中的坐标最大值
                    MedioTwoUnderPName.WMax = Convert.ToInt32(MedioTwoUnderPName.screenWidth - 0);//定义组件宽度或高度最大值 
                    MedioTwoUnderPName.HMax = Convert.ToInt32(MedioTwoUnderPName.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.WidgetContainer, MedioTwoUnderPName); 
                    break;
                case "2":
                    // This case also starts with a rich-text band over the top third, sized the
                    // same way as in case "1".
                    Platform.Source.JsonModel.layout ImgTopThreeName = new Platform.Source.JsonModel.layout();
                    ImgTopThreeName.screenHeight = height;
                    ImgTopThreeName.screenWidth = width;
                    ImgTopThreeName.x = "0";
                    ImgTopThreeName.y = "0";
                    ImgTopThreeName.width = ImgTopThreeName.screenWidth.ToString();
                    ImgTopThreeName.height = (Convert.ToInt32(ImgTopThreeName.screenHeight) / 3).ToString();
                    ImgTopThreeName.XMax = Convert.ToInt32(ImgTopThreeName.screenWidth - Convert.ToInt32(ImgTopThreeName.width));//定义组件左上角X轴在画板中的坐标最大值
                    ImgTopThreeName.YMax = Convert.ToInt32(ImgTopThreeName.screenHeight - Convert.ToInt32(ImgTopThreeName.height));//定义组件左上角Y轴在画板中的坐标最大值
                    ImgTopThreeName.WMax = Convert.ToInt32(ImgTopThreeName.screenWidth - 0);//定义组件宽度或高度最大值 
                    ImgTopThreeName.HMax = Convert.ToInt32(ImgTopThreeName.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.RICH_TEXT, ImgTopThreeName);

                    // The left container is half the screen width. On 1920 × 1080 it sits at
                    // (0,360) with size 960 × 720 and XMax 960.
                    Platform.Source.JsonModel.layout MedioMidThreeName = new Platform.Source.JsonModel.layout();
                    MedioMidThreeName.screenHeight = height;
                    MedioMidThreeName.screenWidth = width;
                    MedioMidThreeName.x = "0";
                    MedioMidThreeName.y = (Convert.ToInt32(ImgTopThreeName.y) + Convert.ToInt32(ImgTopThreeName.height)).ToString();
                    MedioMidThreeName.width = (Convert.ToInt32(MedioMidThreeName.screenWidth) / 2).ToString();
                    MedioMidThreeName.height = (Convert.ToInt32(MedioMidThreeName.screenHeight) - Convert.ToInt32(MedioMidThreeName.y)).ToString();
                    MedioMidThreeName.XMax = Convert.ToInt32(MedioMidThreeName.screenWidth - Convert.ToInt32(MedioMidThreeName.width));//定义组件左上角X轴在画板中的坐标最大值
                    MedioMidThreeName.YMax = Convert.ToInt32(MedioMidThreeName.screenHeight - Convert.ToInt32(MedioMidThreeName.height));//定义组件左上角Y轴在画板中的坐标最大值
                    MedioMidThreeName.WMax = Convert.ToInt32(MedioMidThreeName.screenWidth - 0);//定义组件宽度或高度最大值 
                    MedioMidThreeName.HMax = Convert.ToInt32(MedioMidThreeName.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.WidgetContainer, MedioMidThreeName);

                    Platform.Source.JsonModel.layout ImgMidThreeName = new Platform.Source.JsonModel.layout();
                    ImgMidThreeName.screenHeight = height;
                    ImgMidThreeName.screenWidth = width;
                    // The right container starts where the left one ends and takes the remaining
                    // width, so any odd pixel from the halving goes here. For example, a width of
                    // 1921 gives left 960 and right 961.
                    ImgMidThreeName.x = (Convert.ToInt32(MedioMidThreeName.x) + Convert.ToInt32(MedioMidThreeName.width)).ToString();
                    ImgMidThreeName.y = (Convert.ToInt32(ImgTopThreeName.y) + Convert.ToInt32(ImgTopThreeName.height)).ToString();
                    ImgMidThreeName.width = (Convert.ToInt32(ImgMidThreeName.screenWidth) - Convert.ToInt32(ImgMidThreeName.x)).ToString();
                    ImgMidThreeName.height = (Convert.ToInt32(ImgMidThreeName.screenHeight) - Convert.ToInt32(ImgMidThreeName.y)).ToString();
                    ImgMidThreeName.XMax = Convert.ToInt32(ImgMidThreeName.screenWidth - Convert.ToInt32(ImgMidThreeName.width));//定义组件左上角X轴在画板中的坐标最大值
                    ImgMidThreeName.YMax = Convert.ToInt32(ImgMidThreeName.screenHeight - Convert.ToInt32(ImgMidThreeName.height));//定义组件左上角Y轴在画板中的坐标最大值
                    ImgMidThreeName.WMax = Convert.ToInt32(ImgMidThreeName.screenWidth - 0);//定义组件宽度或高度最大值 
                    ImgMidThreeName.HMax = Convert.ToInt32(ImgMidThreeName.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.WidgetContainer, ImgMidThreeName);
                    break;
                case "3":
                    // The left container is full height and half width. On 1920 × 1080 it is 960 ×
                    // 1080 at (0,0), with XMax 960 and YMax 0.
                    Platform.Source.JsonModel.layout ImgLeft4Name = new Platform.Source.JsonModel.layout();
                    ImgLeft4Name.screenHeight = height;
                    ImgLeft4Name.screenWidth = width;
                    ImgLeft4Name.x = "0";
                    ImgLeft4Name.y = "0";
                    ImgLeft4Name.height = ImgLeft4Name.screenHeight.ToString();
                    ImgLeft4Name.width = (Convert.ToInt32(ImgLeft4Name.screenWidth) / 2).ToString();
                    ImgLeft4Name.XMax = Convert.ToInt32(ImgLeft4Name.screenWidth - Convert.ToInt32(ImgLeft4Name.width));//定义组件左上角X轴在画板中的坐标最大值
                    ImgLeft4Name.YMax = Convert.ToInt32(ImgLeft4Name.screenHeight - Convert.ToInt32(ImgLeft4Name.height));//定义组件左上角Y轴在画板中的坐标最大值
                    ImgLeft4Name.WMax = Convert.ToInt32(ImgLeft4Name.screenWidth - 0);//定义组件宽度或高度最大值 
                    ImgLeft4Name.HMax = Convert.ToInt32(ImgLeft4Name.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.WidgetContainer, ImgLeft4Name);

                    Platform.Source.JsonModel.layout ImgRight4Name = new Platform.Source.JsonModel.layout();
                    ImgRight4Name.screenHeight = height;
                    ImgRight4Name.screenWidth = width;
                    // The right container starts at the left one's x plus its width and fills the
                    // rest of the screen. On 1920 it is 960 wide at x = 960, with XMax 960.
                    ImgRight4Name.x = (Convert.ToInt32(ImgLeft4Name.x) + Convert.ToInt32(ImgLeft4Name.width)).ToString();
                    ImgRight4Name.y = "0";
                    ImgRight4Name.width = (Convert.ToInt32(ImgRight4Name.screenWidth) - Convert.ToInt32(ImgRight4Name.x)).ToString();
                    ImgRight4Name.height = ImgRight4Name.screenHeight.ToString();
                    ImgRight4Name.XMax = Convert.ToInt32(ImgRight4Name.screenWidth - Convert.ToInt32(ImgRight4Name.width));//定义组件左上角X轴在画板中的坐标最大值
                    ImgRight4Name.YMax = Convert.ToInt32(ImgRight4Name.screenHeight - Convert.ToInt32(ImgRight4Name.height));//定义组件左上角Y轴在画板中的坐标最大值
                    ImgRight4Name.WMax = Convert.ToInt32(ImgRight4Name.screenWidth - 0);//定义组件宽度或高度最大值 
                    ImgRight4Name.HMax = Convert.ToInt32(ImgRight4Name.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.WidgetContainer, ImgRight4Name);
                    break;
                case "4":
                    // This case has two stacked containers, with the top one taking the upper
                    // half. On 1920 × 1080 it is 1920 × 540 at (0,0), with YMax 540.
                    Platform.Source.JsonModel.layout ImgTopFourName = new Platform.Source.JsonModel.layout();
                    ImgTopFourName.screenHeight = height;
                    ImgTopFourName.screenWidth = width;
                    ImgTopFourName.x = "0";
                    ImgTopFourName.y = "0";
                    ImgTopFourName.width = ImgTopFourName.screenWidth.ToString();
                    ImgTopFourName.height = (Convert.ToInt32(ImgTopFourName.screenHeight) / 2).ToString();
                    ImgTopFourName.XMax = Convert.ToInt32(ImgTopFourName.screenWidth - Convert.ToInt32(ImgTopFourName.width));//定义组件左上角X轴在画板中的坐标最大值
                    ImgTopFourName.YMax = Convert.ToInt32(ImgTopFourName.screenHeight - Convert.ToInt32(ImgTopFourName.height));//定义组件左上角Y轴在画板中的坐标最大值
                    ImgTopFourName.WMax = Convert.ToInt32(ImgTopFourName.screenWidth - 0);//定义组件宽度或高度最大值 
                    ImgTopFourName.HMax = Convert.ToInt32(ImgTopFourName.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.WidgetContainer, ImgTopFourName);

                    Platform.Source.JsonModel.layout MedioUnderFourName = new Platform.Source.JsonModel.layout();
                    MedioUnderFourName.screenHeight = height;
                    MedioUnderFourName.screenWidth = width;
                    MedioUnderFourName.x = "0";
                    // The lower container starts below the top one and takes the remaining height.
                    // A height of 1081 gives top 540 and bottom 541.
                    MedioUnderFourName.y = (Convert.ToInt32(ImgTopFourName.y) + Convert.ToInt32(ImgTopFourName.height)).ToString();
                    MedioUnderFourName.width = MedioUnderFourName.screenWidth.ToString();
                    MedioUnderFourName.height = (Convert.ToInt32(MedioUnderFourName.screenHeight) -
                                                 Convert.ToInt32(MedioUnderFourName.y)).ToString();
                    MedioUnderFourName.XMax = Convert.ToInt32(MedioUnderFourName.screenWidth - Convert.ToInt32(MedioUnderFourName.width));//定义组件左上角X轴在画板中的坐标最大值
                    MedioUnderFourName.YMax = Convert.ToInt32(MedioUnderFourName.screenHeight - Convert.ToInt32(MedioUnderFourName.height));//定义组件左上角Y轴在画板中的坐标最大值
                    MedioUnderFourName.WMax = Convert.ToInt32(MedioUnderFourName.screenWidth - 0);//定义组件宽度或高度最大值 
                    MedioUnderFourName.HMax = Convert.ToInt32(MedioUnderFourName.screenHeight - 0);//定义组件宽度或高度最大值 
                    this.AddMediaToEditAreaFun(MediaTypeEnum.WidgetContainer, MedioUnderFourName);
                    break;
            }

        }
    }
}
