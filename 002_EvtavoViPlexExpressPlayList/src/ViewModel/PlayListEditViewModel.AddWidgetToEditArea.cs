/*
 * Adds one new item of the requested media type to the page of the selected scene in the play list
 * editor. The method first stops when no scene is selected or GetWidgetsResidues reports zero or
 * less. A switch then builds either a WidgetContainerData (picture, video and document groups,
 * general and cross-line windows, folds) or a WidgetData (HTML, text, clocks, RSS, weather,
 * real-time, countdown, stream, HDMI). Each case gives the item a layout and a zOrder above the
 * existing ones, registers it, draws it on the canvas and selects it. Each case also sets
 * IsHiddenResources and IsHiddenButton, which hide or show the resource panel. After a
 * file-holding container is added, a resource folder is loaded from the saved setting, or picked
 * through a folder dialog and then saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.ViPlex.Express.Views;
using Evtavo.ViPlex.Express.Views.Controls;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
public partial class PlayListEditViewModel : Evtavo.Platform.ViewModel.ViewModelBase
{
/// <summary>
/// A null layout means SetMediaLayout computes one, and a supplied layout is used as given. zOrder
/// -1 asks for the next free stacking level, but only the container cases read zOrder; widget cases
/// always compute their own. oldWidgetData and DuritionType are read only by the picture group
/// case, which copies the border and duration type across. isOldWidget only affects whether the
/// first item on an empty page counts as new.
/// </summary>
private void AddWidgetToEditArea(MediaTypeEnum obj, Evtavo.Platform.Source.JsonModel.layout layout = null, int? zOrder = -1,
bool isOldWidget = false,
Evtavo.Platform.Source.Data.WidgetData oldWidgetData = null, int DuritionType = 0)
{
bool isNew = false;
bool isContainerWc = false;
// isNew is true only when a scene is selected, its page has no containers and no widgets yet, and
// the call is not re-adding an old widget. Each SetMediaLayout call below receives isNew and its
// negation, so the first item on an empty page can be laid out differently from later ones.
if (SelectedSceneListItem != null && !SelectedSceneListItem.page.widgetContainers.Any() && !SelectedSceneListItem.page.widgets.Any() && !isOldWidget)
{
isNew = true;
}
// LongScreenTip runs before the selection check, so it is called even when the method then returns
// because no scene is selected.
LongScreenTip(obj);
//先判断是否选中窗口
if (SelectedSceneListItem == null)
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistEdit_NoSelected").ToString(), 5, 5);
return;
}

// A remaining widget count of zero or less blocks every media type, including the cases that would
// add nothing.
if (GetWidgetsResidues() <= 0)
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
return;
}

if (GetWidgetsResidues() <= 0)
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
return;
}

//添加素材之前，初始化左侧文件列表绑定的集合数据和选中项
ClearInputText();

// The enum is converted to int, then to byte, then cast back. Convert.ToByte throws
// OverflowException for any underlying value above 255 or below 0, so larger enum values never
// reach the switch.
int m = Convert.ToInt32(obj);
var mediaType = (MediaTypeEnum)Convert.ToByte(m);

switch (mediaType)
{
// Picture, video and document groups differ only in their resource name and the file filter
// applied afterwards. All three set isContainerWc, so the resource folder is loaded after the
// switch.
case MediaTypeEnum.PICTURE_GROUP:
//权重，获取当前所有区域的zOrder得到一个list，从此list中获取最高的一个数字+1
var wcData = new WidgetContainerData();
wcData.WCtype = mediaType.ToString();
wcData.name = ResourceDictionaryManager.GetResource("ImageGroup");
// Example: if GetZorderList(1) returns 4, the new container gets zOrder 5. A caller passing 3
// keeps 3. Because zOrder is int?, a null argument also passes through unchanged as null.
wcData.zOrder = zOrder == -1 ? GetZorderList(1) + 1 : zOrder;
if (layout == null)
{
SetMediaLayout(wcData.layout, true, isNew, !isNew);
}
else
{
wcData.layout = layout;
}
// Only a re-added widget brings oldWidgetData, so a fresh group keeps the default border and
// duration type of a new WidgetContainerData.
if (oldWidgetData != null)
{
wcData.border = oldWidgetData.border;
wcData.DuritionType = DuritionType;
}
//判断区域数据是否添加成功
if (AddWidgetContanerData(wcData))
{
// A true result from AddWidgetContanerData is handled as a failed add. The message is shown,
// nothing is drawn, and isContainerWc stays false, so no folder is loaded. The other container
// cases follow the same rule.
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
break;
}
// AddWidgetContainer draws the container on iCanvas. A null result means no control was created,
// and the case ends before selecting anything or loading files.
var contaier = AddWidgetContainer(wcData, iCanvas);
if (contaier == null)
{
break;
}
ClickSomeWidget(contaier);
// The media name list is refreshed for the new container's uuid, which is only assigned once the
// data has been registered.
FlushMediaNameList(wcData.uuid.ToString());
IsHiddenResources = false;
IsHiddenButton = false;
// The file filter limits the resource list to pictures. The video and document cases set their own
// filters instead.
CurrentFilter = PicFilter;
isContainerWc = true;
break;
case MediaTypeEnum.VideoGroup:
//权重，获取当前所有区域的zOrder得到一个list，从此list中获取最高的一个数字+1
wcData = new WidgetContainerData();
wcData.WCtype = mediaType.ToString();
wcData.name = ResourceDictionaryManager.GetResource("VideoGroup");
wcData.zOrder = zOrder == -1 ? GetZorderList(1) + 1 : zOrder;
if (layout == null)
{
SetMediaLayout(wcData.layout, true, isNew, !isNew);
}
else
{
wcData.layout = layout;
}
//判断区域数据是否添加成功
if (AddWidgetContanerData(wcData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
break;
}
contaier = AddWidgetContainer(wcData, iCanvas);
if (contaier == null)
{
break;
}
ClickSomeWidget(contaier);
FlushMediaNameList(wcData.uuid.ToString());
IsHiddenResources = false;
IsHiddenButton = false;
CurrentFilter = VideoFilter;
isContainerWc = true;
break;
case MediaTypeEnum.DocumentGroup:
//权重，获取当前所有区域的zOrder得到一个list，从此list中获取最高的一个数字+1
wcData = new WidgetContainerData();
wcData.WCtype = mediaType.ToString();
wcData.name = ResourceDictionaryManager.GetResource("DocumentGroup");
wcData.zOrder = zOrder == -1 ? GetZorderList(1) + 1 : zOrder;
if (layout == null)
{
SetMediaLayout(wcData.layout, true, isNew, !isNew);
}
else
{
wcData.layout = layout;
}
//判断区域数据是否添加成功
if (AddWidgetContanerData(wcData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
break;
}
contaier = AddWidgetContainer(wcData, iCanvas);
if (contaier == null)
{
break;
}
ClickSomeWidget(contaier);
FlushMediaNameList(wcData.uuid.ToString());
IsHiddenResources = false;
IsHiddenButton = false;
CurrentFilter = OfficeFilter;
isContainerWc = true;
break;
//屏蔽主动插入图片
case MediaTypeEnum.PICTURE:
// Pictures are not inserted directly on the canvas, so this case only hides the resource panel and
// button.
IsHiddenResources = true;
IsHiddenButton = true;
break;
// HTML is shown on the canvas as a placeholder image. Its WidgetData is kept in the image's Tag so
// the canvas element and its data travel together.
case MediaTypeEnum.HTML:
//窗体增加一张图片，图片被点击后显示该图片对应的属性设置
var widgetData = new WidgetData();
var htmlTmp = new System.Windows.Controls.Image();
try
{
// Any exception while setting the layout or loading the placeholder bitmap shows UnsupportedFormat
// and returns. This also skips the folder step after the switch.
widgetData.ShowPic = ConfigFileManager.PlaceholderHtml;
if (layout == null)
{
SetMediaLayout(widgetData.layout, true, isNew, !isNew);
}
else
{
widgetData.layout = layout;
}
htmlTmp.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ConfigFileManager.PlaceholderHtml,
UriKind.RelativeOrAbsolute));
}
catch (Exception ex)
{
Views.View.WaitingBox.ShowResource("UnsupportedFormat", 5, 5);
return;
}
widgetData.name = ResourceDictionaryManager.GetResource("PlayList_Edit_html");
widgetData.type = MediaTypeEnum.HTML.ToString();
widgetData.backgroundColor = "#00000000";
widgetData.repeatCount = 1;
widgetData.filesize = 1024;
widgetData.dataSource = "https://www.baidu.com/";
//权重，获取当前所有区域的zOrder得到一个list，从此zOrder中获取最高的一个数字+1
widgetData.zOrder = GetZorderList(1) + 1;
// The duration comes from the local user setting DefaultWidgetDuration. A null value converts to
// 0, and a non-numeric string makes Convert.ToInt64 throw FormatException. The other widget cases
// read the same key the same way.
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长

//将数据组合进添加项，暂时放到tag
htmlTmp.Tag = widgetData;
// SetMediaInitialValue takes widgetData by ref, so it can both fill and replace the object before
// it is registered. The widget cases that call it do so after their own fields are set.
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
// As with containers, a true result from AddWidgetData is handled as a failure, and the
// placeholder is not placed on the canvas.
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
break;
}
// The placeholder image and its data go to AddImageBorder by ref and are then selected, so the
// HTML properties become the active item.
AddImageBorder(htmlTmp, ref widgetData);
ClickSomeWidget(htmlTmp);
IsHiddenResources = true;
IsHiddenButton = true;

break;
//屏蔽主动插入视频媒体
case MediaTypeEnum.VideoDvb:
IsHiddenResources = true;
IsHiddenButton = true;
break;
// Rich text passes false as the second SetMediaLayout argument, as colorful text does. All other
// layout-computing cases pass true.
case MediaTypeEnum.RICH_TEXT:
widgetData = new WidgetData();

if (layout == null)
{
SetMediaLayout(widgetData.layout, false, isNew, !isNew);
}
else
{
widgetData.layout = layout;
// With a supplied layout, the position and size limits are derived from the screen. Example:
// screen 1920×1080 and box 400×200 give XMax 1520, YMax 880, WMax 1920 and HMax 1080.
widgetData.layout.XMax = Convert.ToInt32(widgetData.layout.screenWidth - Convert.ToInt32(widgetData.layout.width));
widgetData.layout.YMax = Convert.ToInt32(widgetData.layout.screenHeight - Convert.ToInt32(widgetData.layout.height));
widgetData.layout.WMax = Convert.ToInt32(widgetData.layout.screenWidth - 0);
widgetData.layout.HMax = Convert.ToInt32(widgetData.layout.screenHeight - 0);
}
widgetData.name = ResourceDictionaryManager.GetResource("UC_MediaTextAttribute_Text").ToString();
widgetData.type = MediaTypeEnum.RICH_TEXT.ToString();
RichTextInfo metadataTmp = new RichTextInfo(ResourceDictionaryManager.GetResource("UC_PlaylistEdit_TextDefault").ToString());
widgetData.metadata = metadataTmp;
widgetData.zOrder = GetZorderList(1) + 1;
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长
widgetData.repeatCount = 1;
widgetData.filesize = 1024;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
// The new text widget takes the current TempFold value.
widgetData.Fold = TempFold;
metadataTmp.IsLoadingInfo = false;
AddWidgetData(widgetData);
//创建媒体接口数据模型对象
var textTmp = AddRichText(widgetData, selectedSceneListItem.OwnCanvas);
ClickSomeWidget(textTmp);
// The drawn text control's child is passed on as a FormatedText. If the child is some other type,
// the as cast yields null.
CheckRichTextInputStatus(textTmp.Child as FormatedText);
IsHiddenResources = true;
IsHiddenButton = true;
break;
// Clock, RSS, weather, real-time, colorful text and countdown cases always call SetMediaLayout and
// ignore any supplied layout.
case MediaTypeEnum.ANALOG_CLOCK:
widgetData = new WidgetData();
SetMediaLayout(widgetData.layout, true, isNew, !isNew);
widgetData.name = ResourceDictionaryManager.GetResource("Media_AnalogClock").ToString();
widgetData.type = MediaTypeEnum.ANALOG_CLOCK.ToString();
AnalogClock widgetModelTmp = new AnalogClock();
widgetData.metadata = widgetModelTmp;
// Both the date and text parts of the analog clock start with Arial as the only font family.
widgetModelTmp.Date.TextAttributes.Font.Family = new System.Collections.ObjectModel.ObservableCollection<string>() { "Arial" };
widgetModelTmp.Text.TextAttributes.Font.Family = new System.Collections.ObjectModel.ObservableCollection<string>() { "Arial" };
// Weekday names are localized and ordered Sunday to Saturday, so index 0 is Sunday. The digital
// clock below uses the same order.
widgetModelTmp.Date.WeekTemplates = new System.Collections.ObjectModel.ObservableCollection<string>()
{
ResourceDictionaryManager.GetResource("Sunday"),
ResourceDictionaryManager.GetResource("Monday"),
ResourceDictionaryManager.GetResource("Tuesday"),
ResourceDictionaryManager.GetResource("Wednesday"),
ResourceDictionaryManager.GetResource("Thursday"),
ResourceDictionaryManager.GetResource("Friday"),
ResourceDictionaryManager.GetResource("Saturday")
};

widgetData.zOrder = GetZorderList(1) + 1;
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长
widgetData.repeatCount = 1;
widgetData.filesize = 1024;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);      break;
}
var clockTmp = AddAnalogClock(widgetData, selectedSceneListItem.OwnCanvas);
ClickSomeWidget(clockTmp);
IsHiddenResources = true;
IsHiddenButton = true;
break;
case MediaTypeEnum.DIGITAL_CLOCK:
widgetData = new WidgetData();
SetMediaLayout(widgetData.layout, true, isNew, !isNew);
widgetData.name = ResourceDictionaryManager.GetResource("CK_ClockMedia");
widgetData.type = MediaTypeEnum.DIGITAL_CLOCK.ToString();
DigitalClockContent widgetModelTmTmp = new DigitalClockContent();
widgetData.metadata = widgetModelTmTmp;
widgetModelTmTmp.WeekTemplates = new System.Collections.ObjectModel.ObservableCollection<string>()
{
ResourceDictionaryManager.GetResource("Sunday"),
ResourceDictionaryManager.GetResource("Monday"),
ResourceDictionaryManager.GetResource("Tuesday"),
ResourceDictionaryManager.GetResource("Wednesday"),
ResourceDictionaryManager.GetResource("Thursday"),
ResourceDictionaryManager.GetResource("Friday"),
ResourceDictionaryManager.GetResource("Saturday")
};
// The digital clock gets two suffix templates, the localized morning label first and the afternoon
// label second.
widgetModelTmTmp.SuffixTemplates = new System.Collections.ObjectModel.ObservableCollection<string>() {
ResourceDictionaryManager.GetResource("Morning"),
ResourceDictionaryManager.GetResource("Afternoon")
};
widgetModelTmTmp.TextAttributes.Font.Family = new System.Collections.ObjectModel.ObservableCollection<string>() { "Arial" };

widgetData.zOrder = GetZorderList(1) + 1;
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长
widgetData.repeatCount = 1;
widgetData.filesize = 1024;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);      break;
}
var clockTmps = AddDigitalClock(widgetData, selectedSceneListItem.OwnCanvas);
ClickSomeWidget(clockTmps);
IsHiddenResources = true;
IsHiddenButton = true;
break;
// RSS starts with a transparent background and a fixed default feed address as its data source.
case MediaTypeEnum.SIMPLE_RSS:
widgetData = new WidgetData();
SetMediaLayout(widgetData.layout, true, isNew, !isNew);
widgetData.name = ResourceDictionaryManager.GetResource("PLMRSS_Name");
widgetData.type = MediaTypeEnum.SIMPLE_RSS.ToString();
widgetData.backgroundColor = "#00000000";
widgetData.dataSource = "http://tech.qq.com/web/it/telerss.xml";
widgetData.metadata = new Evtavo.Platform.Model.JsonModel.Rss.RssMediaInfo();
widgetData.zOrder = GetZorderList(1) + 1;
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长
widgetData.repeatCount = 1;
widgetData.filesize = 1024;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);      break;
}
var rssTmp = AddSimpleRSS(widgetData, selectedSceneListItem.OwnCanvas);
ClickSomeWidget(rssTmp);
IsHiddenResources = true;
IsHiddenButton = true;
break;
// Weather metadata must have initRegularContents called after creation so its regular contents
// exist before the widget is registered.
case MediaTypeEnum.SIMPLE_WEATHER:
widgetData = new WidgetData();
SetMediaLayout(widgetData.layout, true, isNew, !isNew);
widgetData.name = ResourceDictionaryManager.GetResource("PlayList_Edit_weather");
widgetData.type = MediaTypeEnum.SIMPLE_WEATHER.ToString();
widgetData.backgroundColor = "#00000000";
widgetData.metadata = new Evtavo.Platform.Model.JsonModel.WeatherMedia.WeatherMediaInfo();
((Evtavo.Platform.Model.JsonModel.WeatherMedia.WeatherMediaInfo)widgetData.metadata).initRegularContents();
widgetData.zOrder = GetZorderList(1) + 1;
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长
widgetData.repeatCount = 1;
widgetData.filesize = 1024;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);      break;
}
var SimpleWeatherTmp = AddSimpleWeather(widgetData, selectedSceneListItem.OwnCanvas);
ClickSomeWidget(SimpleWeatherTmp);
IsHiddenResources = true;
IsHiddenButton = true;
break;

// Real-time media follows the same sequence as weather: create the metadata, initialise its
// regular contents, then register the widget.
case MediaTypeEnum.RT_MEDIA:
widgetData = new WidgetData();
SetMediaLayout(widgetData.layout, true, isNew, !isNew);
widgetData.name = ResourceDictionaryManager.GetResource("RT_MediaName");
widgetData.type = MediaTypeEnum.RT_MEDIA.ToString();
widgetData.backgroundColor = "#00000000";
widgetData.metadata = new Evtavo.Platform.Model.JsonModel.RealTimeMedia.RealTimeMediaInfo();
((Evtavo.Platform.Model.JsonModel.RealTimeMedia.RealTimeMediaInfo)widgetData.metadata).initRegularContents();
widgetData.zOrder = GetZorderList(1) + 1;
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长
widgetData.repeatCount = 1;
widgetData.filesize = 1024;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);      break;
}
var realTimeTmp = AddRealTimeMedia(widgetData, selectedSceneListItem.OwnCanvas);
ClickSomeWidget(realTimeTmp);
IsHiddenResources = true;
IsHiddenButton = true;
break;
// Colorful text starts with Arial as its only font. Its filesize is set after
// SetMediaInitialValue, unlike the other widget cases.
case MediaTypeEnum.COLORFUL_TEXT:
widgetData = new WidgetData();
SetMediaLayout(widgetData.layout, false, isNew, !isNew);
widgetData.name = ResourceDictionaryManager.GetResource("CololfulText");
widgetData.type = MediaTypeEnum.COLORFUL_TEXT.ToString();
widgetData.backgroundColor = "#00000000";
widgetData.metadata = new Evtavo.Platform.Model.JsonModel.ColorfulText.ColorfulTextMediaInfo();
var metadata = widgetData.metadata as Evtavo.Platform.Model.JsonModel.ColorfulText.ColorfulTextMediaInfo;
metadata.ContentInfo.TextProperty.Font.Family = new System.Collections.ObjectModel.ObservableCollection<string>() { "Arial" };
widgetData.zOrder = GetZorderList(1) + 1;
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长
widgetData.repeatCount = 1;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
widgetData.filesize = 1024;
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);      break;
}
var colofulText = AddColorfulTextMedia(widgetData, selectedSceneListItem.OwnCanvas);
ClickSomeWidget(colofulText);
IsHiddenResources = true;
IsHiddenButton = true;
break;
// The countdown keeps any units its metadata already has. Only a null Units list is replaced with
// four defaults, each with localized plural, singular and zero labels, for days, hours, minutes
// and seconds.
case MediaTypeEnum.COUNT_TIMER:
widgetData = new WidgetData();
SetMediaLayout(widgetData.layout, true, isNew, !isNew);
widgetData.name = ResourceDictionaryManager.GetResource("Timer");
widgetData.type = MediaTypeEnum.COUNT_TIMER.ToString();
widgetData.backgroundColor = "#00000000";
widgetData.metadata = new Evtavo.Platform.Model.JsonModel.CountDown.CountdownMediaInfo();
Evtavo.Platform.Model.JsonModel.CountDown.CountdownMediaInfo countdownMediaInfo = (Evtavo.Platform.Model.JsonModel.CountDown.CountdownMediaInfo)widgetData.metadata;
if (countdownMediaInfo.Units==null)
{
countdownMediaInfo.Units = new List<Evtavo.Platform.Model.JsonModel.CountDown.CDUnit>
{
new Evtavo.Platform.Model.JsonModel.CountDown.CDUnit()
{
  Name ="$Ud",
Plural= ResourceDictionaryManager.GetResource("UnitDays"),
Singular = ResourceDictionaryManager.GetResource("UnitDay"),
Zero = ResourceDictionaryManager.GetResource("UnitDayZero")
},new Evtavo.Platform.Model.JsonModel.CountDown.CDUnit()
{
  Name ="$UH",
Plural= ResourceDictionaryManager.GetResource("UnitHours"),
Singular = ResourceDictionaryManager.GetResource("UnitHour"),
Zero = ResourceDictionaryManager.GetResource("UnitHourZero")
},new Evtavo.Platform.Model.JsonModel.CountDown.CDUnit()
{
  Name ="$Um",
Plural= ResourceDictionaryManager.GetResource("UnitMins"),
Singular = ResourceDictionaryManager.GetResource("UnitMin"),
Zero = ResourceDictionaryManager.GetResource("UnitMinZero")
},new Evtavo.Platform.Model.JsonModel.CountDown.CDUnit()
{
  Name ="$Us",
Plural= ResourceDictionaryManager.GetResource("UnitSecs"),
Singular = ResourceDictionaryManager.GetResource("UnitSec"),
Zero = ResourceDictionaryManager.GetResource("UnitSecZero")
}
};
}
widgetData.zOrder = GetZorderList(1) + 1;
widgetData.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration", ProfileType.LocalUser)); //时长
widgetData.repeatCount = 1;
widgetData.filesize = 1024;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);      break;
}
var timerTmp = AddCountdownMedia(widgetData, selectedSceneListItem.OwnCanvas);
ClickSomeWidget(timerTmp);
IsHiddenResources = true;
IsHiddenButton = true;
break;
// The general window accepts all media types unless the screen is a long screen, where the cross
// filter applies. It sets isContainerWc, so the folder step runs afterwards.
case MediaTypeEnum.WidgetContainer:
//权重，获取当前所有区域的zOrder得到一个list，从此list中获取最高的一个数字+1
wcData = new WidgetContainerData();
wcData.WCtype = mediaType.ToString();
wcData.name = ResourceDictionaryManager.GetResource("GeneralWindow");
wcData.zOrder = zOrder == -1 ? GetZorderList(1) + 1 : zOrder;
if (layout == null)
{
SetMediaLayout(wcData.layout, true, isNew, !isNew);
}
else
{
wcData.layout = layout;
}
//判断区域数据是否添加成功
if (AddWidgetContanerData(wcData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
break;
}
contaier = AddWidgetContainer(wcData, iCanvas);
if (contaier == null)
{
break;
}
ClickSomeWidget(contaier);
FlushMediaNameList(wcData.uuid.ToString());
IsHiddenResources = false;
IsHiddenButton = false;
if (IsLongScreen)
{
CurrentFilter = CrossFilter;
}
else
{
CurrentFilter = AllFilter;
}
isContainerWc = true;
break;
// A fold is built from a shared default FoldModel. The first time, a two-part horizontal default
// is created and stored. Later calls take the stored default and give it a new uuid.
case MediaTypeEnum.WidgetContainerFold:
FoldModel foldModel = new FoldModel();
FoldModel temp = Evtavo.Platform.Global.DfValueManager.GetTheDfValue<Evtavo.Platform.Model.JsonModel.FoldModel>();
if (temp == null)
{
foldModel.Count = 2;
foldModel.Orientation = "HORIZONTAL";
Evtavo.Platform.Model.Data.LayoutBase layoutBase = new Evtavo.Platform.Model.Data.LayoutBase()
{
X=0,Y=0,Height=(int)playListModel.height,Width=(int)(playListModel.width/foldModel.Count)
};
foldModel.LayoutItems.Add(layoutBase);
foldModel.LayoutItems.Add(new Evtavo.Platform.Model.Data.LayoutBase()
{
X=layoutBase.Width,Y=0,Height=(int)playListModel.height,Width=(int)(playListModel.width-layoutBase.Width)
});
// Storing the default here means the next fold is built by the else branch instead of being
// rebuilt from the play list size.
Evtavo.Platform.Global.DfValueManager.InitTheDfValue<Evtavo.Platform.Model.JsonModel.FoldModel>(foldModel);
}
else
{
temp.uuid = Guid.NewGuid().ToString();
foldModel = temp;
}
wcData = new WidgetContainerData();
wcData.name = ResourceDictionaryManager.GetResource("Fold_Name");
// InitWidgetContainer receives the original layout argument, which may be null. A null result ends
// the case without selecting anything.
var container = InitWidgetContainer(wcData, selectedSceneListItem.OwnCanvas, layout,foldModel);
if (container == null)
{
break;
}
ClickSomeWidget(container);
IsHiddenResources = true;
IsHiddenButton = true;
break;
// The stream widget is built by InitWidgetDataByFilePath from the placeholder stream path. Any
// exception there or while loading the placeholder image shows UnsupportedFormat and returns.
case MediaTypeEnum.STREAM_MEDIA:
widgetData = new WidgetData();
var streamTmp = new System.Windows.Controls.Image();
try
{
widgetData = Evtavo.Platform.Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance()
.InitWidgetDataByFilePath(ConfigFileManager.PlaceholderSteamMediaPath, mediaType);

if (layout == null)
{
SetMediaLayout(widgetData.layout, true, isNew, !isNew);
}
else
{
widgetData.layout = layout;
}
streamTmp.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ConfigFileManager.PlaceholderSteamMediaPath, UriKind.RelativeOrAbsolute));
}
catch (Exception ex)
{
Views.View.WaitingBox.ShowResource("UnsupportedFormat", 5, 5);
return;
}
//将数据组合进添加项，
streamTmp.Tag = widgetData;
Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels.MediaInitialValue.SetMediaInitialValue(ref widgetData);
//判断媒体数据是否添加成功
widgetData.IsLoadingInfo = false;
// The localized name is set after SetMediaInitialValue, so it is not overwritten by the initial
// values.
widgetData.name = ResourceDictionaryManager.GetResource("Widget_Steaming");
if (AddWidgetData(widgetData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
break;
}
//查看当前是否在区域下的代码，是的话则和container绑定数据，否则直接给画布set数据
AddImageBorder(streamTmp, ref widgetData);
ClickSomeWidget(streamTmp);
IsHiddenResources = true;
IsHiddenButton = true;
break;
case MediaTypeEnum.HDMI:
 // A page may hold only one HDMI widget. The check covers widgets placed directly on the page and
 // widgets inside every container. A second attempt shows a tip and returns.
 if (SelectedSceneListItem.page.widgets.Any(x => x.type == "HDMI") || SelectedSceneListItem.page.widgetContainers.Any(x => x.contents.Widgets.Any(y => y.type == "HDMI")))
            {
                Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("TipText_HDMI_IN_tip").ToString(), 5, 5);
                return;
            }

            var HDMITemp = new System.Windows.Controls.Image();
            try
            {
                // HDMI uses the same placeholder-based build as the stream case, with the HDMI
                // placeholder path.
                widgetData = Evtavo.Platform.Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(ConfigFileManager.PlaceholderHDMI, mediaType);

                if (layout == null)
                {
                    SetMediaLayout(widgetData.layout, true, isNew, !isNew);
                }
                else
                {
                    widgetData.layout = layout;
                }
                HDMITemp.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ConfigFileManager.PlaceholderHDMI, UriKind.RelativeOrAbsolute));
            }
            catch (Exception ex)
            {
                Views.View.WaitingBox.ShowResource("UnsupportedFormat", 5, 5);
                return;
            }
            //将数据组合进添加项，
            HDMITemp.Tag = widgetData;
            widgetData.IsLoadingInfo = false;
            widgetData.name = "HDMI IN";
            // HDMI takes a fixed duration of 600 and a fixed name instead of the configured
            // default duration. SetMediaInitialValue is not called in this case.
            widgetData.duration =600;
            //判断媒体数据是否添加成功
            if (AddWidgetData(widgetData))
            {
                Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);             break;
            }
            //查看当前是否在区域下的代码，是的话则和container绑定数据，否则直接给画布set数据
            AddImageBorder(HDMITemp, ref widgetData);
            ClickSomeWidget(HDMITemp);
            IsHiddenResources = true;
            IsHiddenButton = true;
            break;
// The cross-line window is registered and drawn like the other containers. isContainerWc stays
// false, so no resource folder is loaded, and the panels stay hidden with the cross filter
// applied.
case MediaTypeEnum.CrossLineWidgetContainer:
//权重，获取当前所有区域的zOrder得到一个list，从此list中获取最高的一个数字+1
wcData = new WidgetContainerData();
wcData.WCtype = MediaTypeEnum.CrossLineWidgetContainer.ToString();
wcData.name = ResourceDictionaryManager.GetResource("GeneralWindow");
wcData.zOrder = zOrder == -1 ? GetZorderList(1) + 1 : zOrder;
if (layout == null)
{
SetMediaLayout(wcData.layout, isNew, !isNew, false);
}
else
{
wcData.layout = layout;
}
//判断区域数据是否添加成功
if (AddWidgetContanerData(wcData))
{
Views.View.WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_PlaylistManage_Error3").ToString(), 5, 5);
break;
}
contaier = AddWidgetContainer(wcData, iCanvas);
if (contaier == null)
{
break;
}
ClickSomeWidget(contaier);
FlushMediaNameList(wcData.uuid.ToString());
IsHiddenResources = true;
IsHiddenButton = true;
CurrentFilter = CrossFilter;
break;

//目前全屏不支持的媒体类型
case MediaTypeEnum.Chart: break;
// These types, together with Chart and any value without a case, add nothing and show no message.
case MediaTypeEnum.TABLE: break;
case MediaTypeEnum.Newsflash: break;
case MediaTypeEnum.VDVideo: break;
case MediaTypeEnum.Notice: break;
case MediaTypeEnum.EWS: break;
case MediaTypeEnum.AUDIO: break;
case MediaTypeEnum.NormalView: break;
case MediaTypeEnum.SingleLineTxt: break;
case MediaTypeEnum.MultiLineTxt: break;
case MediaTypeEnum.SingleLineElectronicText: break;
case MediaTypeEnum.MultiLineElectronicText: break;
case MediaTypeEnum.TVDD: break;
case MediaTypeEnum.Shipping: break;
default: break;
}

// This runs only after a picture, video or document group, or a general window, was registered and
// drawn successfully.
if (isContainerWc)
{
//获取用户路径设置，路径有设置就加载此路径下资源文件并写进配置项，没有弹出对话框进行选择
string path = ConfigFileManager.GetValueByKey("ResourcesPath",ProfileType.LocalUser);
// A saved ResourcesPath is loaded straight away without asking the user. An empty or missing
// setting opens the folder dialog instead.
if (!string.IsNullOrEmpty(path))
{
uc_WcViewModel.CurrentPath = path;
LoadCurrentDirectoryFiles(path);
}
else
{
// The dialog is disposed by the using block. Cancelling it leaves the path setting empty, so the
// dialog opens again on the next container added.
using (System.Windows.Forms.FolderBrowserDialog FolderBrowser = new System.Windows.Forms.FolderBrowserDialog())
{
//标签
FolderBrowser.Description = "";
//当前未选中才弹出选择框
System.Windows.Forms.DialogResult result = FolderBrowser.ShowDialog();
if (result == System.Windows.Forms.DialogResult.OK)
{
SelectPathTemp = FolderBrowser.SelectedPath;
// SelectPathTemp is kept even when uc_WcViewModel is null, but the files are loaded and the path
// saved only when the view model exists.
if (uc_WcViewModel != null)
{
uc_WcViewModel.CurrentPath = SelectPathTemp;
LoadCurrentDirectoryFiles(SelectPathTemp);
ConfigFileManager.SetKeyAndValue("ResourcesPath", SelectPathTemp, ProfileType.LocalUser);
}
}
}
}
}


}
}
}
