/*
 * Turns a stored widget row into an editable widget. Its layout, border, constraints and
 * animations are parsed from JSON, and its metadata becomes a typed object chosen by the widget's
 * media type. Edits to dataSource, duration or the entry animation are copied into the shared
 * media configuration by UpdateConfigValue, which stores a separate copy of the widget under its
 * media type. The IsLoadingInfo flag separates loading from editing: while it is true, those
 * change notifications write nothing. SpecMediaTranscodingReJson is a separate JSON shape carrying
 * input and output paths plus media info for transcoding.
 */
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Model.JsonModel.Rss;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;
using System.Windows;
using Evtavo.Platform.Model.JsonModel.RealTimeMedia;
using Evtavo.Platform.Model.JsonModel.ColorfulText;
using System.Windows.Media.Imaging;
using Evtavo.Platform.Model.JsonModel.Table;
using Evtavo.Platform.Model.JsonModel.CountDown;

namespace Evtavo.Platform.Source.Data
{
    [Serializable()]
    public class WidgetData : Widget
    {
        public WidgetData()
        {
            // The default constructor creates every nested object, so none of these properties is
            // null on a new widget. It also wires the entry animation's change callback.
            _layout = new layout();
            _inAnimation = new InAnimation();
            _inAnimation.PropertyChangedAction = AnimationPropertyChanged;
            _outAnimation = new outAnimation();

            _border = new Border();
            _constraints = new List<constraints>();

            // The fields above are assigned directly and the handler is attached afterwards, so
            // nothing in this constructor writes the media configuration.
            PropertyChanged += WidgetData_PropertyChanged;
        }

        Model.JsonModel.FoldModel _fold;
        /// <summary>
        /// 折叠属性
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fold")]
        public Model.JsonModel.FoldModel Fold
        {
            get { return _fold; }
            set { SetProperty<Model.JsonModel.FoldModel>(ref _fold, value, "Fold"); }
        }

        [JsonIgnore]
        public string TemporiginalDataSource
        {
            get;
            set;
        }

        int? _viewOrder;
        /// <summary>
        /// Page内排序的一个属性，目前用于列表
        /// </summary>
        [JsonIgnore]
        public int? viewOrder
        {
            get { return _viewOrder; }
            set { SetProperty<int?>(ref _viewOrder, value, "viewOrder"); }
        }

        layout _layout;
        public layout layout
        {
            get { return _layout; }
            set { SetProperty<layout>(ref _layout, value, "layout"); }
        }

        InAnimation _inAnimation;
        public InAnimation inAnimation
        {
            get { return _inAnimation; }
            set { SetProperty<InAnimation>(ref _inAnimation, value, "inAnimation"); }
        }

        outAnimation _outAnimation;
        public outAnimation outAnimation
        {
            get { return _outAnimation; }
            set { _outAnimation = value; }
        }

        Border _border;
        /// <summary>
        /// border and constraints assign their fields directly rather than through SetProperty, so
        /// setting them raises no change name for the handler.
        /// </summary>
        public Border border
        {
            get { return _border; }
            set { _border = value; }
        }

        List<constraints> _constraints;
        public List<constraints> constraints
        {
            get { return _constraints; }
            set { _constraints = value; }
        }

        object _metadata;
        public object metadata
        {
            get { return _metadata; }
            set { SetProperty<object>(ref _metadata, value, "metadata"); }
        }


        bool _isSelected;
        [Newtonsoft.Json.JsonIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty<bool>(ref _isSelected, value, "IsSelected"); }
        }


        bool _isCanXYZWH;
        [Newtonsoft.Json.JsonIgnore]
        public bool IsCanXYZWH
        {
            get { return _isCanXYZWH; }
            set { SetProperty<bool>(ref _isCanXYZWH, value, "IsCanXYZWH"); }
        }

        BitmapSource _showPicSource;
        [Newtonsoft.Json.JsonIgnore]
        public BitmapSource ShowPicSource
        {
            get { return _showPicSource; }
            set { SetProperty<BitmapSource>(ref _showPicSource, value, "ShowPicSource"); }
        }

        string _showPic;
        [Newtonsoft.Json.JsonIgnore]
        public string ShowPic
        {
            get { return _showPic; }
            set { SetProperty<string>(ref _showPic, value, "ShowPic"); }
        }

        string _displayRatio;
        /// <summary>
        /// 显示比例（如 "FULL" 铺满）
        /// </summary>
        public string displayRatio
        {
            get { return _displayRatio; }
            set { _displayRatio = value; }
        }

        string _audioGroup;
        public string AudioGroup
        {
            get { return _audioGroup; }
            set { _audioGroup = value; }
        }

        bool _canModifyDuration;
        [Newtonsoft.Json.JsonIgnore]
        public bool CanModifyDuration
        {
            get { return _canModifyDuration; }
            set { SetProperty<bool>(ref _canModifyDuration, value, "CanModifyDuration"); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public SpecMediaTranscodingReJson specMediaTranscodingReJson { get; set; }




        /// <summary>
        /// Only "dataSource" and "duration" changes reach the configuration; other names, including
        /// metadata and layout, are ignored here.
        /// </summary>
        void WidgetData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "dataSource":
                case "duration":
                    if (!IsLoadingInfo)
                    {
                        UpdateConfigValue();
                    }
                    break;
            }
        }

        /// <summary>
        /// Called through the InAnimation's PropertyChangedAction and applies the same
        /// IsLoadingInfo guard as the property handler.
        /// </summary>
        private void AnimationPropertyChanged()
        {
            if (!IsLoadingInfo)
            {
                UpdateConfigValue();
            }
        }

        public WidgetData(Widget DBWidget)
        {
            // The handler is attached first and IsLoadingInfo is raised next, so copying
            // dataSource and duration below triggers no configuration write.
            PropertyChanged += WidgetData_PropertyChanged;

            IsLoadingInfo = true;

            // These defaults are replaced by the deserialized values further down; inAnimation has
            // no default here and is set only from JSON.
            _layout = new layout();
            _outAnimation = new outAnimation();

            _border = new Border();
            _constraints = new List<constraints>();

            uuid = DBWidget.uuid;
            backgroundColor = DBWidget.backgroundColor;
            backgroundDrawable = DBWidget.backgroundDrawable;
            backgroundMusic = DBWidget.backgroundMusic;
            dataSource = DBWidget.dataSource;
            desktop_createdTime = DBWidget.desktop_createdTime;
            desktop_updateTime = DBWidget.desktop_updateTime;
            filesize = DBWidget.filesize;
            duration = DBWidget.duration;
            Id = DBWidget.Id;
            name = DBWidget.name;
            originalDataSource = DBWidget.originalDataSource;

            repeatCount = DBWidget.repeatCount;
            zOrder = DBWidget.zOrder;
            type = DBWidget.type;
            enable = DBWidget.enable;

            // Each JSON column is parsed with iJsonConvert while loading is still flagged.
            // inAnimation and layout go through SetProperty, so the flag keeps the handler from
            // acting on them.
            border = iJsonConvert.DeserializeObject<Border>(DBWidget.border);
            constraints = iJsonConvert.DeserializeObject<List<constraints>>(DBWidget.constraints);
            outAnimation = iJsonConvert.DeserializeObject<outAnimation>(DBWidget.outAnimation);
            inAnimation = iJsonConvert.DeserializeObject<InAnimation>(DBWidget.inAnimation);
            // The callback is attached to the object just deserialized so that its changes reach
            // AnimationPropertyChanged.
            inAnimation.PropertyChangedAction = AnimationPropertyChanged;
            layout = iJsonConvert.DeserializeObject<layout>(DBWidget.layout);

            // Loading ends before metadata is handled. metadata is not among the names the handler
            // reacts to, so the assignments below write no configuration.
            IsLoadingInfo = false;

            // A stored metadata string that is null or the literal text "null" skips the typed
            // parsing. Otherwise DBWidget.type must name a MediaTypeEnum member, or Enum.Parse
            // throws.
            if (DBWidget.metadata != null && DBWidget.metadata != "null")
            {
                // The local type shadows the type property inside this block; the property still
                // holds the stored string.
                var type = (MediaTypeEnum)Enum.Parse(typeof(MediaTypeEnum), DBWidget.type);
                switch (type)
                {
                    // Text widgets keep metadata null even when stored metadata exists, and media
                    // types with no case here are left unset in the same way.
                    case MediaTypeEnum.ARCH_TEXT:   // 文字信息
                        break;

                    case MediaTypeEnum.VIDEO:
                        VideoMediaData videomediaData = iJsonConvert.DeserializeObject<VideoMediaData>(DBWidget.metadata);
                        metadata = videomediaData;
                        break;
                    case MediaTypeEnum.RICH_TEXT:
                        RichTextInfo textInfo = iJsonConvert.DeserializeObject<RichTextInfo>(DBWidget.metadata);
                        // The deserialized rich-text info has its own IsLoadingInfo flag, which is
                        // cleared here once the info is attached.
                        textInfo.IsLoadingInfo = false;
                        metadata = textInfo;
                        break;

                    case MediaTypeEnum.ANALOG_CLOCK:
                        AnalogClock analogClockInfo = iJsonConvert.DeserializeObject<AnalogClock>(DBWidget.metadata);
                        metadata = analogClockInfo;
                        break;

                    case MediaTypeEnum.DIGITAL_CLOCK:
                        DigitalClockContent digitalClockInfo = iJsonConvert.DeserializeObject<DigitalClockContent>(DBWidget.metadata);
                        metadata = digitalClockInfo;
                        break;

                    case MediaTypeEnum.SIMPLE_RSS:
                        RssMediaInfo rssMediaInfo = iJsonConvert.DeserializeObject<RssMediaInfo>(DBWidget.metadata);
                        metadata = rssMediaInfo;
                        break;

                    case MediaTypeEnum.SIMPLE_WEATHER:
                        var weatherMediaInfo = iJsonConvert.DeserializeObject<WeatherMediaInfo>(DBWidget.metadata);
                        metadata = weatherMediaInfo;
                        var weatherTem = metadata as WeatherMediaInfo;
                        // SingleLineVisibility is derived from IsShowInOneLine: true gives Visible
                        // and false gives Collapsed.
                        if (weatherTem != null)
                        {
                            if (!weatherTem.IsShowInOneLine)
                            {
                                weatherTem.SingleLineVisibility = Visibility.Collapsed;
                            }
                            else
                            {
                                weatherTem.SingleLineVisibility = Visibility.Visible;
                            }
                        }
                        break;

                    case MediaTypeEnum.RT_MEDIA:
                        RealTimeMediaInfo realTimeMediaInfo = iJsonConvert.DeserializeObject<RealTimeMediaInfo>(DBWidget.metadata);
                        metadata = realTimeMediaInfo;
                        break;

                    case MediaTypeEnum.COLORFUL_TEXT:
                        ColorfulTextMediaInfo colorfulTextMediaInfo = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(DBWidget.metadata);
                        metadata = colorfulTextMediaInfo;
                        break;

                    case MediaTypeEnum.TABLE:
                        TableInfo tableInfo = iJsonConvert.DeserializeObject<TableInfo>(DBWidget.metadata);
                        metadata = tableInfo;
                        break;

                    case MediaTypeEnum.OfficeControl:

                        OfficeData officeData = iJsonConvert.DeserializeObject<OfficeData>(DBWidget.metadata);
                        metadata = officeData;

                        break;

                    case MediaTypeEnum.STREAM_MEDIA:
                        SteamMediaData steamMediaData = iJsonConvert.DeserializeObject<SteamMediaData>(DBWidget.metadata);
                        metadata = steamMediaData;
                        break;


                    case MediaTypeEnum.COUNT_TIMER:

                        CountdownMediaInfo countdownMedia = iJsonConvert.DeserializeObject<CountdownMediaInfo>(DBWidget.metadata);
                        metadata = countdownMedia;

                        // countData is the same object just assigned to metadata, so filling its
                        // Units changes the widget's metadata.
                        var countData = (CountdownMediaInfo)metadata;
                        // A missing or short unit list is replaced whole. For example, a stored
                        // list of three units becomes the four default ones, while a list of four
                        // or more is kept.
                        if (countData.Units == null || (countData.Units != null && countData.Units.Count < 4))
                        {
                            // The four units run from days down to seconds, with plural, singular
                            // and zero texts read from the resource dictionary at load time.
                            countData.Units = new List<CDUnit>()
                        {
                            new CDUnit(){ Name = "$Ud", Plural = ResourceDictionaryManager.GetResource("UnitDays"), Singular = ResourceDictionaryManager.GetResource("UnitDay"), Zero = ResourceDictionaryManager.GetResource("UnitDayZero") },
                            new CDUnit(){ Name = "$UH", Plural = ResourceDictionaryManager.GetResource("UnitHours"), Singular = ResourceDictionaryManager.GetResource("UnitHour"), Zero = ResourceDictionaryManager.GetResource("UnitHourZero") },
                            new CDUnit(){ Name = "$Um", Plural = ResourceDictionaryManager.GetResource("UnitMins"), Singular = ResourceDictionaryManager.GetResource("UnitMin"), Zero = ResourceDictionaryManager.GetResource("UnitMinZero") },
                            new CDUnit(){ Name = "$Us", Plural = ResourceDictionaryManager.GetResource("UnitSecs"), Singular = ResourceDictionaryManager.GetResource("UnitSec"), Zero = ResourceDictionaryManager.GetResource("UnitSecZero") },
                        };
                        }

                        break;
                }
            }
            else if ((MediaTypeEnum)System.Enum.Parse(typeof(MediaTypeEnum), DBWidget.type) == MediaTypeEnum.VIDEO)
            {
                VideoMediaData videomediaData = new VideoMediaData();
                metadata = videomediaData;
            }
        }






        /// <summary>
        /// 把当前实体的设置写入到配置文件
        /// </summary>
        private void UpdateConfigValue()
        {
            WidgetData clone = new WidgetData();
            // Serializing and deserializing through the data-contract JSON helpers yields separate
            // objects, so later edits to this widget do not change the stored configuration entry.
            clone = Public.Util.XBitConverter.DataContractJsonDeserialize<WidgetData>(Public.Util.XBitConverter.DataContractJsonSerialize(this));
            // When no configuration list is loaded, nothing is written.
            if (ConfigFileManager.MediaDateConfigFile.MediaDateConfig != null)
            {
                for (int i = 0; i < ConfigFileManager.MediaDateConfigFile.MediaDateConfig.Count; i++)
                {
                    // Entries match when the enum name equals the widget's type string. For
                    // example, a widget of type "VIDEO" replaces the MediaData of the VIDEO entry
                    // and returns.
                    if (ConfigFileManager.MediaDateConfigFile.MediaDateConfig[i].MediaType.ToString() == type)
                    {
                        ConfigFileManager.MediaDateConfigFile.MediaDateConfig[i].MediaData = clone;
                        return;
                    }
                }
                // Without a matching entry a new one is appended; Enum.Parse throws if type names
                // no MediaTypeEnum member.
                ConfigFileManager.MediaDateConfigFile.MediaDateConfig.Add(new Configs.MediaPrptConfigItem() { MediaType = (MediaTypeEnum)System.Enum.Parse(typeof(MediaTypeEnum), type), MediaData = clone });
            }
        }
    }

    /// <summary>
    /// 工时长需要特殊转码的传入json
    /// </summary>
    public class SpecMediaTranscodingReJson
    {
        /// <summary>
        /// 输入文件路径含后缀
        /// </summary>
        [Newtonsoft.Json.JsonProperty("inputFilePath")]
        public string InputFilePath { get; set; }

        /// <summary>
        /// 输出文件名
        /// </summary>
        [Newtonsoft.Json.JsonProperty("outputFilePath")]
        public string OutputFilePath { get; set; }

        /// <summary>
        /// 媒体信息
        /// </summary>
        public MediaInfo mediaInfo { get; set; }
    }
}
