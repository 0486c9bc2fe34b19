/*
 * Adds a new widget of a chosen media type to the scene currently selected in the playlist editor.
 * After checking that a scene is selected and that widget slots remain, a switch builds the
 * widget's data: a starting layout, default metadata, stacking order, duration and repeat count.
 * For most types it then registers that data through AddWidgetData, has a type-specific Add…
 * method draw it on the scene's OwnCanvas, and selects the drawn element with ClickSomeWidget.
 * Clock, RSS, weather, real-time, colorful-text and countdown widgets get a small, randomly offset
 * layout computed from playListModel's width and height. Rich text and stream media use a layout
 * passed in by the caller or one from PlaylistTmpBLL. Several media types are accepted but add
 * nothing.
 */
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Model.JsonModel.CountDown;
using Evtavo.Platform.Model.JsonModel.Rss;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels;
using Evtavo.ViPlex.Express.Views;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Border = System.Windows.Controls.Border;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 节目单编辑视图对应的viewmodel
    /// </summary>
    public partial class PlayListEditViewModel : ViewModelBase
    {
        /// <summary>
        /// 往编辑区添加节目媒体
        /// </summary>
        /// <param name="obj"></param>
        public void AddMediaToEditAreaFun(MediaTypeEnum obj, layout layout = null)
        {
            // Every branch below draws onto selectedSceneListItem.OwnCanvas. Without a selected
            // scene the user gets a message and nothing is created.
            if (SelectedSceneListItem == null)
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistEdit_NoSelected").ToString(), 5, 5);
                return;
            }

            // The quota is checked before anything is built. When GetWidgetsResidues() reports
            // zero or fewer slots left, the method shows the same resource message that the
            // per-type branches show when AddWidgetData returns true. It then exits without
            // changing the scene.
            if (GetWidgetsResidues() <= 0)
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                return;
            }

            // ClearInputText runs for every type that passes the two guards, including the types
            // whose case does nothing.
            ClearInputText();
            // The enum goes to int, is narrowed to byte and is cast back. For any member whose
            // value fits in a byte the result equals obj. The switch works on this narrowed value.
            int pid = Convert.ToInt32(obj);
            MediaTypeEnum type = (MediaTypeEnum)(byte)pid;
            switch (type)
            {
                // The None, PICTURE, VIDEO, AUDIO, other and Page cases are empty. Picking one of
                // them only clears the input text.
                case MediaTypeEnum.None:
                    break;
                case MediaTypeEnum.PICTURE:   //图片
                    break;
                case MediaTypeEnum.VIDEO:  //视频
                    break;
                case MediaTypeEnum.AUDIO:  //音频
                    break;
                case MediaTypeEnum.other:  //其他
                    break;
                case MediaTypeEnum.Page:
                    break;
                case MediaTypeEnum.RICH_TEXT:      //文字
                    {
                        // For rich text, a layout supplied by the caller is used as given.
                        // Otherwise PlaylistTmpBLL.TextLayout computes a starting rectangle from
                        // the playlist's width and height, each truncated to int.
                        WidgetData widget = new WidgetData();
                        if (layout == null)
                        {
                            ///获取文本的初始位置和尺寸
                            layout currentLayout = PlaylistTmpBLL.GetInstance().TextLayout((int)playListModel.width, (int)playListModel.height);
                            widget.layout = currentLayout;
                        }
                        else
                        {
                            widget.layout = layout;
                        }
                        // The name is a localized label. The metadata is a RichTextInfo seeded
                        // with a localized default text, so the new box has content from the
                        // start.
                        widget.name = ResourceDictionaryManager.GetResource("UC_MediaTextAttribute_Text").ToString();
                        widget.type = MediaTypeEnum.RICH_TEXT.ToString();

                        RichTextInfo dbRichText = new RichTextInfo(ResourceDictionaryManager.GetResource("UC_PlaylistEdit_TextDefault").ToString());
                        widget.metadata = dbRichText;
                        // Every branch that builds its own WidgetData places it one above the
                        // value returned by GetZorderList(1).
                        widget.zOrder = GetZorderList(1) + 1;
                        // The duration comes from the "DefaultWidgetDuration" configuration key
                        // and is converted with Convert.ToInt64, so the stored value must be a
                        // whole number. Repeat count 1 and a file size of 1024 are the fixed
                        // defaults used by every branch here.
                        widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
                        widget.repeatCount = 1;
                        widget.filesize = 1024L;
                        // SetMediaInitialValue receives the widget by ref, so it can replace the
                        // instance. It runs after the fields above are filled and before the
                        // loading flag is cleared.
                        MediaInitialValue.SetMediaInitialValue(ref widget);
                        // The flag is cleared separately on the widget and on its RichTextInfo
                        // metadata, because they are distinct objects.
                        widget.IsLoadingInfo = false;
                        dbRichText.IsLoadingInfo = false;
                        // The data is registered first, then AddRichText draws it on the scene
                        // canvas and returns a Border, which is selected. The Border's child goes
                        // to CheckRichTextInputStatus through an as-cast, so any child that is not
                        // a FormatedText arrives as null.
                        AddWidgetData(widget);
                        Border box = AddRichText(widget, selectedSceneListItem.OwnCanvas);
                        ClickSomeWidget(box);
                        CheckRichTextInputStatus(box.Child as FormatedText);
                    }
                    break;
                case MediaTypeEnum.TABLE:   //表格
                    {
                        // Table widgets are built entirely by InitWidgetData with the narrowed
                        // type. The layout parameter is not passed along for tables.
                        InitWidgetData(type);
                        break;
                    }
                case MediaTypeEnum.DIGITAL_CLOCK:   //时钟
                    {
                        // The layout fields are written right after construction, so this relies
                        // on WidgetData creating its own layout object.
                        WidgetData widget = new WidgetData();
                        #region 位置
                        widget.layout.screenHeight = playListModel.height;
                        widget.layout.screenWidth = playListModel.width;
                        // This placement rule is shared by the clock, RSS, weather, real-time,
                        // colorful-text and countdown branches. Random.Next excludes its upper
                        // bound, so x falls in [0, min(width/5, 256)) and y in [0, min(height/5,
                        // 80)). The size is the smaller of 4/5 of the screen and 256 x 80. For
                        // 1920 x 1080, x is 0..255, y is 0..79, width "256", height "80". For 200
                        // x 50, x is 0..39, y is 0..9, width "160", height "40". A screen under 5
                        // pixels wide gives Next(0, 0), which returns 0. Because x < width/5 and
                        // the size is at most 4/5 of the screen, the box ends within the screen.
                        widget.layout.x = (new Random().Next(0, (int)playListModel.width / 5 > 256 ? 256 : (int)playListModel.width / 5)).ToString();
                        widget.layout.y = (new Random().Next(0, (int)playListModel.height / 5 > 80 ? 80 : (int)playListModel.height / 5)).ToString();
                        widget.layout.width = ((int)playListModel.width * 4 / 5) > 256 ? "256" : ((int)playListModel.width * 4 / 5).ToString();
                        widget.layout.height = ((int)playListModel.height * 4 / 5) > 80 ? "80" : ((int)playListModel.height * 4 / 5).ToString();
                        // XMax and YMax are the screen size minus the box size, and WMax and HMax
                        // are the full screen size. The string width and height are parsed back
                        // with Convert.ToInt32 for this. With 1920 x 1080 and a 256 x 80 box the
                        // values are XMax 1664, YMax 1000, WMax 1920 and HMax 1080.
                        widget.layout.XMax = Convert.ToInt32(widget.layout.screenWidth - Convert.ToInt32(widget.layout.width));
                        widget.layout.YMax = Convert.ToInt32(widget.layout.screenHeight - Convert.ToInt32(widget.layout.height));
                        widget.layout.WMax = Convert.ToInt32(widget.layout.screenWidth - 0d);
                        widget.layout.HMax = Convert.ToInt32(widget.layout.screenHeight - 0d);
                        #endregion
                        // Unlike the rich text branch, the resource value is assigned to name
                        // without calling ToString.
                        widget.name = ResourceDictionaryManager.GetResource("CK_ClockMedia");
                        widget.type = MediaTypeEnum.DIGITAL_CLOCK.ToString();
                        DigitalClockContent clock = new DigitalClockContent();
                        // Seven localized weekday labels are stored in order from Sunday to
                        // Saturday.
                        clock.WeekTemplates = new System.Collections.ObjectModel.ObservableCollection<string>() {
                            ResourceDictionaryManager.GetResource("Sunday")
                            ,ResourceDictionaryManager.GetResource("Monday")
                            ,ResourceDictionaryManager.GetResource("Tuesday")
                            ,ResourceDictionaryManager.GetResource("Wednesday")
                            ,ResourceDictionaryManager.GetResource("Thursday")
                            ,ResourceDictionaryManager.GetResource("Friday")
                            ,ResourceDictionaryManager.GetResource("Saturday")
                        };
                        // Two localized suffix labels are stored, morning first, then afternoon.
                        clock.SuffixTemplates = new System.Collections.ObjectModel.ObservableCollection<string>() {
                            ResourceDictionaryManager.GetResource("Morning"),
                            ResourceDictionaryManager.GetResource("Afternoon")
                        };
                        // This replaces the font family list with a single "Arial" entry. It
                        // relies on TextAttributes.Font already existing after DigitalClockContent
                        // is constructed.
                        clock.TextAttributes.Font.Family = new System.Collections.ObjectModel.ObservableCollection<string>() { "Arial" };
                        widget.metadata = clock;
                        widget.zOrder = GetZorderList(1) + 1;
                        widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
                        widget.repeatCount = 1;
                        widget.filesize = 1024L;
                        MediaInitialValue.SetMediaInitialValue(ref widget);
                        widget.IsLoadingInfo = false;
                        // AddWidgetData returning true is treated as failure. The quota message is
                        // shown and the break skips drawing, so the canvas only gets a clock once
                        // the data was accepted.
                        if (AddWidgetData(widget))
                        {
                            WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                            break;
                        }
                        // AddDigitalClock draws the widget on the scene canvas and returns its
                        // Border, which ClickSomeWidget then selects.
                        Border border = AddDigitalClock(widget, selectedSceneListItem.OwnCanvas);
                        ClickSomeWidget(border);

                        break;
                    }
                case MediaTypeEnum.SIMPLE_RSS:  //简易RSS
                    {
                        // The RSS branch follows the clock branch's steps, differing only in its
                        // name, background, data source and metadata.
                        WidgetData widget = new WidgetData();
                        #region 位置
                        widget.layout.screenHeight = playListModel.height;
                        widget.layout.screenWidth = playListModel.width;
                        widget.layout.x = (new Random().Next(0, (int)playListModel.width / 5 > 256 ? 256 : (int)playListModel.width / 5)).ToString();
                        widget.layout.y = (new Random().Next(0, (int)playListModel.height / 5 > 80 ? 80 : (int)playListModel.height / 5)).ToString();
                        widget.layout.width = ((int)playListModel.width * 4 / 5) > 256 ? "256" : ((int)playListModel.width * 4 / 5).ToString();
                        widget.layout.height = ((int)playListModel.height * 4 / 5) > 80 ? "80" : ((int)playListModel.height * 4 / 5).ToString();
                        widget.layout.XMax = Convert.ToInt32(widget.layout.screenWidth - Convert.ToInt32(widget.layout.width));
                        widget.layout.YMax = Convert.ToInt32(widget.layout.screenHeight - Convert.ToInt32(widget.layout.height));
                        widget.layout.WMax = Convert.ToInt32(widget.layout.screenWidth - 0d);
                        widget.layout.HMax = Convert.ToInt32(widget.layout.screenHeight - 0d);
                        #endregion
                        widget.name = ResourceDictionaryManager.GetResource("PLMRSS_Name");
                        widget.type = MediaTypeEnum.SIMPLE_RSS.ToString();
                        // "#00000000" is an ARGB color with zero alpha, a fully transparent
                        // background. The weather, real-time, colorful-text and countdown branches
                        // use the same value.
                        widget.backgroundColor = "#00000000";
                        // A fixed default feed address is preset as the data source, and the
                        // metadata starts as a fresh RssMediaInfo.
                        widget.dataSource = "http://tech.qq.com/web/it/telerss.xml";
                        RssMediaInfo RSS = new RssMediaInfo();
                        widget.metadata = RSS;
                        widget.zOrder = GetZorderList(1) + 1;
                        widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
                        widget.repeatCount = 1;
                        widget.filesize = 1024L;
                        MediaInitialValue.SetMediaInitialValue(ref widget);
                        widget.IsLoadingInfo = false;
                        // The result is checked the same way as for the clock, so a rejected RSS
                        // widget is never drawn.
                        if (AddWidgetData(widget))
                        {
                            WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                            break;
                        }
                        // AddSimpleRSS draws the accepted widget and returns the Border that gets
                        // selected.
                        Border border = AddSimpleRSS(widget, selectedSceneListItem.OwnCanvas);
                        ClickSomeWidget(border);
                        break;
                    }
                case MediaTypeEnum.SIMPLE_WEATHER:  //简易天气
                    {
                        // The weather branch uses the shared placement rule above, with its own
                        // name and metadata type.
                        WidgetData widget = new WidgetData();
                        #region 位置
                        widget.layout.screenHeight = playListModel.height;
                        widget.layout.screenWidth = playListModel.width;
                        widget.layout.x = (new Random().Next(0, (int)playListModel.width / 5 > 256 ? 256 : (int)playListModel.width / 5)).ToString();
                        widget.layout.y = (new Random().Next(0, (int)playListModel.height / 5 > 80 ? 80 : (int)playListModel.height / 5)).ToString();
                        widget.layout.width = ((int)playListModel.width * 4 / 5) > 256 ? "256" : ((int)playListModel.width * 4 / 5).ToString();
                        widget.layout.height = ((int)playListModel.height * 4 / 5) > 80 ? "80" : ((int)playListModel.height * 4 / 5).ToString();
                        widget.layout.XMax = Convert.ToInt32(widget.layout.screenWidth - Convert.ToInt32(widget.layout.width));
                        widget.layout.YMax = Convert.ToInt32(widget.layout.screenHeight - Convert.ToInt32(widget.layout.height));
                        widget.layout.WMax = Convert.ToInt32(widget.layout.screenWidth - 0d);
                        widget.layout.HMax = Convert.ToInt32(widget.layout.screenHeight - 0d);
                        #endregion
                        widget.name = ResourceDictionaryManager.GetResource("PLMWeather_Name");
                        widget.type = MediaTypeEnum.SIMPLE_WEATHER.ToString();
                        widget.backgroundColor = "#00000000";
                        Platform.Model.JsonModel.WeatherMedia.WeatherMediaInfo weather = new Platform.Model.JsonModel.WeatherMedia.WeatherMediaInfo();
                        // initRegularContents runs before the metadata is attached, so the widget
                        // is registered with its initial content already filled.
                        weather.initRegularContents();
                        widget.metadata = weather;
                        widget.zOrder = GetZorderList(1) + 1;
                        widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
                        widget.repeatCount = 1;
                        widget.filesize = 1024L;
                        MediaInitialValue.SetMediaInitialValue(ref widget);
                        widget.IsLoadingInfo = false;
                        // If AddWidgetData reports failure, the quota message replaces drawing.
                        if (AddWidgetData(widget))
                        {
                            WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                            break;
                        }
                        // AddSimpleWeather draws the accepted widget and returns the Border that
                        // gets selected.
                        Border border = AddSimpleWeather(widget, selectedSceneListItem.OwnCanvas);
                        ClickSomeWidget(border);
                        break;
                    }
                case MediaTypeEnum.RT_MEDIA:  //气象媒体
                    {
                        WidgetData widget = new WidgetData();
                        #region 位置
                        widget.layout.screenHeight = playListModel.height;
                        widget.layout.screenWidth = playListModel.width;
                        widget.layout.x = (new Random().Next(0, (int)playListModel.width / 5 > 256 ? 256 : (int)playListModel.width / 5)).ToString();
                        widget.layout.y = (new Random().Next(0, (int)playListModel.height / 5 > 80 ? 80 : (int)playListModel.height / 5)).ToString();
                        widget.layout.width = ((int)playListModel.width * 4 / 5) > 256 ? "256" : ((int)playListModel.width * 4 / 5).ToString();
                        widget.layout.height = ((int)playListModel.height * 4 / 5) > 80 ? "80" : ((int)playListModel.height * 4 / 5).ToString();
                        widget.layout.XMax = Convert.ToInt32(widget.layout.screenWidth - Convert.ToInt32(widget.layout.width));
                        widget.layout.YMax = Convert.ToInt32(widget.layout.screenHeight - Convert.ToInt32(widget.layout.height));
                        widget.layout.WMax = Convert.ToInt32(widget.layout.screenWidth - 0d);
                        widget.layout.HMax = Convert.ToInt32(widget.layout.screenHeight - 0d);
                        #endregion
                        widget.name = ResourceDictionaryManager.GetResource("Temperature");
                        widget.type = MediaTypeEnum.RT_MEDIA.ToString();
                        widget.backgroundColor = "#00000000";
                        // The metadata is stored first and then cast back to call
                        // initRegularContents on that same object, so the widget holds the
                        // initialized instance.
                        widget.metadata = new Platform.Model.JsonModel.RealTimeMedia.RealTimeMediaInfo();
                        ((Platform.Model.JsonModel.RealTimeMedia.RealTimeMediaInfo)widget.metadata).initRegularContents();
                        widget.zOrder = GetZorderList(1) + 1;
                        widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
                        widget.repeatCount = 1;
                        widget.filesize = 1024L;
                        MediaInitialValue.SetMediaInitialValue(ref widget);
                        widget.IsLoadingInfo = false;
                        // If AddWidgetData reports failure, the quota message replaces drawing.
                        if (AddWidgetData(widget))
                        {
                            WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                            break;
                        }
                        // AddRealTimeMedia draws the accepted widget and returns the Border that
                        // gets selected.
                        Border border = AddRealTimeMedia(widget, selectedSceneListItem.OwnCanvas);
                        ClickSomeWidget(border);
                        break;
                    }
                case MediaTypeEnum.COLORFUL_TEXT:  //多彩文本
                    {
                        WidgetData widget = new WidgetData();
                        #region 位置
                        widget.layout.screenHeight = playListModel.height;
                        widget.layout.screenWidth = playListModel.width;
                        widget.layout.x = (new Random().Next(0, (int)playListModel.width / 5 > 256 ? 256 : (int)playListModel.width / 5)).ToString();
                        widget.layout.y = (new Random().Next(0, (int)playListModel.height / 5 > 80 ? 80 : (int)playListModel.height / 5)).ToString();
                        widget.layout.width = ((int)playListModel.width * 4 / 5) > 256 ? "256" : ((int)playListModel.width * 4 / 5).ToString();
                        widget.layout.height = ((int)playListModel.height * 4 / 5) > 80 ? "80" : ((int)playListModel.height * 4 / 5).ToString();
                        widget.layout.XMax = Convert.ToInt32(widget.layout.screenWidth - Convert.ToInt32(widget.layout.width));
                        widget.layout.YMax = Convert.ToInt32(widget.layout.screenHeight - Convert.ToInt32(widget.layout.height));
                        widget.layout.WMax = Convert.ToInt32(widget.layout.screenWidth - 0d);
                        widget.layout.HMax = Convert.ToInt32(widget.layout.screenHeight - 0d);
                        #endregion
                        widget.name = ResourceDictionaryManager.GetResource("CololfulText");
                        widget.type = MediaTypeEnum.COLORFUL_TEXT.ToString();
                        widget.backgroundColor = "#00000000";
                        // Colorful text starts from a freshly constructed ColorfulTextMediaInfo
                        // with no further setup here.
                        widget.metadata = new Platform.Model.JsonModel.ColorfulText.ColorfulTextMediaInfo();
                        widget.zOrder = GetZorderList(1) + 1;
                        widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
                        widget.repeatCount = 1;

                        // Here the file size is assigned after SetMediaInitialValue, so 1024
                        // replaces whatever that call left in filesize.
                        MediaInitialValue.SetMediaInitialValue(ref widget);
                        widget.IsLoadingInfo = false;
                        widget.filesize = 1024L;

                        // If AddWidgetData reports failure, the quota message replaces drawing.
                        if (AddWidgetData(widget))
                        {
                            WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                            break;
                        }
                        // AddColorfulTextMedia draws the accepted widget and returns the Border
                        // that gets selected.
                        Border border = AddColorfulTextMedia(widget, selectedSceneListItem.OwnCanvas);
                        ClickSomeWidget(border);
                        break;
                    }

                case MediaTypeEnum.COUNT_TIMER: //倒计时  
                    {
                        WidgetData widget = new WidgetData();
                        #region 位置
                        widget.layout.screenHeight = playListModel.height;
                        widget.layout.screenWidth = playListModel.width;
                        widget.layout.x = (new Random().Next(0, (int)playListModel.width / 5 > 256 ? 256 : (int)playListModel.width / 5)).ToString();
                        widget.layout.y = (new Random().Next(0, (int)playListModel.height / 5 > 80 ? 80 : (int)playListModel.height / 5)).ToString();
                        widget.layout.width = ((int)playListModel.width * 4 / 5) > 256 ? "256" : ((int)playListModel.width * 4 / 5).ToString();
                        widget.layout.height = ((int)playListModel.height * 4 / 5) > 80 ? "80" : ((int)playListModel.height * 4 / 5).ToString();
                        widget.layout.XMax = Convert.ToInt32(widget.layout.screenWidth - Convert.ToInt32(widget.layout.width));
                        widget.layout.YMax = Convert.ToInt32(widget.layout.screenHeight - Convert.ToInt32(widget.layout.height));
                        widget.layout.WMax = Convert.ToInt32(widget.layout.screenWidth - 0d);
                        widget.layout.HMax = Convert.ToInt32(widget.layout.screenHeight - 0d);
                        #endregion
                        widget.name = ResourceDictionaryManager.GetResource("Timer");
                        widget.type = MediaTypeEnum.COUNT_TIMER.ToString();
                        widget.backgroundColor = "#00000000";
                        widget.metadata = new CountdownMediaInfo();
                        // countdown refers to the same object as widget.metadata, so units set
                        // through it end up in the widget.
                        CountdownMediaInfo countdown = (CountdownMediaInfo)widget.metadata;


                        // Units are filled only when the constructor left the list null, and an
                        // existing list is kept as is. There are four units: days, hours, minutes
                        // and seconds. Each has a placeholder token ("$Ud", "$UH", "$Um", "$Us")
                        // and localized plural, singular and zero forms.
                        if (countdown.Units == null)
                        {
                            countdown.Units = new List<CDUnit> {
                        new CDUnit(){ Name="$Ud",Plural=ResourceDictionaryManager.GetResource("UnitDays"), Singular=ResourceDictionaryManager.GetResource("UnitDay"),Zero=ResourceDictionaryManager.GetResource("UnitDayZero") },
                        new CDUnit(){ Name="$UH",Plural=ResourceDictionaryManager.GetResource("UnitHours"), Singular=ResourceDictionaryManager.GetResource("UnitHour"),Zero=ResourceDictionaryManager.GetResource("UnitHourZero") },
                        new CDUnit(){ Name="$Um",Plural=ResourceDictionaryManager.GetResource("UnitMins"), Singular=ResourceDictionaryManager.GetResource("UnitMin"),Zero=ResourceDictionaryManager.GetResource("UnitMinZero") },
                        new CDUnit(){ Name="$Us",Plural=ResourceDictionaryManager.GetResource("UnitSecs"), Singular=ResourceDictionaryManager.GetResource("UnitSec"),Zero=ResourceDictionaryManager.GetResource("UnitSecZero") }
                    };
                        }
                        widget.zOrder = GetZorderList(1) + 1;
                        widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
                        widget.repeatCount = 1;
                        widget.filesize = 1024L;

                        MediaInitialValue.SetMediaInitialValue(ref widget);
                        widget.IsLoadingInfo = false;

                        // If AddWidgetData reports failure, the quota message replaces drawing.
                        if (AddWidgetData(widget))
                        {
                            WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                            break;
                        }
                        // AddCountdownMedia draws the accepted widget and returns the Border that
                        // gets selected.
                        Border border = AddCountdownMedia(widget, selectedSceneListItem.OwnCanvas);
                        ClickSomeWidget(border);
                        break;
                    }


                case MediaTypeEnum.WidgetContainer: //普通窗口
                    {
                        // A general window carries only a localized name before
                        // InitWidgetContainer builds it on the scene canvas. The caller's layout
                        // is passed along even when it is null.
                        WidgetContainerData container = new WidgetContainerData();
                        container.name = ResourceDictionaryManager.GetResource("GeneralWindow");
                        //初始化拖拽到编辑区域的普通窗口
                        WidgetContainerControl box = InitWidgetContainer(container, selectedSceneListItem.OwnCanvas, layout);
                        // A null result means no container was created, so nothing is selected.
                        if (box == null)
                        {
                            break;
                        }
                        ClickSomeWidget(box);
                        break;
                    }
                case MediaTypeEnum.STREAM_MEDIA:
                    {
                        // Stream media starts from data that InitWidgetDataByFilePath produces for
                        // a configured placeholder file. The same file is shown as the Image's
                        // bitmap.
                        WidgetData vm = new WidgetData();
                        Image imageObj = new Image();
                        // Any exception while building the data, choosing the layout or loading
                        // the placeholder bitmap shows the "UnsupportedFormat" message and stops
                        // before anything is registered.
                        try
                        {
                            vm = WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(ConfigFileManager.PlaceholderSteamMediaPath, type);
                            // Layout follows the same rule as rich text: the caller's layout if
                            // given, otherwise TextLayout from the playlist size.
                            if (layout == null)
                            {
                                ///获取文件的初始位置和尺寸
                                layout currentlayout = PlaylistTmpBLL.GetInstance().TextLayout((int)playListModel.width, (int)playListModel.height);
                                vm.layout = currentlayout;
                            }
                            else
                            {
                                vm.layout = layout;
                            }
                            imageObj.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ConfigFileManager.PlaceholderSteamMediaPath, UriKind.RelativeOrAbsolute));
                        }
                        catch (Exception)
                        {
                            WaitingBox.ShowResource("UnsupportedFormat", 5, 5);
                            break;
                        }

                        // Tag links the Image to its WidgetData.
                        imageObj.Tag = vm;
                        MediaInitialValue.SetMediaInitialValue(ref vm);
                        vm.IsLoadingInfo = false;
                        // The name is set after SetMediaInitialValue, so the localized label is
                        // what remains on the widget.
                        vm.name = ResourceDictionaryManager.GetResource("Widget_Steaming");
                        // If AddWidgetData reports failure, the quota message replaces drawing.
                        if (AddWidgetData(vm))
                        {
                            WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
                            break;
                        }
                        // AddImage receives the data by ref and draws the Image. The Image itself,
                        // not a Border, is then selected.
                        AddImage(imageObj, ref vm);
                        ClickSomeWidget(imageObj);
                        break;
                    }
                // Any other value, including a narrowed value that matches no member, adds
                // nothing.
                default:
                    break;
            }
        }

    }
}
