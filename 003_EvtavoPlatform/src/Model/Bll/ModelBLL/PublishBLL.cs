/*
 * Turns edited playlists and schedules into the set of JSON files a player reads, and puts their
 * media in place on disk. The singleton first rewrites widgets that cannot be shipped as they are:
 * rich text and colorful text become pre-rendered image groups, and very wide videos become
 * placeholder text. It then walks every scene and container to build media descriptors, copying
 * files into PersonalFolder\Media under MD5-based names. Finally ConvertToJSONFile writes the
 * constraints, playlist, play solution, relation and plan list files, in that order. A separate
 * video path probes each video through one shared VideoThriftHelper and transcodes those that fail
 * the probe or are too large, reusing earlier outputs named by source MD5 and target size. Static
 * fields carry the progress counters, current file name and waiting box between the conversion
 * loops and the progress callback registered in GetInstance, and activeClose lets CutCovertT stop
 * a long-screen conversion.
 */
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Helper.ThriftHelper;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Log.LogForNet;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.JsonModel.ColorfulText;
using Evtavo.Platform.Model.JsonModel.Table;
using Evtavo.Platform.Source;
using Evtavo.Platform.Source.Bll.Convert;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Windows.Threading;
using FileInfo = Evtavo.Platform.DAL.Player.Access.PlaySolution.FileInfo;

namespace Evtavo.Platform.Model.Bll.ModelBLL
{
    /// <summary>
    /// Only one instance exists, obtained through GetInstance. Its instance fields (IsConvert1080,
    /// ItemType, activeClose, Not1080, the MD5 cache) therefore act as process-wide settings: a
    /// value one caller sets is still in place for the next caller.
    /// </summary>
    public class PublishBLL
    {

        /// <summary>
        /// Name of the video now being transcoded. The conversion loops set it and the progress
        /// callback reads it. The callback shortens it in place, so it stays shortened until the
        /// next queued item overwrites it.
        /// </summary>
        private static string CurrtenFileName = "";
        /// <summary>
        /// Output path of the latest long-screen H265 conversion. It is set just before that
        /// converter starts, so CutCovertT can pass the file being written to its caller after
        /// killing the process.
        /// </summary>
        private static string DxFileFullPathTemp = "";

        /// <summary>
        /// Converter client created once in GetInstance. Every probe, conversion and kill call in
        /// this class goes through this one object.
        /// </summary>
        private static VideoThriftHelper VideoHelper;
        /// <summary>
        /// Waiting box that ConvertVideo fills through its out argument. The progress callback
        /// writes into it only while it is non-null.
        /// </summary>
        private static WaitingBox ShowBox;
        /// <summary>
        /// FileCount and CurCount form the "n of m" part of the progress text. FileCount is the
        /// number of videos queued in the current run, and CurCount is the 1-based position of the
        /// one being converted.
        /// </summary>
        private static int FileCount;
        private static int CurCount;

        /// <summary>
        /// Selects long-screen sizing and the H265 rules in both conversion loops. Each
        /// VideoConvert entry point sets it before calling into them, so it holds whatever the
        /// latest caller chose.
        /// </summary>
        private bool _isLongScreen { get; set; } = false;

        /// <summary>
        /// Abort flag for long-screen conversion. CutCovertT sets it; VideoConvert checks it before
        /// starting, and ConverVideoUpstage checks it around every probe and conversion. No member
        /// of this class sets it back to false.
        /// </summary>
        public bool activeClose = false;

        /// <summary>
        /// When true, videos reported as HD are queued for transcoding and every media name
        /// produced gets a For1080 suffix before its extension. The publish collectors strip that
        /// suffix again when they derive a descriptor's md5.
        /// </summary>
        public bool IsConvert1080 { get; set; } = false;

        /// <summary>
        /// Maps a source or converted file path to its MD5 and lives as long as the singleton.
        /// Entries are added only when the key is absent, so repeated paths never make Add throw.
        /// </summary>
        private Dictionary<string, string> FilePathAndMD5Dic { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Private so that instances come only from GetInstance.
        /// </summary>
        private PublishBLL()
        {

        }

        /// <summary>
        /// Returns the lazily created singleton. The first call also creates the converter client
        /// and attaches the progress callback through TaskAsyncHelper.RunAsync. Later calls return
        /// the same object and touch neither.
        /// </summary>
        public static PublishBLL GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PublishBLL();
                // The value 15500 is passed to the helper's constructor unchanged.
                VideoHelper = new VideoThriftHelper(15500);
                // The progress handler turns each result from the converter into text for the
                // shared waiting box, using the static counters and file name set by the
                // conversion loops.
                TaskAsyncHelper.RunAsync(() =>
                {

                    VideoHelper.ResultModelAction = r =>
                    {
                        // Progress that arrives while no waiting box has been assigned is dropped.
                        if (ShowBox != null)
                        {
                            ShowBox.IsChangedSize = true;
                            if (!string.IsNullOrWhiteSpace(CurrtenFileName))
                            {
                                // Names longer than 15 characters are cut to 13 characters plus
                                // three dots. A 20-character name becomes 16 characters. Count()
                                // here is the LINQ character count of the string.
                                if (CurrtenFileName.Count() > 15)
                                {
                                    CurrtenFileName = CurrtenFileName.Substring(0, 13) + "...";
                                }
                            }
                            // Builds "prefix CurCount middle FileCount suffix", a line break, the
                            // file name, then the progress label and r.Data followed by a percent
                            // sign and a closing resource. Every fixed part comes from the
                            // resource dictionary, so the text follows the UI language.
                            string tipText = string.Format("{0}{1}{2}{3}{4}\r\n{5},{6}{7}%{8}", ResourceDictionaryManager.GetResource("VideoConvert_tip11"), CurCount, ResourceDictionaryManager.GetResource("VideoConvert_tip22"), FileCount, ResourceDictionaryManager.GetResource("VideoConvert_tip33"), CurrtenFileName, ResourceDictionaryManager.GetResource("VideoConvert_Progress"), r.Data, ResourceDictionaryManager.GetResource("EndOfComplete"));
                            ShowBox.SetRunTimeText(tipText);
                        }
                    };
                });
            }
            return _instance;
        }
        /// <summary>
        /// Backing field for GetInstance; null until the first call.
        /// </summary>
        private static PublishBLL _instance;

        /// <summary>
        /// Device category passed to every TryPlayDuration probe and tested in the converter
        /// choice. A value of 0 selects the H264 converters; any other value selects the H265 one,
        /// used only when the probe fails.
        /// </summary>
        public int ItemType { get; set; }

     
        /// <summary>
        /// Device type strings read only by VideoConvertV2. LimitVideoData matches each entry by
        /// substring.
        /// </summary>
        public List<string> onlineTypeList=new List<string>();


        /// <summary>
        /// Publishes one playlist and returns the path of its plan list file, or null if any write
        /// step failed. The model first passes through CheckTextToImage with a screen model of the
        /// playlist's own width and height and isView set. Only the returned model, a rewritten
        /// copy when conversions apply, is published.
        /// </summary>
        public string PublishPlaylist(PlayListData PlayListModel, bool isPreview, PlaylistEditViewType viewType = PlaylistEditViewType.Step1)
        {
            PlayListData playListModel = CheckTextToImage(PlayListModel, new ScreenProtoModel() { Width = (int)PlayListModel.width, Height = (int)PlayListModel.height }, viewType, true);
            // For a preview, each scene's constraints are replaced so the scene plays regardless
            // of its real schedule.
            if (isPreview)
            {
                #region 预览播放单处理
                foreach (SceneData scene in playListModel.sceneItems)
                {
                    // One constraint spanning from the epoch to a far-future year, with a
                    // Quartz-style cron firing at midnight on all seven weekdays, replaces
                    // whatever the scene had.
                    scene.constraints = new List<Source.JsonModel.constraints> { new Source.JsonModel.constraints {
                            startTime = "1970-01-01T00:00:00Z+08:00",
                            endTime = "4012-01-01T24:00:00Z+08:00",
                            cron = new List<string>()
                            {"0 0 0 ? * 1,2,3,4,5,6,7"}
                        }
                    };
                }
                #endregion
            }
            
            List<FileInfo> mediaList = new List<FileInfo>();
            string constraintsFilePath;
            string playlistFilePath;
            string playSolutionFilePath;
            string playSolutionRelationFilePath;
            string planlistFilePath;
            int offset;
            // Writes the JSON set and fills mediaList with every source-to-target copy the plan
            // list relies on. From the out values, only the plan list path is used here.
            var jsonList = PublishPlaylist(playListModel, ref mediaList, out constraintsFilePath, out playlistFilePath, out playSolutionFilePath, out playSolutionRelationFilePath, out planlistFilePath, out offset);
            // Media copying happens only when something was collected. It runs through the UI
            // dispatcher because it is wrapped in a WaitingBox.
            if (mediaList.Count > 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
        {
                    WaitingBox.ShowCallBackResult(() =>
                    {
                        // Any failure while creating the folder or copying ends the loop without a
                        // message, and the plan list path is still returned.
                        try
                        {
                            // Each file lands in PersonalFolder\Media under the name stored in
                            // FileInfo.MD5, which in most collectors is the hash plus extension.
                            // Files already present are skipped, so repeated publishes reuse
                            // earlier copies.
                            string phoneMadeFolder = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                            if (!Directory.Exists(phoneMadeFolder))
                            {
                                Directory.CreateDirectory(phoneMadeFolder);
                            }
                            foreach (FileInfo f in mediaList)
                            {
                                string destFilePath = phoneMadeFolder + "\\" + f.MD5;
                                if (!File.Exists(destFilePath))
                                {
                                    FileManager.CopyFile(f.Path, phoneMadeFolder + "\\" + f.MD5);
                                }
                            }
                        }
                        catch (Exception) { }
                    }, ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideo"), "", "", i =>
                    {
                    });
            }));
            }
            // Null when the inner PublishPlaylist hit a failed write or an exception.
            return planlistFilePath;
        }
    

        /// <summary>
        /// 发布节目单
        /// </summary>
        /// <param name="scheduleModel"></param>
        public string PublishPlaylistList(ScheduleData scheduleModel)
        {
            // Thin wrapper over the full overload. It lets the overload load the schedule's
            // playlists and bottom playlist by name, and keeps only the plan list path, which is
            // null on failure.
            List<FileInfo> mediaList = new List<FileInfo>();
            string constraintsFilePath;
            string playlistFilePath;
            string playSolutionFilePath;
            string playSolutionRelationFilePath;
            string planlistFilePath;
            int offset;
            // The initial value does not matter; the callee assigns every out parameter.
            Playlist bottom = null;
            var jsonList = PublishPlaylistList(ref mediaList, scheduleModel, out constraintsFilePath, out playlistFilePath, out playSolutionFilePath, out playSolutionRelationFilePath, out planlistFilePath, out offset, out bottom);
            return planlistFilePath;
        }

        /// <summary>
        /// Returns a playlist ready for preview or publishing. The input is deep-copied by a JSON
        /// round trip and the copy is rewritten. The caller's own object comes back only when the
        /// size, long-screen and USB test further down fails.
        /// </summary>
        public PlayListData CheckTextToImage(PlayListData playListModel, ScreenProtoModel sc = null, PlaylistEditViewType viewType = PlaylistEditViewType.Step1, bool isView = false, bool isUDiskPlay = false)
        {
            PlayListData returnPlayListData = null;
            // Read once per call. Mode "T" combined with text antialiasing keeps a rich text
            // widget as text instead of turning it into images.
            string softwareMode = ConfigFileManager.GetValueByKey("SoftwareMode");
            // The serialize-then-deserialize round trip yields an independent object graph, so the
            // widget rewrites below leave the caller's model untouched.
            var json = JsonConvert.iJsonConvert.SerializeObject(playListModel);
            returnPlayListData = JsonConvert.iJsonConvert.DeserializeObject<PlayListData>(json);
            // These three properties are assigned to the copy explicitly after the round trip.
            returnPlayListData.IsLongScreen = playListModel.IsLongScreen;
            returnPlayListData.ProgramModel = playListModel.ProgramModel;
            returnPlayListData.IsSuperWideScreen = playListModel.IsSuperWideScreen;
            // With isView, each video wider than 16384 is replaced by a placeholder text widget.
            if (isView)
            {
                foreach (SceneData scene in returnPlayListData.sceneItems)
                {
                    // Presence checks only. The loops below select every matching widget again, in
                    // both the page and its containers.
                    WidgetData videoWidget = scene.page.widgets.FirstOrDefault(x => x.type == MediaTypeEnum.VIDEO.ToString());
                    WidgetData videoWidget2 = null;
                    foreach (WidgetContainerData w in scene.page.widgetContainers)
                    {
                        videoWidget2 = w.contents.Widgets.FirstOrDefault(x => x.type == MediaTypeEnum.VIDEO.ToString());
                        if (videoWidget2 != null) break;
                    }
                    if (videoWidget != null || videoWidget2 != null)
                    {
                        foreach (WidgetData item in scene.page.widgets.Where(x => x.type == MediaTypeEnum.VIDEO.ToString()))
                        {
                            int w = 0;
                            // Widths that do not parse as integers are left alone.
                            if (Int32.TryParse(item.layout.width, out w))
                            {
                                if (w > 16384)
                                {
                                    // A foreach iteration variable is read-only and cannot be
                                    // passed by ref, hence the local. The widget object itself is
                                    // changed in place, so the copy's list sees the change.
                                    WidgetData widget = item;
                                    VideoToText(ref widget);
                                }
                            }
                        }
                        foreach (WidgetContainerData cont in scene.page.widgetContainers)
                        {
                            foreach (WidgetData item in cont.contents.Widgets.Where(x => x.type == MediaTypeEnum.VIDEO.ToString()))
                            {
                                int w = 0;
                                if (Int32.TryParse(item.layout.width, out w))
                                {
                                    if (w > 16384)
                                    {
                                        WidgetData widget = item;
                                        VideoToText(ref widget);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Image conversion runs when the playlist matches the given screen size, is a long
            // screen, or is for USB playback. For example, a 1920x1080 playlist with sc set to
            // 1920x1080 qualifies; with sc null it qualifies only as a long screen or for USB
            // playback.
            if ((sc != null && playListModel.width == sc.Width && playListModel.height == sc.Height) || playListModel.IsLongScreen || isUDiskPlay)
            {
                foreach (SceneData scene in returnPlayListData.sceneItems)
                {
                    #region 文本图片播放单处理
                    //该场景是否有文本图片素材
                    WidgetData texttosvgWidget = scene.page.widgets.FirstOrDefault(x => x.type == MediaTypeEnum.Text.ToString());
                    WidgetData texttosvgWidget2 = null;
                    foreach (WidgetContainerData w in scene.page.widgetContainers)
                    {
                        texttosvgWidget2 = w.contents.Widgets.FirstOrDefault(x => x.type == MediaTypeEnum.Text.ToString());
                        if (texttosvgWidget2 != null) break;
                    }
                    if (texttosvgWidget != null || texttosvgWidget2 != null)
                    {
                        foreach (WidgetData item in scene.page.widgets.Where(x => x.type == MediaTypeEnum.Text.ToString()))
                        {
                            RichTextInfo data = new RichTextInfo();
                            // Metadata arrives either already typed or as a JSON string that has
                            // to be deserialized first.
                            if (!(item.metadata is RichTextInfo))
                                data = iJsonConvert.DeserializeObject<RichTextInfo>(item.metadata.ToString());
                            else
                                data = (RichTextInfo)item.metadata;

                            if (softwareMode == "T" && data.TextAntialiasing)
                                continue;
                            WidgetData textWidget = item;
                            // Converts the widget in place. ConvertToPicGroup returns false for
                            // scrolling text, text with no visible run, or a missing rendered PNG,
                            // and in those cases the widget stays rich text.
                            ConvertToPicGroup(ref textWidget);
                        }
                        foreach (WidgetContainerData cont in scene.page.widgetContainers)
                        {
                            // Folded containers keep their text widgets, except in long-screen
                            // playlists.
                            if (cont.Fold != null && !playListModel.IsLongScreen) continue;
                            foreach (WidgetData item in cont.contents.Widgets.Where(x => x.type == MediaTypeEnum.Text.ToString()))
                            {
                                RichTextInfo data = new RichTextInfo();
                                if (!(item.metadata is RichTextInfo))
                                    data = iJsonConvert.DeserializeObject<RichTextInfo>(item.metadata.ToString());
                                else
                                    data = (RichTextInfo)item.metadata;
                                if (softwareMode == "T" && data.TextAntialiasing)
                                    continue;
                                WidgetData textWidget = item;
                                ConvertToPicGroup(ref textWidget);
                            }
                        }
                    }
                    #endregion
                    #region 炫彩字播放单处理
                    //该场景是否有炫彩字素材
                    WidgetData colorful = scene.page.widgets.FirstOrDefault(x => x.type == MediaTypeEnum.COLORFUL_TEXT.ToString());
                    WidgetData colorful2 = null;
                    foreach (WidgetContainerData w in scene.page.widgetContainers)
                    {
                        colorful2 = w.contents.Widgets.FirstOrDefault(x => x.type == MediaTypeEnum.COLORFUL_TEXT.ToString());
                        if (colorful2 != null) break;
                    }
                    // Colorful text goes through the same rewrite. Unlike plain text, folded
                    // containers are skipped even in long-screen playlists.
                    if (colorful != null || colorful2 != null)
                    {
                        foreach (WidgetData item in scene.page.widgets.Where(x => x.type == MediaTypeEnum.COLORFUL_TEXT.ToString()))
                        {
                            WidgetData colorfulWidget = item;
                            ConvertColorfulTextToPicGroup(ref colorfulWidget);
                        }
                        foreach (WidgetContainerData cont in scene.page.widgetContainers)
                        {
                            if (cont.Fold != null) continue;
                            foreach (WidgetData item in cont.contents.Widgets.Where(x => x.type == MediaTypeEnum.COLORFUL_TEXT.ToString()))
                            {
                                WidgetData colorfulWidget = item;
                                ConvertColorfulTextToPicGroup(ref colorfulWidget);
                            }
                        }
                    }
                    #endregion
                }
                // Returns the rewritten copy.
                return returnPlayListData;
            }
            else
            {
                // The caller's own object, not a copy.
                return playListModel;
            }
        }

        /// <summary>
        /// Turns the widget into a static ARCH_TEXT widget that shows a fixed red message, centred,
        /// at font size 92. The uuid and layout are kept. The source paths are cleared, so the
        /// publish collectors, which need a source path, ship no media file for it.
        /// </summary>
        private bool VideoToText(ref WidgetData Data)
        {
            RichTextInfo rText = new RichTextInfo();
            Data.AudioGroup = "";
            Data.backgroundColor = "#00FFFFFF";
            Data.backgroundDrawable = "";
            Data.backgroundMusic = "";
            Data.name = "文本";
            Data.type = "ARCH_TEXT";
            Data.filesize = 1024;
            Data.originalDataSource = "";
            Data.dataSource = "";
            Data.enable = true;
            Data.duration = 10000000000;
            Data.repeatCount = 1;
            Data.uuid = Data.uuid;

            rText.ItemSource = "";
            rText.LetterSpacing = "0px";
            rText.LineSpacing = "0px";
            rText.VerTextAlignment = "CENTER";
            rText.HorTextAlignment = "CENTER";
            rText.RichText = "";

            Source.JsonModel.RichText.Paragraph paragraph = new Source.JsonModel.RichText.Paragraph();
            paragraph.VerticalAlignment = "CENTER";
            paragraph.HorizontalAlignment = "CENTER";
            paragraph.BackgroundColor = "#00FFFFFF";
            paragraph.LineSpacing = 0.0f;
            paragraph.LetterSpacing = 0;
            Seg seg = new Source.JsonModel.RichText.Seg();
            seg.AttributeKey = 0;
            seg.Content = "不支持预览";

            Line line = new Source.JsonModel.RichText.Line();
            line.Segs.Add(seg);
            paragraph.Lines.Add(line);
            rText.Content.Paragraphs.Add(paragraph);
            // STATIC display style, so no page-switch or scroll attributes have to be filled in.
            rText.Content.DisplayStyle.Type = SwitchingType.STATIC;
            // Key 0 matches seg.AttributeKey above, which links the single segment to this red
            // 92-point style.
            TextAttribute textAttribute = new TextAttribute();
            textAttribute.Key = 0;
            TextProperty property = new TextProperty();
            property.BackgroundColor = "#00000000";
            property.TextColor = "#FFFF0000";
            CustomFont font = new CustomFont();
            font.Family = new System.Collections.ObjectModel.ObservableCollection<string> { "Microsoft YaHei" };
            font.Size = 92;
            font.IsUnderline = false;
            property.Font = font;
            property.ShadowEnable = false;
            property.ShadowRadius = 10;
            property.ShadowDx = 2;
            property.ShadowDy = 2;
            property.ShadowColor = "#00000000";
            property.StrokeEnable = false;
            property.StrokeWidth = 0;
            property.LetterSpacing = 0;
            textAttribute.TextInfo = property;

            // The same message and style as a WPF FlowDocument. This is the form CheckRunIsNull
            // parses, so the placeholder counts as visible text there.
            rText.RichText = "<FlowDocument FontFamily=\"Microsoft YaHei\" FontSize=\"92\" Foreground=\"#FFFF0000\" Background=\"#00FFFFFF\" TextAlignment=\"Center\" LineHeight=\"1\" PagePadding=\"5,0,5,0\" AllowDrop=\"True\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><Paragraph TextAlignment=\"Center\" FontFamily=\"Microsoft YaHei\" FontSize=\"12\" Foreground=\"#FFFF0000\"><Run FontSize=\"92\" Foreground=\"#FFFF0000\" Background=\"#00000000\" xml:lang=\"zh-cn\">不支持预览</Run></Paragraph></FlowDocument>";
            rText.Content.TextAttributes.Add(textAttribute);
            rText.Content.AutoPaging = true;

            Data.metadata = rText;

            return true;
        }
        /// <summary>
        /// For the edit steps listed below, the model is returned as is. In any other view a JSON
        /// copy is made, and every table widget in it outside folded containers is replaced by
        /// placeholder text through ChangeTableToTextMedia.
        /// </summary>
        private PlayListData CheckTableMedie(PlayListData playListModel, ScreenProtoModel sc, PlaylistEditViewType viewType = PlaylistEditViewType.Step1)
        {
            switch (viewType)
            {
                case PlaylistEditViewType.Step4:
                case PlaylistEditViewType.Step5:
                case PlaylistEditViewType.ScheduleEdit:
                case PlaylistEditViewType.PlayListManager:
                    return playListModel;
                default: break;
            }
            PlayListData returnPlayListData = null;
            var json = JsonConvert.iJsonConvert.SerializeObject(playListModel);
            returnPlayListData = JsonConvert.iJsonConvert.DeserializeObject<PlayListData>(json);
            foreach (SceneData scene in returnPlayListData.sceneItems)
            {
                //该场景是否有表格素材
                var tableWidget = scene.page.widgets.FirstOrDefault(x => x.type == MediaTypeEnum.TABLE.ToString());
                WidgetData tableWidget2 = null;
                foreach (var w in scene.page.widgetContainers)
                {
                    tableWidget2 = w.contents.Widgets.FirstOrDefault(x => x.type == MediaTypeEnum.TABLE.ToString());
                    if (tableWidget2 != null) break;
                }
                if (tableWidget != null || tableWidget2 != null)
                {
                    foreach (WidgetData item in scene.page.widgets.Where(x => x.type == MediaTypeEnum.TABLE.ToString()))
                    {
                        WidgetData tableItem = item;
                        ChangeTableToTextMedia(ref tableItem);
                    }
                    foreach (WidgetContainerData cont in scene.page.widgetContainers)
                    {
                        if (cont.Fold != null) continue;
                        foreach (WidgetData item in cont.contents.Widgets.Where(x => x.type == MediaTypeEnum.TABLE.ToString()))
                        {
                            WidgetData tableItem = item;
                            ChangeTableToTextMedia(ref tableItem);
                        }
                    }
                }
            }
            return returnPlayListData;
        }

        /// <summary>
        /// Same rewrite as VideoToText, with two differences. The message is the localized text
        /// under the PlaycorePreviewNotSupported key at font size 14, and RichText stays empty
        /// because no FlowDocument is built.
        /// </summary>
        private bool ChangeTableToTextMedia(ref WidgetData Data)
        {
            string pngPath = System.IO.Path.Combine(ConfigFileManager.TextImagePath, Data.uuid.ToString() + ".png");
            TableContent oData = new TableContent();
            if (!(Data.metadata is TableContent))
                oData = iJsonConvert.DeserializeObject<TableContent>(Data.metadata.ToString());
            else
                oData = (TableContent)Data.metadata;
            OfficeData ret = new OfficeData();
            RichTextInfo rText = new RichTextInfo();
            Data.AudioGroup = "";
            Data.backgroundColor = "#00FFFFFF";
            Data.backgroundDrawable = "";
            Data.backgroundMusic = "";
            Data.name = "文本";
            Data.type = "ARCH_TEXT";
            Data.filesize = 1024;
            Data.originalDataSource = "";
            Data.dataSource = "";
            Data.enable = true;
            Data.duration = 10000000000;
            Data.repeatCount = 1;
            Data.uuid = Data.uuid;

            rText.ItemSource = "";
            rText.LetterSpacing = "0px";
            rText.LineSpacing = "0px";
            rText.VerTextAlignment = "CENTER";
            rText.HorTextAlignment = "CENTER";
            rText.RichText = "";

            Source.JsonModel.RichText.Paragraph paragraph = new Source.JsonModel.RichText.Paragraph();
            paragraph.VerticalAlignment = "CENTER";
            paragraph.HorizontalAlignment = "CENTER";
            paragraph.BackgroundColor = "#00FFFFFF";
            paragraph.LineSpacing = 0.0f;
            paragraph.LetterSpacing = 0;
            Seg seg = new Source.JsonModel.RichText.Seg();
            seg.AttributeKey = 0;
            seg.Content = ResourceDictionaryManager.GetResource("PlaycorePreviewNotSupported");

            Line line = new Source.JsonModel.RichText.Line();
            line.Segs.Add(seg);
            paragraph.Lines.Add(line);
            rText.Content.Paragraphs.Add(paragraph);
            rText.Content.DisplayStyle.Type = SwitchingType.STATIC;
            TextAttribute textAttribute = new TextAttribute();
            textAttribute.Key = 0;
            TextProperty property = new TextProperty();
            property.BackgroundColor = "#00000000";
            property.TextColor = "#FFFF0000";
            CustomFont font = new CustomFont();
            font.Family = new System.Collections.ObjectModel.ObservableCollection<string> { "Microsoft YaHei" };
            font.Size = 14;
            font.IsUnderline = false;
            property.Font = font;
            property.ShadowEnable = false;
            property.ShadowRadius = 10;
            property.ShadowDx = 2;
            property.ShadowDy = 2;
            property.ShadowColor = "#00000000";
            property.StrokeEnable = false;
            property.StrokeWidth = 0;
            property.LetterSpacing = 0;
            textAttribute.TextInfo = property;
            rText.Content.TextAttributes.Add(textAttribute);
            rText.Content.AutoPaging = true;

            Data.metadata = rText;

            return true;
        }

        /// <summary>
        /// Replaces a colorful text widget with an OfficeControl holding one pre-rendered image. It
        /// needs a PNG named after the widget uuid in TempFilePath. Scrolling text and a missing
        /// PNG return false and leave the widget unchanged.
        /// </summary>
        private bool ConvertColorfulTextToPicGroup(ref WidgetData data)
        {
            string svgPath = System.IO.Path.Combine(ConfigFileManager.TempFilePath, data.uuid.ToString() + ".png");
            ColorfulTextMediaInfo cData = new ColorfulTextMediaInfo();
            if (!(data.metadata is ColorfulTextMediaInfo))
                cData = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(data.metadata.ToString());
            else
                cData = (ColorfulTextMediaInfo)data.metadata;
            // Scrolling text is not converted and stays colorful text.
            if (cData.ContentInfo.Type == "SCROLL")
            {
                return false;
            }
            OfficeData ret = new OfficeData();
            ret.ImagePaths?.Clear();

            if (cData.ContentInfo.Type == "STATIC")
            {
                // Static text shows its single image for the widget's own duration. Other
                // non-scrolling types leave OnePageDuration at the OfficeData default.
                ret.OnePageDuration = data.duration;
            }
            if (!File.Exists(svgPath))
            {
                return false;
            }
            #region 转换为图片数据
            // The PNG is copied into TextImagePath\Temp, which is created if needed, and
            // ImagePaths refers to that copy. The publish collectors later hash and ship the Temp
            // file, not the original.
            string dirFilePath = System.IO.Path.Combine(ConfigFileManager.TextImagePath, "Temp", System.IO.Path.GetFileName(svgPath));
            string dirFilePath2 = System.IO.Path.Combine(ConfigFileManager.TextImagePath, "Temp");
            if (!Directory.Exists(dirFilePath2))
            {
                Directory.CreateDirectory(dirFilePath2);
            }
            File.Copy(svgPath, dirFilePath, true);
            ret.ImagePaths.Add(dirFilePath);
            string personFolder = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
            if (!Directory.Exists(personFolder))
            {
                Directory.CreateDirectory(personFolder);
            }
            // The media name is the hash of the copied PNG plus its extension. Copying it into
            // PersonalFolder\Media now means the file is already in place when the plan list is
            // written.
            string md5 = FileManager.GetMD5WithFilePath(dirFilePath) + System.IO.Path.GetExtension(dirFilePath);
            FileManager.CopyFile(dirFilePath, personFolder + "\\" + md5);
            data.type = MediaTypeEnum.OfficeControl.ToString();
            // Twinkle settings are carried over into OfficeData.
            ret.TwinkleAttributes = cData.ContentInfo.TwinkleAttributes;
            data.metadata = ret;
            #endregion
            return true;
        }
        /// <summary>
        /// Replaces a rich text widget with an OfficeControl whose ImagePaths list the text's
        /// pre-rendered pages. Page one is &lt;uuid&gt;.png in TextImagePath, and later pages are
        /// &lt;uuid&gt;1.png, &lt;uuid&gt;2.png and so on. Each page is copied into the Temp
        /// subfolder and into PersonalFolder\Media under its MD5. Returns false, with the widget
        /// unchanged, for scrolling text, text with no visible run, or a missing first PNG.
        /// </summary>
        private bool ConvertToPicGroup(ref WidgetData textWidgetData)
        {
            string svgPath = System.IO.Path.Combine(ConfigFileManager.TextImagePath, textWidgetData.uuid.ToString()+ ".png");
            RichTextInfo rData = new RichTextInfo();
            if (!(textWidgetData.metadata is RichTextInfo))
                rData = iJsonConvert.DeserializeObject<RichTextInfo>(textWidgetData.metadata.ToString());
            else
                rData = (RichTextInfo)textWidgetData.metadata;
            if (rData.Content.DisplayStyle.Type == SwitchingType.SCROLL)
            {
                return false;
            }
             OfficeData ret = new OfficeData();
            // A FlowDocument holding only blank runs counts as empty text, and nothing is
            // converted.
            Run run = CheckRunIsNull(rData.RichText);
            if (run == null)
            {
                ret.ImagePaths?.Clear();
                return false;
            }

            // Page-switching text keeps its per-page dwell time and entry animation in OfficeData.
            if (rData.Content.DisplayStyle.Type == SwitchingType.PAGE_SWITCH)
            {
                ret.OnePageDuration =(long)rData.Content.DisplayStyle.PageSwitchAttributes .RemainDuration;
                ret.InAnimationDuration = rData.Content.DisplayStyle.PageSwitchAttributes.InAnimation.duration;
                ret.InAnimationType = rData.Content.DisplayStyle.PageSwitchAttributes.InAnimation.type;
            }
            if (rData.Content.DisplayStyle.Type == SwitchingType.STATIC)
            {
                ret.OnePageDuration = textWidgetData.duration;
            }
            if (!File.Exists(svgPath))
            {
                return false;
            }
            #region 转换为图片数据
            // The Temp copy sits next to the PNG. File.Copy needs that Temp folder to exist
            // already, and this method does not create it.
            string dirFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(svgPath), "Temp", System.IO.Path.GetFileName(svgPath));
            File.Copy(svgPath, dirFilePath, true);
            ret.ImagePaths.Add(dirFilePath);
            string personFolder = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
            if (!Directory.Exists(personFolder))
            {
                Directory.CreateDirectory(personFolder);
            }
            string md5 = FileManager.GetMD5WithFilePath(dirFilePath) + System.IO.Path.GetExtension(dirFilePath);
            FileManager.CopyFile(dirFilePath, personFolder + "\\" + md5);

            // Scans numbered pages until the first gap. With uuid.png, uuid1.png and uuid2.png
            // present and uuid3.png missing, ImagePaths ends with three entries. The bound limits
            // the scan to 65534 extra pages.
            for (int i = 1; i < 65535; i++)
            {
                string mSVGPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(svgPath), System.IO.Path.GetFileNameWithoutExtension(svgPath) + i.ToString() + System.IO.Path.GetExtension(svgPath));
                string mDirFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(svgPath), "Temp", System.IO.Path.GetFileNameWithoutExtension(svgPath) + i.ToString() + System.IO.Path.GetExtension(svgPath));
                if (File.Exists(mSVGPath))
                {
                    File.Copy(mSVGPath, mDirFilePath, true);
                    ret.ImagePaths.Add(mDirFilePath);
                    FileManager.CopyFile(mDirFilePath, personFolder + "\\" + FileManager.GetMD5WithFilePath(mDirFilePath) + System.IO.Path.GetExtension(mDirFilePath));
                }
                else
                {
                    break;
                }
            }
            // Changing the type to OfficeControl routes the widget to the image branch of the
            // publish collectors.
            textWidgetData.type = MediaTypeEnum.OfficeControl.ToString();
            textWidgetData.metadata = ret;
            #endregion
            return true;
        }
        /// <summary>
        /// 检测文本是否有效
        /// </summary>
        /// <param name="textStr"></param>
        /// <returns></returns>
        public Run CheckRunIsNull(string textStr)
        {
            // Returns the first Run with non-whitespace text, or null when the string holds no
            // FlowDocument or every run is blank. textStr must not be null. The XAML is parsed
            // with XamlReader.Load, which throws on malformed markup.
            if (!textStr.Contains("<FlowDocument"))
            {
                return null;
            }
            MemoryStream ms1 = new MemoryStream(Encoding.UTF8.GetBytes(textStr));
            using (ms1)
            {
                FlowDocument flowDocountJG = (FlowDocument)XamlReader.Load(ms1);
                Run run = null; 
                if (flowDocountJG.Blocks != null)
                {
                    // The search covers top-level Paragraphs and Lists, and inside them direct
                    // Runs and Runs one Span deep. Runs in nested lists, tables, sections or
                    // deeper spans are not found.
                    foreach (var item2 in flowDocountJG.Blocks)
                    {
                        // List items are searched for Paragraph blocks only.
                        if (item2 is System.Windows.Documents.List)
                        {
                            foreach (ListItem listItem in ((System.Windows.Documents.List)item2).ListItems)
                            {
                                foreach (Block block in listItem.Blocks)
                                {
                                    if (block is System.Windows.Documents.Paragraph)
                                    {
                                        foreach (var item3 in ((System.Windows.Documents.Paragraph)block).Inlines)
                                        {
                                            if (item3 is Run)
                                            {
                                                if (!string.IsNullOrWhiteSpace(((Run)item3).Text))
                                                {
                                                    run = (Run)item3;
                                                    return run;
                                                }
                                            }
                                            else if (item3 is Span)
                                            {
                                                foreach (var item4 in ((Span)item3).Inlines)
                                                {
                                                    if (item4 is Run)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(((Run)item4).Text))
                                                        {
                                                            run = (Run)item4;
                                                            return run;
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                        if (item2 is System.Windows.Documents.Paragraph)
                        {
                            foreach (var item3 in ((System.Windows.Documents.Paragraph)item2).Inlines)
                            {
                                if (item3 is Run)
                                {
                                    if (!string.IsNullOrWhiteSpace(((Run)item3).Text))
                                    {
                                        run = (Run)item3;
                                        return run;
                                    }
                                }
                                else if (item3 is Span)
                                {
                                    foreach (var item4 in ((Span)item3).Inlines)
                                    {
                                        if (item4 is Run)
                                        {
                                            if (!string.IsNullOrWhiteSpace(((Run)item4).Text))
                                            {
                                                run = (Run)item4;
                                                return run;
                                            }
                                        }
                                    }
                                }

                            }
                        }

                    }
                }
                // Reached only when no visible run was found, so the result is null.
                return run;
            }
        }
        /// <summary>
        /// Passed to every ConvertToJSONFile created in this class as its RichTextCallback.
        /// </summary>
        public Action<RichTextInfo> RichtextAction { get; set; }
        /// <summary>
        /// Collects one playlist's media and writes its five JSON files. duList gets one descriptor
        /// (name, md5, size, type) per shipped file for the plan list, mediaList the matching copy
        /// entries, and offset the total file count including the JSON files. Returns the written
        /// files with their MD5s. On an exception every out value is null and offset is 0. A failed
        /// write step returns null with the earlier paths already set.
        /// </summary>
        public List<SolutionItemInfo> PublishPlaylist(PlayListData PlayListModel, ref List<FileInfo> mediaList,
            out string ConstraintsFilePath, out string PlaylistFilePath, out string PlaySolutionFilePath, out string PlaySolutionRelationFilePath, out string PlanlistFilePath, out int offset, InterruptData insertData = null)
        {
            try
            {
                ConstraintsFilePath = null;
                PlaylistFilePath = null;
                PlaySolutionFilePath = null;
                PlaySolutionRelationFilePath = null;
                PlanlistFilePath = null;
                offset = 0;
                List<string> audioJsonFileList = new List<string>();
                int filesnum = 0;
                ConvertToJSONFile jsConvert = new ConvertToJSONFile();
                jsConvert.RichTextCallback = RichtextAction;
                List<DesUnit> duList = new List<DesUnit>();
                // The caller's list is replaced, not appended to.
                mediaList = new List<FileInfo>();
                foreach (SceneData scene in PlayListModel.sceneItems)
                {
                    foreach (WidgetData item in scene.page.widgets)
                    {
                        // Text and colorful text that CheckTextToImage turned into images arrive
                        // here as OfficeControl widgets.
                        if (item.type == "OfficeControl")
                        {
                            // OfficeControl widgets must have a border, because its audio list is
                            // read without a null check.
                            ObservableCollection<AudioDetail> list3 = item.border.AudioListData.audioList;
                            foreach (AudioDetail audio in list3)
                            {
                                // Audio files are looked up by name under ConfigPath, and entries
                                // without a file are left out of both lists. A descriptor's md5 is
                                // the file name without its extension.
                                string tmpSourceFile = ConfigFileManager.ConfigPath + "\\" + audio.dataSource;
                                if (File.Exists(tmpSourceFile))
                                {
                                    string fileName = System.IO.Path.GetFileNameWithoutExtension(tmpSourceFile);
                                    long size = FileManager.GetFileSizeByFilePath(tmpSourceFile);
                                    duList.Add(new DesUnit { fileName = audio.dataSource, md5 = fileName, size = size, type = MediaTypeEnum.ADA_AUDIO_CFG.ToString() });
                                    mediaList.Add(new FileInfo(tmpSourceFile, audio.dataSource, size.ToString()));
                                    filesnum++;
                                }
                            }
                            //输出配置文件
                            string file7;
                            string file7guid;
                            // Writes the widget's audio list as its own JSON file and returns a
                            // group id, which is stored on the widget to link it to that file. An
                            // empty path means no file was written, so nothing is queued for the
                            // result list.
                            file7guid = jsConvert.WriteAudioList(out file7, item.border.AudioListData);
                            item.AudioGroup = file7guid;
                            if (file7 != "")
                                audioJsonFileList.Add(file7);
                            OfficeData iData = new OfficeData();
                            if (!(item.metadata is OfficeData))
                                iData = iJsonConvert.DeserializeObject<OfficeData>(item.metadata.ToString());
                            else
                                iData = (OfficeData)item.metadata;
                            // The head image and each existing page image become PICTURE
                            // descriptors named hash plus extension. This is the same name the
                            // converters used when copying them into PersonalFolder\Media, so
                            // descriptor and file match.
                            if (File.Exists(iData.HeadImagePath))
                            {
                                string returnMD5 = FileManager.GetMD5WithFilePath(iData.HeadImagePath);
                                string returnFileName = returnMD5 + System.IO.Path.GetExtension(iData.HeadImagePath);
                                long size=FileManager.GetFileSizeByFilePath(iData.HeadImagePath);
                                duList.Add(new DesUnit { fileName = returnFileName, md5 = returnMD5, size = size, type = "PICTURE" });
                                mediaList.Add(new FileInfo(iData.HeadImagePath, FileManager.GetMD5WithFilePath(iData.HeadImagePath) + System.IO.Path.GetExtension(iData.HeadImagePath), FileManager.GetFileSizeByFilePath(iData.HeadImagePath).ToString()));
                                 
                                filesnum++;
                            }
                            foreach (string imgPath in iData.ImagePaths)
                            {
                                if (!File.Exists(imgPath))
                                    continue;
                                string returnMD5 = FileManager.GetMD5WithFilePath(imgPath);
                                string returnFileName = returnMD5 + System.IO.Path.GetExtension(imgPath);
                                long size = FileManager.GetFileSizeByFilePath(imgPath);
                                duList.Add(new DesUnit { fileName = returnFileName, md5 = returnMD5, size = size, type = "PICTURE" });
                                mediaList.Add(new FileInfo(imgPath, FileManager.GetMD5WithFilePath(imgPath) + System.IO.Path.GetExtension(imgPath), FileManager.GetFileSizeByFilePath(imgPath).ToString()));
                                filesnum++;
                            }
                        }
                        else if (item.type == MediaTypeEnum.COLORFUL_TEXT.ToString())
                        {
                            
                            ColorfulTextMediaInfo cData = new ColorfulTextMediaInfo();
                            if (!(item.metadata is ColorfulTextMediaInfo))
                                cData = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(item.metadata.ToString());
                            else
                                cData = (ColorfulTextMediaInfo)item.metadata;
                            // Only texture effects need an extra file. The temp texture is copied
                            // into Media under the TexturePath name, which also serves as the
                            // descriptor name and, without its extension, as its md5.
                            if (cData.ContentInfo.TextProperty.EffectTypeInfo.EffectType == ColorfulTextEffectType.TEXTURE)
                            {
                                string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                                if (!Directory.Exists(destPhoneMade))
                                {
                                    Directory.CreateDirectory(destPhoneMade);
                                }
                                string sTexturePath = cData.ContentInfo.TextProperty.EffectTypeInfo.TempTexturePath;
                                string sTexturePath2 = cData.ContentInfo.TextProperty.EffectTypeInfo.TexturePath;
                                if (File.Exists(sTexturePath))
                                {
                                    FileManager.CopyFile(sTexturePath, destPhoneMade + "\\" + sTexturePath2);
                                    string fileName = System.IO.Path.GetFileNameWithoutExtension(sTexturePath2);
                                    long size = FileManager.GetFileSizeByFilePath(sTexturePath);
                                    duList.Add(new DesUnit { fileName = sTexturePath2, md5 = fileName, size = size, type = MediaTypeEnum.COLORFUL_TEXT.ToString() });
                                    mediaList.Add(new FileInfo(sTexturePath, sTexturePath2, size.ToString()));
                                    filesnum++;
                                }
                            }
                        }
                        else
                        {
                            // Text and external-app widgets can carry background audio too,
                            // handled the same way as for OfficeControl.
                            if (item.type == MediaTypeEnum.Text.ToString() || item.type == MediaTypeEnum.EXTERNALAPP.ToString())
                            {
                                ObservableCollection<AudioDetail> list3 = item.border.AudioListData.audioList;
                                foreach (AudioDetail audio in list3)
                                {
                                    string tmpSourceFile = ConfigFileManager.ConfigPath + "\\" + audio.dataSource;
                                    if (File.Exists(tmpSourceFile))
                                    {
                                        string fileName = System.IO.Path.GetFileNameWithoutExtension(tmpSourceFile);
                                        long size = FileManager.GetFileSizeByFilePath(tmpSourceFile);
                                        duList.Add(new DesUnit { fileName = audio.dataSource, md5 = fileName, size = size, type = MediaTypeEnum.ADA_AUDIO_CFG.ToString() });
                                        mediaList.Add(new FileInfo(tmpSourceFile, audio.dataSource, size.ToString()));
                                        filesnum++;
                                    }
                                }
                                //输出配置文件
                                string file7;
                                string file7guid;
                                file7guid = jsConvert.WriteAudioList(out file7, item.border.AudioListData);
                                item.AudioGroup = file7guid;
                                if (file7 != "")
                                    audioJsonFileList.Add(file7);
                            }
                            // A plain media widget ships its file only when a source path is set.
                            if (!string.IsNullOrWhiteSpace(item.originalDataSource))
                            {
                                DesUnit tmpDU = new DesUnit();
                                // A widget with a source path but no target name is skipped
                                // entirely, including the border audio copy below.
                                if (string.IsNullOrWhiteSpace(item.dataSource))
                                {
                                    continue;
                                }

                                tmpDU.fileName = item.dataSource;
                                if (item.dataSource.Contains("."))
                                {
                                    // The md5 is the name up to the first dot, with any For1080
                                    // suffix removed. "ab12.mp4" gives "ab12", and
                                    // "ab12For1080.mp4" also gives "ab12" while fileName keeps
                                    // "ab12For1080.mp4".
                                    tmpDU.md5 = item.dataSource.Split('.')[0];
                                }
                                else
                                {
                                    tmpDU.md5 = item.dataSource;
                                }
                                if (tmpDU.md5 != null)
                                {
                                    if (tmpDU.md5.EndsWith("For1080"))
                                    {
                                        tmpDU.md5 = tmpDU.md5.Replace("For1080", string.Empty);
                                    }
                                }
                                tmpDU.type = item.type;
                                tmpDU.name = item.name;
                                if (item.filesize.HasValue)
                                    tmpDU.size = item.filesize.Value;
                                duList.Add(tmpDU);
                                // When no size is set, item.filesize.ToString() yields an empty
                                // string, since that is how an empty Nullable formats.
                                mediaList.Add(new FileInfo(item.originalDataSource, item.dataSource, item.filesize.ToString()));
                                filesnum++;
                            }
                            // Each border audio whose original file exists is copied into Media
                            // under its dataSource name.
                            if (item.border != null)
                            {
                                string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                                if (!Directory.Exists(destPhoneMade))
                                {
                                    Directory.CreateDirectory(destPhoneMade);
                                }
                                foreach (AudioDetail audio in item.border.AudioListData.audioList)
                                {
                                    if (File.Exists(audio.originalDataSource))
                                        FileManager.CopyFile(audio.originalDataSource, destPhoneMade + "\\" + audio.dataSource);
                                }
                            }
                        }
                    }
                    // Containers contribute their own border audio, border image and child
                    // widgets. Here the border may be null.
                    foreach (WidgetContainerData cont in scene.page.widgetContainers)
                    {
                        string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                        if (!Directory.Exists(destPhoneMade))
                        {
                            Directory.CreateDirectory(destPhoneMade);
                        }
                        // A missing border yields an empty list, so only WriteAudioList receives
                        // the null AudioListData.
                        ObservableCollection<AudioDetail> list3 = cont.border?.AudioListData.audioList ?? new ObservableCollection<AudioDetail>();
                        foreach (AudioDetail audio in list3)
                        {
                            string tmpSourceFile = ConfigFileManager.ConfigPath + "\\" + audio.dataSource;
                            if (File.Exists(tmpSourceFile))
                            {
                                FileManager.CopyFile(tmpSourceFile, destPhoneMade + "\\" + audio.dataSource);
                                string fileName = System.IO.Path.GetFileNameWithoutExtension(tmpSourceFile);
                                long size = FileManager.GetFileSizeByFilePath(tmpSourceFile);
                                duList.Add(new DesUnit { fileName = audio.dataSource, md5 = fileName, size = size, type = MediaTypeEnum.ADA_AUDIO_CFG.ToString() });
                                mediaList.Add(new FileInfo(tmpSourceFile, audio.dataSource, size.ToString()));
                                filesnum++;
                            }
                        }

                        //输出配置文件
                        string file7;
                        string file7guid;
                        // Called even for containers without a border, in which case it is passed
                        // null.
                        file7guid = jsConvert.WriteAudioList(out file7, cont.border?.AudioListData);
                        cont.audioGroup = file7guid;
                        if (file7 != "")
                            audioJsonFileList.Add(file7);
                        if (cont.border != null)
                        {
                            // Unlike the scene-level audio, the border image is copied into Media
                            // right here as it is collected.
                            string bg = cont.border.BorderSource;
                            if (File.Exists(bg))
                            {
                                System.IO.FileInfo fileinfo = new System.IO.FileInfo(bg);

                                string orgFilePath4 = FileManager.GetMD5WithFilePath(bg);
                                FileManager.CopyFile(bg, destPhoneMade + "\\" + orgFilePath4 + System.IO.Path.GetExtension(bg));
                                duList.Add(new DesUnit { fileName = orgFilePath4 + System.IO.Path.GetExtension(bg), md5 = orgFilePath4, size = fileinfo.Length, type = "PICTURE" });
                                // The border image's FileInfo target and its description both use
                                // MD5 plus the extension.
                                mediaList.Add(new FileInfo(bg, orgFilePath4 + System.IO.Path.GetExtension(bg), fileinfo.Length.ToString()));
                                filesnum++;
                            }
                        }
                        foreach (WidgetData item in cont.contents.Widgets)
                        {
                            if (item.type == "OfficeControl")
                            {
                                OfficeData iData = new OfficeData();
                                if (!(item.metadata is OfficeData))
                                    iData = iJsonConvert.DeserializeObject<OfficeData>(item.metadata.ToString());
                                else
                                    iData = (OfficeData)item.metadata;
                                if (File.Exists(iData.HeadImagePath))
                                {
                                    string returnMD5 = FileManager.GetMD5WithFilePath(iData.HeadImagePath);
                                    string returnFileName = returnMD5 + System.IO.Path.GetExtension(iData.HeadImagePath);
                                    long size = FileManager.GetFileSizeByFilePath(iData.HeadImagePath);
                                    duList.Add(new DesUnit { fileName = returnFileName, md5 = returnMD5, size = size, type = "PICTURE" });
                                    mediaList.Add(new FileInfo(iData.HeadImagePath, FileManager.GetMD5WithFilePath(iData.HeadImagePath) + System.IO.Path.GetExtension(iData.HeadImagePath), FileManager.GetFileSizeByFilePath(iData.HeadImagePath).ToString()));
                                    filesnum++;
                                }
                                foreach (string imgPath in iData.ImagePaths)
                                {
                                    if (!File.Exists(imgPath))
                                        continue;
                                    string returnMD5 = FileManager.GetMD5WithFilePath(imgPath);
                                    string returnFileName = returnMD5 + System.IO.Path.GetExtension(imgPath);
                                    long size = FileManager.GetFileSizeByFilePath(imgPath);
                                    duList.Add(new DesUnit { fileName = returnFileName, md5 = returnMD5, size = size, type = "PICTURE" });
                                    mediaList.Add(new FileInfo(imgPath, FileManager.GetMD5WithFilePath(imgPath) + System.IO.Path.GetExtension(imgPath), FileManager.GetFileSizeByFilePath(imgPath).ToString()));
                                    filesnum++;
                                }
                            }
                            else
                            {
                                // Colorful text with a texture ships only its texture and stops
                                // here. Colorful text without one falls through to the plain media
                                // handling below.
                                if (item.type == MediaTypeEnum.COLORFUL_TEXT.ToString())
                                {
                                    ColorfulTextMediaInfo cData = new ColorfulTextMediaInfo();
                                    if (!(item.metadata is ColorfulTextMediaInfo))
                                        cData = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(item.metadata.ToString());
                                    else
                                        cData = (ColorfulTextMediaInfo)item.metadata;
                                    if (cData.ContentInfo.TextProperty.EffectTypeInfo.EffectType == ColorfulTextEffectType.TEXTURE)
                                    {
                                        string sTexturePath = cData.ContentInfo.TextProperty.EffectTypeInfo.TempTexturePath;
                                        string sTexturePath2 = cData.ContentInfo.TextProperty.EffectTypeInfo.TexturePath;
                                        if (File.Exists(sTexturePath))
                                        {
                                            FileManager.CopyFile(sTexturePath, destPhoneMade + "\\" + sTexturePath2);
                                            string fileName = System.IO.Path.GetFileNameWithoutExtension(sTexturePath2);
                                            long size = FileManager.GetFileSizeByFilePath(sTexturePath);
                                            duList.Add(new DesUnit { fileName = sTexturePath2, md5 = fileName, size = size, type = MediaTypeEnum.COLORFUL_TEXT.ToString() });
                                            mediaList.Add(new FileInfo(sTexturePath, sTexturePath2, size.ToString()));
                                            filesnum++;
                                        }
                                        continue;
                                    }
                                }
                                // Children without a source path contribute nothing.
                                if (string.IsNullOrWhiteSpace(item.originalDataSource))
                                {
                                    continue;
                                }
                                DesUnit tmpDU = new DesUnit();
                                // A null dataSource leaves fileName and md5 unset, but the
                                // descriptor and copy entry are still added.
                                if (item.dataSource != null)
                                {
                                    tmpDU.fileName = item.dataSource;
                                    if (item.dataSource.Contains("."))
                                    {
                                        tmpDU.md5 = item.dataSource.Split('.')[0];
                                    }
                                    else
                                    {
                                        tmpDU.md5 = item.dataSource;
                                    }
                                    if (tmpDU.md5 != null)
                                    {
                                        if (tmpDU.md5.EndsWith("For1080"))
                                        {
                                            tmpDU.md5 = tmpDU.md5.Replace("For1080", string.Empty);
                                        }
                                    }
                                    tmpDU.fileName = item.dataSource;
                                }

                                tmpDU.type = item.type;
                                if (item.filesize.HasValue)
                                    tmpDU.size = item.filesize.Value;

                                duList.Add(tmpDU);
                                mediaList.Add(new FileInfo(item.originalDataSource, item.dataSource, item.filesize.ToString()));

                                filesnum++;
                            }
                        }
                    }
                }
                List<SolutionItemInfo> retList = new List<SolutionItemInfo>();
                // Id is reset to 0 on the model that gets written; for the preview path that model
                // is the copy.
                PlayListModel.Id = 0;
                // Write order matters: the plan list takes the paths from the four earlier writes
                // plus duList, so it must come last. A false from any writer aborts the method
                // with null.
                if (!jsConvert.WriteConstraints(out ConstraintsFilePath, null, insertData))
                    return null;
                if (!jsConvert.WritePlaylist(out PlaylistFilePath, PlayListModel, false, false))
                    return null;
                if (!jsConvert.WritePlaySolution(out PlaySolutionFilePath, null, insertData))
                    return null;
                if (!jsConvert.WritePlaySolutionRelation(out PlaySolutionRelationFilePath, null, null, insertData))
                    return null;
                if (!jsConvert.WritePlanlist(out PlanlistFilePath, new List<string> { PlaySolutionRelationFilePath },
                       new List<string> { PlaySolutionFilePath }, new List<string> { PlaylistFilePath },
                      new List<string> { ConstraintsFilePath }, duList, PlayListModel.name, PlayListModel))
                    return null;
                // Each entry pairs a written file with the MD5 of its content and its role.
                retList.Add(new SolutionItemInfo(ConstraintsFilePath, FileManager.GetMD5WithFilePath(ConstraintsFilePath), JsonFileType.Constraints));
                retList.Add(new SolutionItemInfo(PlaylistFilePath, FileManager.GetMD5WithFilePath(PlaylistFilePath), JsonFileType.PlayList));
                retList.Add(new SolutionItemInfo(PlaySolutionFilePath, FileManager.GetMD5WithFilePath(PlaySolutionFilePath), JsonFileType.PlaySolution));
                retList.Add(new SolutionItemInfo(PlanlistFilePath, FileManager.GetMD5WithFilePath(PlanlistFilePath), JsonFileType.PlanList));
                retList.Add(new SolutionItemInfo(PlaySolutionRelationFilePath, FileManager.GetMD5WithFilePath(PlaySolutionRelationFilePath), JsonFileType.PlaySolutionRelation));
                // Five JSON files plus one per audio config. For example, 4 media files and 2
                // audio configs give offset 4 + 5 + 2 = 11.
                filesnum += 5;
                foreach (string item in audioJsonFileList)
                {
                    retList.Add(new SolutionItemInfo(item, FileManager.GetMD5WithFilePath(item), JsonFileType.ADA_AUDIO_CFG));
                }
                filesnum += audioJsonFileList.Count();
                offset = filesnum;
                return retList;
            }
            catch (Exception ex)
            {
                // Only the message is logged; callers see a null list and null paths.
                LogHelper.log.Info("PublishPlaylist Exception " + ex.Message);
                ConstraintsFilePath = null;
                PlaylistFilePath = null;
                PlaySolutionFilePath = null;
                PlaySolutionRelationFilePath = null;
                PlanlistFilePath = null;
                offset = 0;
                return null;
            }
        }


        /// <summary>
        /// Publishes a whole schedule into one JSON set: all its playlists, plus its bottom
        /// playlist as an extra entry scheduled across the whole date window. playListDataList
        /// defaults to the playlists stored under the schedule name. Descriptors follow the
        /// single-playlist rules, except that page images are hashed without an existence check.
        /// Returns the written files with their MD5s, or null with every out value reset.
        /// </summary>
        public List<SolutionItemInfo> PublishPlaylistList(ref List<FileInfo> mediaList, ScheduleData scheduleModel,
          out string ConstraintsFilePath, out string PlaylistFilePath, out string PlaySolutionFilePath, out string PlaySolutionRelationFilePath, out string PlanlistFilePath, out int offset, out Playlist Bottom, List<PlayListData> playListDataList = null, InterruptData insertData = null)
        {
            try
            {
                // Bottom is an out parameter, so it is cleared first. The null test below
                // therefore always loads the bottom playlist from the schedule.
                Bottom = null;
                ConstraintsFilePath = null;
                PlaylistFilePath = null;
                PlaySolutionFilePath = null;
                PlaySolutionRelationFilePath = null;
                PlanlistFilePath = null;
                offset = 0;

                List<string> audioJsonFileList = new List<string>();
                ConvertToJSONFile jsConvert = new ConvertToJSONFile();
                jsConvert.RichTextCallback = RichtextAction;
                if (playListDataList == null)
                {
                    playListDataList = ScheduleBLL.GetInstance().GetPlayListDataListByName(scheduleModel.Name);
                }
                List<ScheduleData> newScheduleList = new List<ScheduleData>();

                // Stored schedule rows with this name. Their constraints and relations feed the
                // relation file.
                newScheduleList = ScheduleBLL.GetInstance().GetModelByName(scheduleModel.Name);
                int filesnum = 0;
                List<DesUnit> duList = new List<DesUnit>();
                List<FileInfo> TempFileInfoList = new List<FileInfo>();

                if (Bottom == null)
                {
                    Bottom = ScheduleBLL.GetInstance().GetBottomPlaylistModel(scheduleModel.Name);
                }
                if (Bottom != null)
                {
                    PlayListData BottomPL = PlayListModelBLL.GetInstance().GetModelByGuid(Bottom.uuid);
                    // The bottom playlist is appended only when the list does not already contain
                    // one with the same uuid.
                    if (playListDataList.FirstOrDefault(x => x.uuid == BottomPL.uuid) == null)
                    {
                        playListDataList.Add(BottomPL);
                    }
                    //压底播放单id重排序
                    playListDataList = playListDataList?.Select((x, i) =>
                    {
                        x.Id = i;
                        return x;
                    }).ToList();

                    // The bottom entry gets a new group one above the highest stored GroupID;
                    // groups 0 and 1 give group 2. Max throws on an empty list, and the catch
                    // turns that into a null result.
                    int curGroupid = newScheduleList.Max(x => x.GroupID) + 1;
                    ScheduleData model = new ScheduleData()
                    {
                        GroupID = curGroupid,
                        StartDate = "1970-01-01",
                        EndDate = "4012-01-01",
                        Name = scheduleModel.Name,
                    };
                    model.RelationList = new List<Relation_schedule2playlist> { new Relation_schedule2playlist { playlistuuid = Bottom.uuid, scheduleName = scheduleModel.Name, scheduleuuid = curGroupid.ToString() } };
                    int bottomMaxid = 0;
                    // The constraint Id continues the schedule's numbering: Ids 0, 1 and 2 give 3,
                    // and no constraints give 0.
                    if (scheduleModel.Constraints?.Count > 0)
                    {
                        bottomMaxid = scheduleModel.Constraints?.Max(x => x.Id) + 1 ?? 0;
                    }
                    // Plays once per cycle at priority 1, every weekday, across the whole date
                    // window, which makes it the always-scheduled entry.
                    ScheduleConstraintData OneCon = new ScheduleConstraintData()
                    {
                        Id = bottomMaxid,
                        name = Bottom.name,
                        type = "NORMAL",
                        rules = "TIMES",
                        repeatCount = 1,
                        priority = 1,
                        cron = new ObservableCollection<string> { "0 0 0 ? * 1,2,3,4,5,6,7" },
                        startTime = "1970-01-01T00:00:00Z+08:00",
                        endTime = "4012-01-01T23:59:59Z+08:00"
                    };
                    // The same object goes into both lists, so the constraints file and the bottom
                    // group's relation use the same Id.
                    scheduleModel.Constraints.Add(OneCon);
                    model.Constraints.Add(OneCon);
                    newScheduleList.Add(model);
                }

                #region 约束ID

                // Stored rows carry their own constraint objects. Each takes the Id of the
                // scheduleModel constraint with the same uuid, so both files number constraints
                // the same way. Constraints without a match keep their stored Id.
                foreach (ScheduleData item2 in newScheduleList)
                {
                    foreach (ScheduleConstraintData Citem in item2.Constraints)
                    {
                        ScheduleConstraintData cData = scheduleModel.Constraints.FirstOrDefault(x => x.uuid == Citem.uuid);
                        if (cData != null)
                        {
                            Citem.Id = cData.Id;
                        }
                    }
                }

                #endregion

                foreach (PlayListData pl in playListDataList)
                {
                    // Every playlist gets the fixed schedule thumbnail from the application's
                    // Images folder.
                    pl.thumbpath = System.Windows.Forms.Application.StartupPath + "\\Images\\ScheduleThumb.png"; 
                    foreach (SceneData scene in pl.sceneItems)
                    {
                        // Select with side effects: the lambda adds image, texture and audio
                        // descriptors straight to duList, and returns a descriptor only for plain
                        // media, null otherwise. ToList runs every lambda before AddRange appends
                        // the returned descriptors, and Where drops the nulls.
                        duList.AddRange(scene.page.widgets?.Select(z =>
                        {
                            if (z.type == "OfficeControl")
                            {
                                OfficeData iData = new OfficeData();
                                if (!(z.metadata is OfficeData))
                                    iData = iJsonConvert.DeserializeObject<OfficeData>(z.metadata.ToString());
                                else
                                    iData = (OfficeData)z.metadata;
                                // Unlike the single-playlist path, every listed image is hashed
                                // and listed without checking that it exists.
                                foreach (string imgPath in iData.ImagePaths)
                                {
                                    string returnMD5 = FileManager.GetMD5WithFilePath(imgPath);
                                    string returnFileName = returnMD5 + System.IO.Path.GetExtension(imgPath);
                                    long size = FileManager.GetFileSizeByFilePath(imgPath);
                                    TempFileInfoList.Add(new FileInfo(imgPath, returnFileName, size.ToString()));
                                    duList.Add(new DesUnit { fileName = returnFileName, md5 = returnMD5, size = size, type = "PICTURE" });
                                }
                                // Null keeps OfficeControl widgets out of the returned
                                // descriptors, since their images were added above.
                                return null;
                            }
                            else if (z.type == MediaTypeEnum.COLORFUL_TEXT.ToString())
                            {
                                ColorfulTextMediaInfo cData = new ColorfulTextMediaInfo();
                                if (!(z.metadata is ColorfulTextMediaInfo))
                                    cData = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(z.metadata.ToString());
                                else
                                    cData = (ColorfulTextMediaInfo)z.metadata;
                                if (cData.ContentInfo.TextProperty.EffectTypeInfo.EffectType == ColorfulTextEffectType.TEXTURE)
                                {
                                    string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                                    if (!Directory.Exists(destPhoneMade))
                                    {
                                        Directory.CreateDirectory(destPhoneMade);
                                    }
                                    string sTexturePath = cData.ContentInfo.TextProperty.EffectTypeInfo.TempTexturePath;
                                    string sTexturePath2 = cData.ContentInfo.TextProperty.EffectTypeInfo.TexturePath;
                                    string fileName = System.IO.Path.GetFileNameWithoutExtension(sTexturePath2);
                                    long size = FileManager.GetFileSizeByFilePath(sTexturePath);
                                    if (File.Exists(sTexturePath))
                                    {
                                        FileManager.CopyFile(sTexturePath, destPhoneMade + "\\" + sTexturePath2);
                                        duList.Add(new DesUnit { fileName = sTexturePath2, md5 = fileName, size = size, type = MediaTypeEnum.COLORFUL_TEXT.ToString() });
                                        TempFileInfoList.Add(new FileInfo(sTexturePath, sTexturePath2, size.ToString()));
                                        filesnum++;
                                    }
                                }
                                return null;
                            }
                            // Text and external-app widgets add their audio, then fall through to
                            // the media check below.
                            if (z.type == MediaTypeEnum.Text.ToString() || z.type == MediaTypeEnum.EXTERNALAPP.ToString())
                            {
                                // Such widgets must have a border here as well.
                                ObservableCollection<AudioDetail> list3 = z.border.AudioListData.audioList;
                                foreach (AudioDetail audio in list3)
                                {
                                    string tmpSourceFile = ConfigFileManager.ConfigPath + "\\" + audio.dataSource;
                                    if (File.Exists(tmpSourceFile))
                                    {
                                        string fileName = System.IO.Path.GetFileNameWithoutExtension(tmpSourceFile);
                                        long size = FileManager.GetFileSizeByFilePath(tmpSourceFile);
                                        duList.Add(new DesUnit { fileName = audio.dataSource, md5 = fileName, size = size, type = MediaTypeEnum.ADA_AUDIO_CFG.ToString() });
                                        TempFileInfoList.Add(new FileInfo(tmpSourceFile, audio.dataSource, size.ToString()));
                                        filesnum++;
                                    }
                                }
                                //输出配置文件
                                string file7;
                                string file7guid;
                                file7guid = jsConvert.WriteAudioList(out file7, z.border.AudioListData);
                                z.AudioGroup = file7guid;
                                if (file7 != "")
                                    audioJsonFileList.Add(file7);
                            }
                            // Plain media needs both a target name and a source path; otherwise
                            // nothing is shipped.
                            if (string.IsNullOrWhiteSpace(z.dataSource) || string.IsNullOrWhiteSpace(z.originalDataSource))
                            {
                                return null;
                            }
                            DesUnit tmpDU = new DesUnit();
                            tmpDU.fileName = z.dataSource;
                            if (z.dataSource.Contains("."))
                            {
                                tmpDU.md5 = z.dataSource.Split('.')[0];
                            }
                            else
                            {
                                tmpDU.md5 = z.dataSource;
                            }
                            if (tmpDU.md5 != null)
                            {
                                if (tmpDU.md5.EndsWith("For1080"))
                                {
                                    tmpDU.md5 = tmpDU.md5.Replace("For1080", string.Empty);
                                }
                            }
                            tmpDU.type = z.type;
                            tmpDU.name = z.name;
                            if (z.filesize.HasValue)
                                tmpDU.size = z.filesize.Value;
                            TempFileInfoList.Add(new FileInfo(z.originalDataSource, z.dataSource, z.filesize.ToString()));
                            return tmpDU;
                        }).Where(x => x != null).ToList());

                        // Container audio, border image and audio config are handled as in the
                        // single-playlist path, except that files are only listed here, not copied
                        // into Media.
                        foreach (WidgetContainerData cont in scene.page.widgetContainers)
                        {
                            ObservableCollection<AudioDetail> list3 = cont.border?.AudioListData.audioList ?? new ObservableCollection<AudioDetail>();
                            foreach (AudioDetail audio in list3)
                            {
                                string tmpSourceFile = ConfigFileManager.ConfigPath + "\\" + audio.dataSource;
                                if (File.Exists(tmpSourceFile))
                                {
                                    string fileName = System.IO.Path.GetFileNameWithoutExtension(tmpSourceFile);
                                    long size = FileManager.GetFileSizeByFilePath(tmpSourceFile);
                                    duList.Add(new DesUnit { fileName = audio.dataSource, md5 = fileName, size = size, type = MediaTypeEnum.ADA_AUDIO_CFG.ToString() });
                                    TempFileInfoList.Add(new FileInfo(tmpSourceFile, audio.dataSource, size.ToString()));
                                    filesnum++;
                                }
                            }

                            if (cont.border != null)
                            {
                                string bg = cont.border.BorderSource;
                                if (File.Exists(bg))
                                {
                                    System.IO.FileInfo fileinfo = new System.IO.FileInfo(bg);
                                    string orgFilePath4 = FileManager.GetMD5WithFilePath(bg);
                                    duList.Add(new DesUnit { fileName = orgFilePath4 + System.IO.Path.GetExtension(bg), md5 = orgFilePath4, size = fileinfo.Length, type = "PICTURE" });
                                    TempFileInfoList.Add(new FileInfo(bg, orgFilePath4 + System.IO.Path.GetExtension(bg), fileinfo.Length.ToString()));
                                    filesnum++;
                                }
                            }

                            //输出配置文件
                            string file7;
                            string file7guid;
                            file7guid = jsConvert.WriteAudioList(out file7, cont.border?.AudioListData);
                            cont.audioGroup = file7guid;
                            if (file7 != "")
                                audioJsonFileList.Add(file7);

                            // Container children follow the same rules as scene widgets.
                            duList.AddRange(cont.contents?.Widgets.Select(z =>
                            {
                                if (z.type == "OfficeControl")
                                {
                                    OfficeData iData = new OfficeData();
                                    if (!(z.metadata is OfficeData))
                                        iData = iJsonConvert.DeserializeObject<OfficeData>(z.metadata.ToString());
                                    else
                                        iData = (OfficeData)z.metadata;
                                    foreach (string imgPath in iData.ImagePaths)
                                    {
                                        string returnMD5 = FileManager.GetMD5WithFilePath(imgPath);
                                        string returnFileName = returnMD5 + System.IO.Path.GetExtension(imgPath);
                                        long size = FileManager.GetFileSizeByFilePath(imgPath);
                                        TempFileInfoList.Add(new FileInfo(imgPath, returnFileName, size.ToString()));
                                        duList.Add(new DesUnit { fileName = returnFileName, md5 = returnMD5, size = size, type = "PICTURE" });
                                    }
                                    return null;
                                }
                                else if (z.type == MediaTypeEnum.COLORFUL_TEXT.ToString())
                                {
                                    ColorfulTextMediaInfo cData = new ColorfulTextMediaInfo();
                                    if (!(z.metadata is ColorfulTextMediaInfo))
                                        cData = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(z.metadata.ToString());
                                    else
                                        cData = (ColorfulTextMediaInfo)z.metadata;
                                    if (cData.ContentInfo.TextProperty.EffectTypeInfo.EffectType == ColorfulTextEffectType.TEXTURE)
                                    {
                                        string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                                        if (!Directory.Exists(destPhoneMade))
                                        {
                                            Directory.CreateDirectory(destPhoneMade);
                                        }
                                        string sTexturePath = cData.ContentInfo.TextProperty.EffectTypeInfo.TempTexturePath;
                                        string sTexturePath2 = cData.ContentInfo.TextProperty.EffectTypeInfo.TexturePath;
                                        string fileName = System.IO.Path.GetFileNameWithoutExtension(sTexturePath2);
                                        long size = FileManager.GetFileSizeByFilePath(sTexturePath);
                                        if (File.Exists(sTexturePath))
                                        {
                                            FileManager.CopyFile(sTexturePath, destPhoneMade + "\\" + sTexturePath2);
                                            duList.Add(new DesUnit { fileName = sTexturePath2, md5 = fileName, size = size, type = MediaTypeEnum.COLORFUL_TEXT.ToString() });
                                            TempFileInfoList.Add(new FileInfo(sTexturePath, sTexturePath2, size.ToString()));
                                            filesnum++;
                                        }
                                    }
                                    return null;
                                }
                                if (string.IsNullOrWhiteSpace(z.dataSource) || string.IsNullOrWhiteSpace(z.originalDataSource))
                                {
                                    return null;
                                }
                                DesUnit tmpDU = new DesUnit();
                                if (z.dataSource != null)
                                {
                                    tmpDU.fileName = z.dataSource;
                                    if (z.dataSource.Contains("."))
                                    {
                                        tmpDU.md5 = z.dataSource.Split('.')[0];
                                    }
                                    else
                                    {
                                        tmpDU.md5 = z.dataSource;
                                    }
                                    if (tmpDU.md5 != null)
                                    {
                                        if (tmpDU.md5.EndsWith("For1080"))
                                        {
                                            tmpDU.md5 = tmpDU.md5.Replace("For1080", string.Empty);
                                        }
                                    }
                                    tmpDU.fileName = z.dataSource;
                                }
                                tmpDU.type = z.type;
                                if (z.filesize.HasValue)
                                    tmpDU.size = z.filesize.Value;
                                TempFileInfoList.Add(new FileInfo(z.originalDataSource, z.dataSource, z.filesize.ToString()));
                                return tmpDU;
                            }).Where(x => x != null).ToList());
                        }
                    }
                }
                // The media list and the count come only from TempFileInfoList, so the filesnum
                // increments above are replaced here.
                mediaList = TempFileInfoList;
                filesnum = TempFileInfoList.Count;
                duList = duList?.Where(x => x != null).ToList();
                List<SolutionItemInfo> retList = new List<SolutionItemInfo>();
                List<string> playlistJsonList = new List<string>();
                // Schedule constraints now include the bottom constraint added above.
                if (!jsConvert.WriteConstraints(out ConstraintsFilePath, scheduleModel, insertData))

                    return null;
                // Writes one playlist JSON file per playlist, and the plan list lists all of them.
                if (!jsConvert.WritePlaylist(out playlistJsonList, playListDataList, false))
                    return null;
                if (!jsConvert.WritePlaySolution(out PlaySolutionFilePath, null, insertData))
                    return null;
                // The relation file is built from the schedule rows, including the bottom group,
                // and the renumbered playlists.
                if (!jsConvert.WritePlaySolutionRelation(out PlaySolutionRelationFilePath, newScheduleList, playListDataList, insertData))
                    return null;
                if (!jsConvert.WritePlanlist(out PlanlistFilePath, new List<string> { PlaySolutionRelationFilePath },
                       new List<string> { PlaySolutionFilePath }, playlistJsonList,
                      new List<string> { ConstraintsFilePath }, duList, scheduleModel.Name, null))
                    return null;
                string ConstraintsMD5 = FileManager.GetMD5WithFilePath(ConstraintsFilePath);
                retList.Add(new SolutionItemInfo(ConstraintsFilePath, FileManager.GetMD5WithFilePath(ConstraintsFilePath), JsonFileType.Constraints));
                // Playlist files are listed in the order WritePlaylist returned them.
                retList.AddRange(playlistJsonList?.Select(x =>
                {
                    return new SolutionItemInfo(x, FileManager.GetMD5WithFilePath(x), JsonFileType.PlayList);
                }));
                retList.Add(new SolutionItemInfo(PlaySolutionFilePath, FileManager.GetMD5WithFilePath(PlaySolutionFilePath), JsonFileType.PlaySolution));
                retList.Add(new SolutionItemInfo(PlanlistFilePath, FileManager.GetMD5WithFilePath(PlanlistFilePath), JsonFileType.PlanList));
                retList.Add(new SolutionItemInfo(PlaySolutionRelationFilePath, FileManager.GetMD5WithFilePath(PlaySolutionRelationFilePath), JsonFileType.PlaySolutionRelation));
                // Plus five, as in the single-playlist path, then one per audio config. For
                // example, 10 media entries and 2 configs give 17.
                filesnum += 5;
                foreach (string item in audioJsonFileList)
                {
                    retList.Add(new SolutionItemInfo(item, FileManager.GetMD5WithFilePath(item), JsonFileType.ADA_AUDIO_CFG));
                }
                filesnum += audioJsonFileList.Count();
                offset = filesnum;
                return retList;
            }
            catch (Exception)
            {
                // Failures here are not logged; the caller gets null and cleared out values.
                Bottom = null;
                ConstraintsFilePath = null;
                PlaylistFilePath = null;
                PlaySolutionFilePath = null;
                PlaySolutionRelationFilePath = null;
                PlanlistFilePath = null;
                offset = 0;
                return null;
            }
        }


        /// <summary>
        /// Parses a "WxH" size, clamps each side to 48..4096 and, unless isLongScreen is set,
        /// rounds each side up to a multiple of 8. "1001x599" gives "1008x600" and "30x5000" gives
        /// "48x4096"; with isLongScreen, "1920x1082" stays as it is. Text after a space following
        /// the height is ignored. A string without x returns null, and non-numeric parts throw.
        /// </summary>
        private static string ConvertSizeTo8(string videoSize, bool isLongScreen = false)
        {
            int VideoWidth = -1;
            int VideoHeight = -1;
            if (videoSize.ToLower().Contains("x"))
            {
                VideoWidth = Convert.ToInt32(videoSize.Split('x')[0]);
                if (videoSize.Split('x')[1].Contains(" "))
                {
                    string wh = videoSize.Split('x')[1];
                    VideoHeight = Convert.ToInt32(wh.Split(' ')[0]);
                }
                else
                {
                    VideoHeight = Convert.ToInt32(videoSize.Split('x')[1]);
                }

                // Clamping comes before rounding, so 4095 first stays 4095 and then rounds up to
                // 4096.
                VideoWidth = Math.Max(48, VideoWidth);
                VideoHeight = Math.Max(48, VideoHeight);
                VideoWidth = Math.Min(4096, VideoWidth);
                VideoHeight = Math.Min(4096, VideoHeight);
                // Long screens keep exact sizes, which lets the even playlist height from the
                // conversion loops pass through unchanged.
                if (!isLongScreen)
                {
                    int w = VideoWidth % 8;
                    int h = VideoHeight % 8;
                    if (w != 0)
                    {
                        VideoWidth += (8 - w);
                    }
                    if (h != 0)
                    {
                        VideoHeight += (8 - h);
                    }
                }
                return VideoWidth + "x" + VideoHeight;
            }
            return null;
        }



        /// <summary>
        /// When true, converted video widgets are renamed to their output file name. Only the
        /// playlist-list VideoConvert sets it.
        /// </summary>
        private bool _isChangWidgetName { get; set; }
        /// <summary>
        /// Transcodes the videos of several playlists in one waiting box. Scene videos keep their
        /// own layout, while container videos take the container's layout as their target size.
        /// Long-screen handling is off and no height is passed. Returns false on an exception or
        /// when ConvertVideo reports failure.
        /// </summary>
        public bool VideoConvert(ref List<PlayListData> playListDataList, bool IsChangWidgetName = false)
        {
            try
            {
                _isChangWidgetName = IsChangWidgetName;
                _isLongScreen = false;
                List<WidgetData> VideoFileList = new List<WidgetData>();
                foreach (PlayListData pl in playListDataList)
                {
                    foreach (SceneData scene in pl.sceneItems)
                    {
                        foreach (WidgetData item in scene.page.widgets)
                        {
                            if (item.type == MediaTypeEnum.VIDEO.ToString())
                            {
                                // TemporiginalDataSource keeps the first source seen. Conversion
                                // later points originalDataSource at the output, and the second
                                // pass reads this field, so repeated runs still start from the
                                // untouched file.
                                if (item.TemporiginalDataSource == null)
                                {
                                    item.TemporiginalDataSource = item.originalDataSource;
                                }
                                VideoFileList.Add(item);
                            }
                        }
                        foreach (WidgetContainerData cont in scene.page.widgetContainers)
                        {
                            foreach (WidgetData item in cont.contents.Widgets)
                            {
                                if (item.type == MediaTypeEnum.VIDEO.ToString())
                                {
                                    if (item.TemporiginalDataSource == null)
                                    {
                                        item.TemporiginalDataSource = item.originalDataSource;
                                    }
                                    // Replaced by a new layout object that copies only the
                                    // container's position and size.
                                    item.layout = new Source.JsonModel.layout { x = cont.layout.x, y = cont.layout.y, width = cont.layout.width, height = cont.layout.height };
                                    VideoFileList.Add(item);
                                }
                            }
                        }
                    }
                }
                return ConvertVideo(VideoFileList);
            }
            catch (Exception) { return false; }
        }
        /// <summary>
        /// Vplayer专用
        /// </summary>
        /// <param name="playListData"></param>
        /// <returns></returns>
        public bool VideoConvertVplayer(ref PlayListData playListData)
        {
            try
            {
                // Vplayer variant: probes with TryPlayDurationVplayer and passes the playlist
                // height, with long-screen handling off. _isChangWidgetName keeps whatever value
                // the last list conversion set.
                _isLongScreen = false;
                List<WidgetData> VideoFileList = new List<WidgetData>();
                foreach (SceneData scene in playListData.sceneItems)
                {
                    foreach (WidgetData item in scene.page.widgets)
                    {
                        if (item.type == MediaTypeEnum.VIDEO.ToString())
                        {
                            if (item.TemporiginalDataSource == null)
                            {
                                item.TemporiginalDataSource = item.originalDataSource;
                            }
                            VideoFileList.Add(item);
                        }
                    }
                    foreach (WidgetContainerData cont in scene.page.widgetContainers)
                    {
                        foreach (WidgetData item in cont.contents.Widgets)
                        {
                            if (item.type == MediaTypeEnum.VIDEO.ToString())
                            {
                                if (item.TemporiginalDataSource == null)
                                {
                                    item.TemporiginalDataSource = item.originalDataSource;
                                }
                                item.layout = new Source.JsonModel.layout { x = cont.layout.x, y = cont.layout.y, width = cont.layout.width, height = cont.layout.height };
                                VideoFileList.Add(item);
                            }
                        }
                    }
                }
                return ConvertVideo(VideoFileList, true, (int)playListData.height);
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Does nothing and reports false. CutCovert and CutCovertT are what stop a running
        /// conversion.
        /// </summary>
        public bool CancelVideoConvert()
        {
            return false;
        }

        /// <summary>
        /// Transcodes one playlist's videos. Long-screen playlists that ask for conversion go
        /// through ConverVideoUpstage without a waiting box; all others go through ConvertVideo.
        /// Each path holds its own static lock, so two conversions of the same kind never overlap,
        /// while one of each kind can run at once.
        /// </summary>
        public bool VideoConvert(ref PlayListData playListData, bool isLongScreen = false, bool isNeedVideoConvert = false)
        {
            try
            {
                List<WidgetData> VideoFileList = new List<WidgetData>();
                // Set before either lock is taken, so the shared field reflects the latest caller.
                _isLongScreen = playListData.IsLongScreen;
                foreach (SceneData scene in playListData.sceneItems)
                {
                    foreach (WidgetData item in scene.page.widgets)
                    {
                        if (item.type == MediaTypeEnum.VIDEO.ToString())
                        {
                            if (item.TemporiginalDataSource == null)
                            {
                                item.TemporiginalDataSource = item.originalDataSource;
                            }
                            VideoFileList.Add(item);
                        }
                    }
                    foreach (WidgetContainerData cont in scene.page.widgetContainers)
                    {
                        foreach (WidgetData item in cont.contents.Widgets)
                        {
                            if (item.type == MediaTypeEnum.VIDEO.ToString())
                            {
                                if (item.TemporiginalDataSource == null)
                                {
                                    item.TemporiginalDataSource = item.originalDataSource;
                                }
                                item.layout = new Source.JsonModel.layout { x = cont.layout.x, y = cont.layout.y, width = cont.layout.width, height = cont.layout.height };
                                VideoFileList.Add(item);
                            }
                        }
                    }
                }
                if (isLongScreen && isNeedVideoConvert)
                {
                    lock (lockConverVideoUpstage)
                    {
                        // If an abort was already requested, nothing is converted and the method
                        // returns true.
                        if (!activeClose)
                        {
                            return ConverVideoUpstage(VideoFileList, false, (int)playListData.height);
                        }
                    }
                }
                else
                {
                    lock (lockConverVideo)
                    {
                        return ConvertVideo(VideoFileList, false, (int)playListData.height);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Probes each video with FFmpegHelper and, for each device type in onlineTypeList, clamps
        /// the probed parameters to that type's limits. When a clamp changed anything, or the codec
        /// is Other, the source is re-encoded with the clamped parameters to
        /// VideoConvertPath\&lt;md5&gt;.mp4. Widgets are not updated, and the method returns false
        /// only on an exception.
        /// </summary>
        public bool VideoConvertV2(ref PlayListData playListData)
        {
            try
            {
                List<WidgetData> VideoFileList = new List<WidgetData>();
                foreach (SceneData scene in playListData.sceneItems)
                {
                    foreach (WidgetData item in scene.page.widgets)
                    {
                        if (item.type == MediaTypeEnum.VIDEO.ToString())
                        {
                            if (item.TemporiginalDataSource == null)
                            {
                                item.TemporiginalDataSource = item.originalDataSource;
                            }
                            VideoFileList.Add(item);
                        }
                    }
                    foreach (WidgetContainerData cont in scene.page.widgetContainers)
                    {
                        foreach (WidgetData item in cont.contents.Widgets)
                        {
                            if (item.type == MediaTypeEnum.VIDEO.ToString())
                            {
                                if (item.TemporiginalDataSource == null)
                                {
                                    item.TemporiginalDataSource = item.originalDataSource;
                                }
                                item.layout = new Source.JsonModel.layout { x = cont.layout.x, y = cont.layout.y, width = cont.layout.width, height = cont.layout.height };
                                VideoFileList.Add(item);
                            }
                        }
                    }
                }
                // One VideoData is shared by all videos, and it is clamped in place. Each device
                // type's limits therefore apply on top of the earlier ones, and every conversion
                // of a video targets the same destination path.
                VideoData videoData = new VideoData();
                VideoData sourceData = null;
                foreach (WidgetData item in VideoFileList)
                {
                    FFmpegHelper.GetVideoData(item.originalDataSource, ref videoData);
                    // sourceData is a snapshot taken before clamping. Comparing against it shows
                    // whether a limit actually changed anything.
                    sourceData = new VideoData(videoData);
                    foreach (string onlineType in GetInstance().onlineTypeList)
                    {
                        LimitVideoData(videoData, onlineType);
                        if (videoData.type == En3566EncoderType.Other
                            || videoData.encoder != sourceData.encoder
                            || videoData.format != sourceData.format
                            || videoData.fps != sourceData.fps
                            || videoData.height != sourceData.height
                            || videoData.type != sourceData.type
                            || videoData.width != sourceData.width
                            || videoData.rate != sourceData.rate)
                        {
                            string md5 = FileManager.GetMD5WithFilePath(item.originalDataSource);
                            string destFilePath = System.IO.Path.Combine(ConfigFileManager.VideoConvertPath, md5 + ".mp4");
                            FFmpegHelper.ConvertVideoFormat(item.originalDataSource, destFilePath, videoData, null, null);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 按终端芯片类型限制视频参数
        /// </summary>
        private static void LimitVideoData(VideoData data, string onlineType)
        {
            // Picks the limit table by the first chip family found in onlineType, tested in this
            // order: 3328, 356x, 3368, 312X, then a default. Within a family, the codec picks the
            // width, height, frame-rate and bitrate caps, and codecs without a case keep their
            // values. Example: a 3840x2160 H264 video for a 3328 type becomes 1920x1088, with fps
            // capped at 30000 and rate at 80000.
            if (onlineType.Contains("3328"))
            {
                switch (data.type)
                {
                    case En3566EncoderType.H264_AVC: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 80000); break;
                    case En3566EncoderType.MPEG_4: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 38400); break;
                    case En3566EncoderType.H265_HEVC: ClampVideoData(data, 48, 4096, 48, 2304, 30000f, 100000); break;
                    case En3566EncoderType.GOOGLEVP9: ClampVideoData(data, 48, 4096, 48, 2304, 30000f, 100000); break;
                    case En3566EncoderType.AVS: ClampVideoData(data, 64, 4096, 64, 2304, 60000f, 100000); break;
                    case En3566EncoderType.MPEG2: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 38400); break;
                    case En3566EncoderType.GOOGLEVP8: ClampVideoData(data, 64, 4096, 64, 2304, 30000f, 80000); break;
                    case En3566EncoderType.H263: ClampVideoData(data, 128, 128, 96, 96, 30000f, 38400); break;
                    case En3566EncoderType.VC1: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 45000); break;
                    case En3566EncoderType.MPEG1: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 38400); break;
                }
            }
            else if (onlineType.Contains("356x"))
            {
                switch (data.type)
                {
                    case En3566EncoderType.H264_AVC: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 80000); break;
                    case En3566EncoderType.MPEG_4: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 38400); break;
                    case En3566EncoderType.H265_HEVC: ClampVideoData(data, 16, 4096, 16, 2304, 60000f, 80000); break;
                    case En3566EncoderType.GOOGLEVP9: ClampVideoData(data, 16, 4096, 16, 2304, 60000f, 100000); break;
                    case En3566EncoderType.AVS: ClampVideoData(data, 64, 4096, 64, 2304, 60000f, 100000); break;
                    case En3566EncoderType.MPEG2: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 38400); break;
                    case En3566EncoderType.GOOGLEVP8: ClampVideoData(data, 64, 4096, 64, 2304, 60000f, 80000); break;
                    case En3566EncoderType.H263: ClampVideoData(data, 128, 128, 96, 96, 30000f, 38400); break;
                    case En3566EncoderType.VC1: ClampVideoData(data, 48, 1920, 48, 1088, 30000f, 45000); break;
                    case En3566EncoderType.MPEG1: ClampVideoData(data, 48, 1920, 48, 1088, 60000f, 60000); break;
                }
            }
            else if (onlineType.Contains("3368"))
            {
                switch (data.type)
                {
                    case En3566EncoderType.H264_AVC: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 80000); break;
                    case En3566EncoderType.MPEG_4: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 38400); break;
                    case En3566EncoderType.H265_HEVC: ClampVideoData(data, 48, 4096, 48, 2304, 25000f, 100000); break;
                    case En3566EncoderType.GOOGLEVP9: ClampVideoData(data, 48, 1920, 48, 1080, 60000f, 384000); break;
                    case En3566EncoderType.AVS: ClampVideoData(data, 64, 4096, 64, 2304, 60000f, 100000); break;
                    case En3566EncoderType.MPEG2: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 38400); break;
                    case En3566EncoderType.H263: ClampVideoData(data, 128, 128, 96, 96, 30000f, 38400); break;
                    case En3566EncoderType.VC1: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 45000); break;
                    case En3566EncoderType.MPEG1: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 38400); break;
                }
            }
            else if (onlineType.Contains("312X"))
            {
                switch (data.type)
                {
                    case En3566EncoderType.H264_AVC: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 80000); break;
                    case En3566EncoderType.MPEG_4: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 38400); break;
                    case En3566EncoderType.H265_HEVC: ClampVideoData(data, 48, 1920, 48, 1080, 60000f, 38400); break;
                    case En3566EncoderType.GOOGLEVP9: ClampVideoData(data, 48, 1920, 48, 1080, 60000f, 384000); break;
                    case En3566EncoderType.AVS: ClampVideoData(data, 64, 1920, 64, 1080, 60000f, 57200); break;
                    case En3566EncoderType.MPEG2: ClampVideoData(data, 48, 1920, 48, 1080, 60000f, 38400); break;
                    case En3566EncoderType.H263: ClampVideoData(data, 128, 128, 96, 96, 30000f, 38400); break;
                    case En3566EncoderType.VC1: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 45000); break;
                    case En3566EncoderType.MPEG1: ClampVideoData(data, 48, 1920, 48, 1080, 30000f, 38400); break;
                }
            }
            else
            {
                // Default table: one set of caps for the listed codecs, MJPEG included. VP8 and
                // VP9 are left unchanged.
                switch (data.type)
                {
                    case En3566EncoderType.H264_AVC:
                    case En3566EncoderType.MPEG_4:
                    case En3566EncoderType.H265_HEVC:
                    case En3566EncoderType.MJPEG:
                    case En3566EncoderType.AVS:
                    case En3566EncoderType.MPEG2:
                    case En3566EncoderType.H263:
                    case En3566EncoderType.VC1:
                    case En3566EncoderType.MPEG1:
                        ClampVideoData(data, 176, 1920, 144, 1088, 60000f, 10000);
                        break;
                }
            }
        }

        /// <summary>
        /// Width and height are held between their minimum and maximum, while fps and rate only get
        /// an upper cap, so low values pass through. For example, width 30 with minimum 48 becomes
        /// 48, and fps 24000 under a 30000 cap stays 24000.
        /// </summary>
        private static void ClampVideoData(VideoData data, int minWidth, int maxWidth, int minHeight, int maxHeight, float maxFps, int maxRate)
        {
            data.width = data.width < minWidth ? minWidth : data.width;
            data.width = data.width > maxWidth ? maxWidth : data.width;
            data.height = data.height < minHeight ? minHeight : data.height;
            data.height = data.height > maxHeight ? maxHeight : data.height;
            data.fps = data.fps > maxFps ? maxFps : data.fps;
            data.rate = data.rate > maxRate ? maxRate : data.rate;
        }

        /// <summary>
        /// Aborts a long-screen conversion. It sets activeClose so ConverVideoUpstage stops at its
        /// next check, then kills the converter process. If the kill succeeded, it waits one second
        /// and passes DxFileFullPathTemp, the output that was being written, to action. Returns
        /// whether a process was killed.
        /// </summary>
        public bool CutCovertT(Action<string> action)
        {
            activeClose = true;
            bool killed = VideoHelper.killProcess();
            if (killed)
            {
                System.Threading.Thread.Sleep(1000);
                action?.Invoke(DxFileFullPathTemp);
            }
            return killed;
        }

        /// <summary>
        /// Kills the converter process without touching activeClose. ConvertVideo's cancel and
        /// error paths and ConverVideoUpstage's error path use it.
        /// </summary>
        public bool CutCovert()
        {
            return VideoHelper.killProcess();
        }

        /// <summary>
        /// Text placed between the PublishTip1 and PublishTip2 resources in the one-time HD tip. It
        /// is cleared once the tip has been handled, so later runs show no tip until it is set
        /// again.
        /// </summary>
        public string Not1080 { get; set; }

        /// <summary>
        /// Separate locks for the two conversion paths of the single-playlist VideoConvert.
        /// </summary>
        private static object lockConverVideoUpstage = new object();
        private static object lockConverVideo = new object();

        /// <summary>
        /// 检测是否需要转码，需要则启动转码程序，如不需要则直接复制视频到临时目录进行后续工作。
        /// </summary>
        /// <param name="VideoFileList"></param>
        /// <param name="isVplayer"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private bool ConvertVideo(List<WidgetData> VideoFileList, bool isVplayer = false, int height = 0)
        {
            // Runs two passes inside a WaitingBox on the UI dispatcher. Pass one probes every
            // video and copies those usable as is straight into PersonalFolder\Media. Pass two
            // transcodes the rest into VideoConvertPath and points the widgets at the outputs.
            // isContinue is shared with the box's close callback, which clears it to stop the
            // loops at their next probe check.
            bool isContinue = true;
            try
            {
                bool retBool = true;
                bool TipFor1080 = false;
                if (VideoFileList != null && VideoFileList.Count() > 0)
                {
                    string VideoSize = null;
                    string DxPath = null;
                    string OrgFilePath = null;
                    string DxFileFullPath = null;
                    // Resets the progress position; FileCount is set once the queue is known.
                    CurCount = 0;
                    Action action = () =>
                     {
                         WaitingBox.Show(new Action(() =>
                         {
                             try
                             {
                                 List<WidgetData> convertList = new List<WidgetData>();
                                 foreach (WidgetData item in VideoFileList)
                                 {
                                     // A missing source fails the whole run and stops before later
                                     // videos are probed.
                                     if (!File.Exists(item.originalDataSource))
                                     {
                                         retBool = false;
                                         return;
                                     }
                                     GetVideoDurationResModel ret = null;
                                     if (isVplayer)
                                     {
                                         ret = VideoHelper.TryPlayDurationVplayer(item.originalDataSource);
                                     }
                                     else
                                     {
                                         ret = VideoHelper.TryPlayDuration(item.originalDataSource, ItemType);
                                     }
                                     if (!isContinue)
                                     {
                                         return;
                                     }
                                     // Width comes from the probe's "WxH" text. Convert.ToInt32 of
                                     // a null string returns 0, so a missing size counts as
                                     // narrow.
                                     int videoWidth = Convert.ToInt32(ret.VideoSize?.Split('x')[0]);
                                     // HD sources are queued when 1080 output is requested. The
                                     // tip dialog is considered at most once per run.
                                     if (ret.IsHD && IsConvert1080)
                                     {
                                         //需要转码提示
                                         if (!TipFor1080)
                                         {
                                             TipFor1080 = true;
                                             Application.Current.Dispatcher.Invoke(new Action(() =>
                                             {
                                                 if (!string.IsNullOrWhiteSpace(Not1080))
                                                 {
                                                     string tipText = ResourceDictionaryManager.GetResource("PublishTip1") + Not1080 + ResourceDictionaryManager.GetResource("PublishTip2");
                                                     new ShowTipsAndNeverTip("PublishTip", tipText).ShowDialog();
                                                 }
                                                 Not1080 = "";
                                             }));
                                         }
                                         convertList.Add(item);
                                     }
                                     // A failed probe or a source wider than 1920 queues the
                                     // video, at most once per source path.
                                     if (!ret.Reslut || videoWidth > 1920)
                                     {
                                         if (convertList.Find(x => x.originalDataSource == item.originalDataSource) == null)
                                         {
                                             convertList.Add(item);
                                         }
                                     }
                                     else
                                     {
                                         // The video is usable as is. Its media name is the source
                                         // MD5 plus extension, with For1080 when IsConvert1080 is
                                         // set (e.g. ab12.mp4 or ab12For1080.mp4), and it is
                                         // copied into Media under that name. An HD video queued
                                         // above also takes this branch when its probe succeeded;
                                         // pass two overwrites these names if it converts the
                                         // video.
                                         string orgFilePath4 = "";
                                         if (!FilePathAndMD5Dic.ContainsKey(item.originalDataSource))
                                         {
                                             if (!FilePathAndMD5Dic.TryGetValue(item.originalDataSource, out orgFilePath4))
                                             {
                                                 orgFilePath4 = FileManager.GetMD5WithFilePath(item.originalDataSource);
                                             }
                                         }
                                         else
                                         {
                                             orgFilePath4 = FileManager.GetMD5WithFilePath(item.originalDataSource);
                                         }
                                         string ex = Path.GetExtension(item.originalDataSource);
                                         item.filesize = FileManager.GetFileSizeByFilePath(item.originalDataSource);
                                         if (IsConvert1080)
                                         {
                                             item.dataSource = orgFilePath4 + "For1080" + ex;
                                         }
                                         else
                                         {
                                             item.dataSource = orgFilePath4 + ex;
                                         }
                                         string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                                         if (!Directory.Exists(destPhoneMade))
                                         {
                                             Directory.CreateDirectory(destPhoneMade);
                                         }
                                         FileManager.CopyFile(item.originalDataSource, destPhoneMade + "\\" + item.dataSource);
                                         if (!FilePathAndMD5Dic.ContainsKey(item.originalDataSource))
                                         {
                                             FilePathAndMD5Dic.Add(item.originalDataSource, orgFilePath4);
                                         }
                                     }
                                 }
                                 // Nothing was queued, so the run ends here with retBool still
                                 // true.
                                 if (!(convertList?.Count > 0))
                                 {
                                     return;
                                 }
                                 FileCount = convertList.Count;
                                 foreach (WidgetData item in convertList)
                                 {
                                     string dx = null;
                                     CurCount = CurCount + 1;
                                     // The target size defaults to the widget layout and is
                                     // replaced below whenever the probe reports a size.
                                     VideoSize = item.layout.width + "x" + item.layout.height;
                                     DxPath = ConfigFileManager.VideoConvertPath;
                                      CurrtenFileName = item.name;
                                     // Pass two reads the saved first source, not the current
                                     // originalDataSource.
                                     OrgFilePath = item.TemporiginalDataSource;
                                     if (File.Exists(OrgFilePath))
                                     {
                                         string orgFileMD5 = FileManager.GetMD5WithFilePath(OrgFilePath);
                                         GetVideoDurationResModel ret = new GetVideoDurationResModel();
                                         if (isVplayer)
                                         {
                                             ret = VideoHelper.TryPlayDurationVplayer(OrgFilePath);
                                         }
                                         else
                                         {
                                             ret = VideoHelper.TryPlayDuration(OrgFilePath, ItemType);
                                         }
                                         if (!isContinue)
                                         {
                                             return;
                                         }
                                         string vs = ret.VideoSize;

                                         int tmpw = 0;
                                         int tmph = 0;
                                         int OrgWidth = 0;
                                         if (!string.IsNullOrWhiteSpace(vs))
                                         {
                                             if (vs.ToLower().Contains("x"))
                                             {
                                                 OrgWidth = Convert.ToInt32(vs.Split('x')[0]);
                                                 // The target never exceeds the source. A 3840x2160
                                                 // source in a 1000x600 layout gives 1000x600; a
                                                 // 640x360 source in the same layout gives 640x360
                                                 // before rounding.
                                                 tmpw = Math.Min(Convert.ToInt32(vs.Split('x')[0]), Convert.ToInt32(item.layout.width));
                                                 if (vs.Split('x')[1].Contains(" "))
                                                 {
                                                     string wh = vs.Split('x')[1];
                                                     tmph = Math.Min(Convert.ToInt32(wh.Split(' ')[0]), Convert.ToInt32(item.layout.height));
                                                 }
                                                 else
                                                 {
                                                     tmph = Math.Min(Convert.ToInt32(vs.Split('x')[1]), Convert.ToInt32(item.layout.height));
                                                 }

                                             }
                                             // On a long screen, the width is fixed at 1920 and
                                             // the height is the playlist height made even (1081
                                             // becomes 1082), or the clamped source height when no
                                             // height was given. ConvertSizeTo8 only clamps in
                                             // this mode. The adjusted height stays in effect for
                                             // later items.
                                             if (_isLongScreen)
                                             {
                                                 if (height % 2 != 0)
                                                 {
                                                     height++;
                                                 }
                                                 if (height == 0)
                                                 {
                                                     VideoSize = ConvertSizeTo8(1920 + "x" + tmph, _isLongScreen);
                                                 }
                                                 else
                                                 {
                                                     VideoSize = ConvertSizeTo8(1920 + "x" + height, _isLongScreen);
                                                 }
                                             }
                                             else
                                             {
                                                 // Otherwise both sides round up to multiples of 8,
                                                 // so 1001x599 becomes 1008x600.
                                                 VideoSize = ConvertSizeTo8(tmpw + "x" + tmph);
                                             }
                                         }

                                         if (IsConvert1080)
                                         {

                                             // The output name combines the source MD5 and the
                                             // target size, e.g. ab12-1008x600.mp4 or
                                             // ab12-1008x600For1080.mp4. An earlier conversion
                                             // with the same inputs is reused instead of being
                                             // redone.
                                             DxFileFullPath = System.IO.Path.Combine(DxPath, orgFileMD5 + "-" + VideoSize + "For1080.mp4");
                                         }
                                         else
                                         {

                                             DxFileFullPath = System.IO.Path.Combine(DxPath, orgFileMD5 + "-" + VideoSize + ".mp4");
                                         }
                                         // For an existing output, only its MD5 is taken.
                                         if (File.Exists(DxFileFullPath))
                                         {
                                             if (!FilePathAndMD5Dic.ContainsKey(DxFileFullPath))
                                             {
                                                 if (!FilePathAndMD5Dic.TryGetValue(DxFileFullPath, out dx))
                                                 {
                                                     dx = FileManager.GetMD5WithFilePath(DxFileFullPath);
                                                 }
                                             }
                                             else
                                             {
                                                 dx = FileManager.GetMD5WithFilePath(DxFileFullPath);
                                             }
                                         }
                                         else
                                         {
                                             // Converter choice: a long screen uses H265 only for
                                             // sources wider than 1920 or a failed probe; ItemType
                                             // other than 0 uses H265 only when the probe failed;
                                             // ItemType 0 uses H264, in its 1080 form when
                                             // IsConvert1080 is set.
                                             if (_isLongScreen)
                                             {
                                                 if (OrgWidth > 1920 || !ret.Reslut)
                                                 {
                                                     VideoHelper.VideoConverterToH265(OrgFilePath, DxFileFullPath, VideoSize, ItemType, _isLongScreen);
                                                 }
                                             }
                                             else
                                             {
                                                 if (ItemType != 0)
                                                 {
                                                     if (!ret.Reslut || _isLongScreen)
                                                     {
                                                         VideoHelper.VideoConverterToH265(OrgFilePath, DxFileFullPath, VideoSize, ItemType, _isLongScreen);
                                                     }
                                                 }
                                                 else
                                                 {
                                                     if (IsConvert1080)
                                                     {
                                                         if (ItemType == -1)
                                                         {
                                                             VideoHelper.VideoConverterToH264For1080ForA40(OrgFilePath, DxFileFullPath, null);
                                                         }
                                                         else
                                                         {
                                                             VideoHelper.VideoConverterToH264For1080(OrgFilePath, DxFileFullPath, VideoSize, _isLongScreen);
                                                         }
                                                     }
                                                     else
                                                     {
                                                         VideoHelper.VideoConverterToH264(OrgFilePath, DxFileFullPath, VideoSize, _isLongScreen);
                                                     }
                                                 }
                                             }
                                             // Success is judged by the output file existing. When
                                             // no converter ran or it produced nothing, dx stays
                                             // null and the widget keeps its pass-one names.
                                             if (File.Exists(DxFileFullPath))
                                             {
                                                 if (!FilePathAndMD5Dic.ContainsKey(DxFileFullPath))
                                                 {
                                                     if (!FilePathAndMD5Dic.TryGetValue(DxFileFullPath, out dx))
                                                     {
                                                         dx = FileManager.GetMD5WithFilePath(DxFileFullPath);
                                                     }
                                                 }
                                                 else
                                                 {
                                                     dx = FileManager.GetMD5WithFilePath(DxFileFullPath);
                                                 }
                                             }
                                         }
                                     }
                                     // The widget now points at the converted file:
                                     // originalDataSource becomes the output path, and dataSource
                                     // becomes its MD5 plus .mp4, with For1080 when set. The file
                                     // is copied into Media under that name.
                                     if (dx != null)
                                     {
                                         string exname = Path.GetExtension(DxFileFullPath);

                                         item.filesize = FileManager.GetFileSizeByFilePath(DxFileFullPath);
                                         if (IsConvert1080)
                                         {
                                             item.dataSource = dx + "For1080" + exname;
                                         }
                                         else
                                         {
                                             item.dataSource = dx + exname;
                                         }
                                         item.originalDataSource = DxFileFullPath;
                                         string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                                         if (!Directory.Exists(destPhoneMade))
                                         {
                                             Directory.CreateDirectory(destPhoneMade);
                                         }
                                         FileManager.CopyFile(item.originalDataSource, destPhoneMade + "\\" + item.dataSource);
                                         if (_isChangWidgetName)
                                         {
                                             item.name = Path.GetFileName(DxFileFullPath);
                                         }
                                         if (!FilePathAndMD5Dic.ContainsKey(item.originalDataSource))
                                         {
                                             FilePathAndMD5Dic.Add(item.originalDataSource, dx);
                                         }
                                     }
                                 }
                             }
                             catch (Exception)
                             {
                                 // An error while the run is still active kills the converter and,
                                 // after a one-second pause, deletes the partial output. A user
                                 // close has already done this in the callback.
                                 if (isContinue)
                                 {
                                     CutCovert();
                                     System.Threading.Thread.Sleep(1000);
                                     if (File.Exists(DxFileFullPath))
                                     {
                                         File.Delete(DxFileFullPath);
                                     }
                                 }
                                 retBool = false;
                             }
                         }), out ShowBox, ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideo"), "", "", s =>
                         {
                             // Close callback: any call stops the loops, and only "close" also
                             // kills the converter, deletes the partial output and marks the run
                             // as failed.
                             isContinue = false;
                             if (s == "close")
                             {
                                 CutCovert();
                                 System.Threading.Thread.Sleep(1000);
                                 if(File.Exists(DxFileFullPath))
                                 {
                                     File.Delete(DxFileFullPath);
                                 }
                                 retBool = false;
                             }
                         }, true, false, 10000, true, false);
                     };
                    // The box and all of its work run through the UI dispatcher, and retBool is
                    // read once Invoke returns.
                    Application.Current.Dispatcher.Invoke(action);
                }
                return retBool;
            }
            catch (Exception)
            {
                // An exception outside the box kills the converter unless the user has already
                // stopped the run.
                if (isContinue)
                {
                    CutCovert();
                }
                return false;
            }
        }

        /// <summary>
        /// 长屏视频转码，不显示进度窗口，可通过 activeClose 中止。
        /// </summary>
        private bool ConverVideoUpstage(List<WidgetData> VideoFileList, bool isVplayer = false, int height = 0)
        {
            // Headless variant of ConvertVideo for long-screen playlists: the same two passes and
            // naming, with no waiting box. activeClose is checked before and after every probe, so
            // CutCovertT can stop it. A missing source or an abort during probing returns false.
            try
            {
                bool retBool = true;
                bool TipFor1080 = false;
                if (VideoFileList != null && VideoFileList.Count() > 0)
                {
                    string VideoSize = null;
                    string DxPath = null;
                    string OrgFilePath = null;
                    string DxFileFullPath = null;
                    CurCount = 0;
                    try
                    {
                        List<WidgetData> convertList = new List<WidgetData>();
                        foreach (WidgetData item in VideoFileList)
                        {
                            if (!File.Exists(item.originalDataSource))
                            {
                                return false;
                            }
                            GetVideoDurationResModel ret = null;
                            if (activeClose)
                            {
                                return false;
                            }
                            if (isVplayer)
                            {
                                ret = VideoHelper.TryPlayDurationVplayer(item.originalDataSource);
                            }
                            else
                            {
                                ret = VideoHelper.TryPlayDuration(item.originalDataSource, ItemType);
                            }
                            if (activeClose)
                            {
                                return false;
                            }
                            int videoWidth = Convert.ToInt32(ret.VideoSize?.Split('x')[0]);
                            // Long-screen sources wider than 1920 are queued without a tip.
                            // Setting TipFor1080 here also suppresses the HD tip for the rest of
                            // the run.
                            if (_isLongScreen && videoWidth > 1920)
                            {
                                TipFor1080 = true;
                                convertList.Add(item);
                            }
                            else
                            {
                                if (ret.IsHD && IsConvert1080)
                                {
                                    if (!TipFor1080)
                                    {
                                        TipFor1080 = true;
                                        Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (!string.IsNullOrWhiteSpace(Not1080))
                                            {
                                                string tipText = ResourceDictionaryManager.GetResource("PublishTip1") + Not1080 + ResourceDictionaryManager.GetResource("PublishTip2");
                                                new ShowTipsAndNeverTip("PublishTip", tipText).ShowDialog();
                                            }
                                            Not1080 = "";
                                        }));
                                    }
                                    convertList.Add(item);
                                }
                                // A failed probe queues the video. Width was already handled above
                                // for long screens, so it is not tested again here.
                                if (!ret.Reslut)
                                {
                                    convertList.Add(item);
                                }
                                else
                                {
                                    string orgFilePath4 = "";
                                    if (!FilePathAndMD5Dic.ContainsKey(item.originalDataSource))
                                    {
                                        if (!FilePathAndMD5Dic.TryGetValue(item.originalDataSource, out orgFilePath4))
                                        {
                                            orgFilePath4 = FileManager.GetMD5WithFilePath(item.originalDataSource);
                                        }
                                    }
                                    else
                                    {
                                        orgFilePath4 = FileManager.GetMD5WithFilePath(item.originalDataSource);
                                    }
                                    string ex = Path.GetExtension(item.originalDataSource);
                                    item.filesize = FileManager.GetFileSizeByFilePath(item.originalDataSource);
                                    if (IsConvert1080)
                                    {
                                        item.dataSource = orgFilePath4 + "For1080" + ex;
                                    }
                                    else
                                    {
                                        item.dataSource = orgFilePath4 + ex;
                                    }
                                    string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                                    if (!Directory.Exists(destPhoneMade))
                                    {
                                        Directory.CreateDirectory(destPhoneMade);
                                    }
                                    FileManager.CopyFile(item.originalDataSource, destPhoneMade + "\\" + item.dataSource);
                                    if (!FilePathAndMD5Dic.ContainsKey(item.originalDataSource))
                                    {
                                        FilePathAndMD5Dic.Add(item.originalDataSource, orgFilePath4);
                                    }
                                }
                            }
                        }
                        // Nothing is left to transcode when every video could be used as is.
                        if (!(convertList?.Count > 0))
                        {
                            return true;
                        }
                        // Queue size for the progress text, although no box is shown on this path.
                        FileCount = convertList.Count;
                        foreach (WidgetData item in convertList)
                        {
                            string dx = null;
                            CurCount++;
                            VideoSize = item.layout.width + "x" + item.layout.height;
                            DxPath = ConfigFileManager.VideoConvertPath;
                            CurrtenFileName = item.name;
                            OrgFilePath = item.TemporiginalDataSource;
                            if (File.Exists(OrgFilePath))
                            {
                                string orgFileMD5 = FileManager.GetMD5WithFilePath(OrgFilePath);
                                GetVideoDurationResModel ret = new GetVideoDurationResModel();
                                // An abort before or after a probe returns false without
                                // converting.
                                if (activeClose)
                                {
                                    return false;
                                }
                                if (isVplayer)
                                {
                                    ret = VideoHelper.TryPlayDurationVplayer(OrgFilePath);
                                }
                                else
                                {
                                    ret = VideoHelper.TryPlayDuration(OrgFilePath, ItemType);
                                }
                                if (activeClose)
                                {
                                    return false;
                                }
                                string vs = ret.VideoSize;
                                int tmpw = 0;
                                int tmph = 0;
                                int OrgWidth = 0;
                                if (!string.IsNullOrWhiteSpace(vs))
                                {
                                    if (vs.ToLower().Contains("x"))
                                    {
                                        OrgWidth = Convert.ToInt32(vs.Split('x')[0]);
                                        tmpw = Math.Min(Convert.ToInt32(vs.Split('x')[0]), Convert.ToInt32(item.layout.width));
                                        if (vs.Split('x')[1].Contains(" "))
                                        {
                                            string wh = vs.Split('x')[1];
                                            tmph = Math.Min(Convert.ToInt32(wh.Split(' ')[0]), Convert.ToInt32(item.layout.height));
                                        }
                                        else
                                        {
                                            tmph = Math.Min(Convert.ToInt32(vs.Split('x')[1]), Convert.ToInt32(item.layout.height));
                                        }
                                    }
                                    // Same long-screen and rounding rules as in ConvertVideo.
                                    if (_isLongScreen)
                                    {
                                        if (height % 2 != 0)
                                        {
                                            height++;
                                        }
                                        if (height == 0)
                                        {
                                            VideoSize = ConvertSizeTo8(1920 + "x" + tmph, _isLongScreen);
                                        }
                                        else
                                        {
                                            VideoSize = ConvertSizeTo8(1920 + "x" + height, _isLongScreen);
                                        }
                                    }
                                    else
                                    {
                                        VideoSize = ConvertSizeTo8(tmpw + "x" + tmph);
                                    }
                                }
                                if (IsConvert1080)
                                {
                                    DxFileFullPath = System.IO.Path.Combine(DxPath, orgFileMD5 + "-" + VideoSize + "For1080.mp4");
                                }
                                else
                                {
                                    DxFileFullPath = System.IO.Path.Combine(DxPath, orgFileMD5 + "-" + VideoSize + ".mp4");
                                }
                                if (File.Exists(DxFileFullPath))
                                {
                                    if (!FilePathAndMD5Dic.ContainsKey(DxFileFullPath))
                                    {
                                        if (!FilePathAndMD5Dic.TryGetValue(DxFileFullPath, out dx))
                                        {
                                            dx = FileManager.GetMD5WithFilePath(DxFileFullPath);
                                        }
                                    }
                                    else
                                    {
                                        dx = FileManager.GetMD5WithFilePath(DxFileFullPath);
                                    }
                                }
                                else
                                {
                                    if (_isLongScreen)
                                    {
                                        if (OrgWidth > 1920 || !ret.Reslut)
                                        {
                                            // Only this branch records the output path; other
                                            // converter calls leave DxFileFullPathTemp at its
                                            // previous value.
                                            DxFileFullPathTemp = DxFileFullPath;
                                            VideoHelper.VideoConverterToH265(OrgFilePath, DxFileFullPath, VideoSize, ItemType, _isLongScreen);
                                            // An abort during conversion returns true without
                                            // updating the widget. CutCovertT's caller receives
                                            // the output path instead.
                                            if (activeClose)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ItemType != 0)
                                        {
                                            if (!ret.Reslut || _isLongScreen)
                                            {
                                                VideoHelper.VideoConverterToH265(OrgFilePath, DxFileFullPath, VideoSize, ItemType, _isLongScreen);
                                            }
                                        }
                                        else
                                        {
                                            if (IsConvert1080)
                                            {
                                                if (ItemType == -1)
                                                {
                                                    VideoHelper.VideoConverterToH264For1080ForA40(OrgFilePath, DxFileFullPath, null);
                                                }
                                                else
                                                {
                                                    VideoHelper.VideoConverterToH264For1080(OrgFilePath, DxFileFullPath, VideoSize, _isLongScreen);
                                                }
                                            }
                                            else
                                            {
                                                VideoHelper.VideoConverterToH264(OrgFilePath, DxFileFullPath, VideoSize, _isLongScreen);
                                            }
                                        }
                                    }
                                    if (File.Exists(DxFileFullPath))
                                    {
                                        if (!FilePathAndMD5Dic.ContainsKey(DxFileFullPath))
                                        {
                                            if (!FilePathAndMD5Dic.TryGetValue(DxFileFullPath, out dx))
                                            {
                                                dx = FileManager.GetMD5WithFilePath(DxFileFullPath);
                                            }
                                        }
                                        else
                                        {
                                            dx = FileManager.GetMD5WithFilePath(DxFileFullPath);
                                        }
                                    }
                                }
                            }
                            // Points the widget at the output, as ConvertVideo does, including the
                            // optional rename and the cache entry.
                            if (dx != null)
                            {
                                string exname = Path.GetExtension(DxFileFullPath);
                                item.filesize = FileManager.GetFileSizeByFilePath(DxFileFullPath);
                                if (IsConvert1080)
                                {
                                    item.dataSource = dx + "For1080" + exname;
                                }
                                else
                                {
                                    item.dataSource = dx + exname;
                                }
                                item.originalDataSource = DxFileFullPath;
                                string destPhoneMade = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
                                if (!Directory.Exists(destPhoneMade))
                                {
                                    Directory.CreateDirectory(destPhoneMade);
                                }
                                FileManager.CopyFile(item.originalDataSource, destPhoneMade + "\\" + item.dataSource);
                                if (_isChangWidgetName)
                                {
                                    item.name = Path.GetFileName(DxFileFullPath);
                                }
                                if (!FilePathAndMD5Dic.ContainsKey(item.originalDataSource))
                                {
                                    FilePathAndMD5Dic.Add(item.originalDataSource, dx);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Errors kill any running converter and report failure. No partial output
                        // is deleted on this path.
                        CutCovert();
                        retBool = false;
                    }
                }
                return retBool;
            }
            catch (Exception)
            {
                // Outer guard: the same kill, then false.
                CutCovert();
                return false;
            }
        }
    }
}
