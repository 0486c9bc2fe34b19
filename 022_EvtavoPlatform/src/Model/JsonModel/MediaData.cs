/*
 * Declares three bindable models for media content, mapped to JSON keys by Newtonsoft.Json.
 * PictureItem describes one picture with its source paths, enable flag, play duration and in and
 * out animations. PictureList groups such items with scroll, twinkle, switching and Office
 * settings, starting with an empty list and preset scroll and twinkle values. VideoMediaData
 * carries a volume that starts at 100 and calls UpdateConfigValue whenever a Volume change is
 * reported after construction.
 */
using System;
using System.Collections.ObjectModel;
using Evtavo.Platform.Enums;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Source.JsonModel;
using Newtonsoft.Json;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.JsonModel.RichText;

namespace Evtavo.Platform.Model.JsonModel
{
    /// <summary>
    /// 图片项
    /// </summary>
    public class PictureItem : ViewModelBase
    {
        /// <summary>
        /// Like every PictureItem property except InAnimation, this setter writes the field
        /// directly and raises no change notification, so bound views do not refresh when it is set
        /// in code.
        /// </summary>
        private int _id;

        /// <summary>
        /// ID
        /// </summary>
        [JsonProperty("id")]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _originalDataSource;

        /// <summary>
        /// 原图路径
        /// </summary>
        [JsonProperty("originalDataSource")]
        public string OriginalDataSource
        {
            get { return _originalDataSource; }
            set { _originalDataSource = value; }
        }


        private string _dataSource;

        /// <summary>
        /// 地址
        /// </summary>
        [JsonProperty("dataSource")]
        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// Serialized as "enable" although the property is IsEnable; it defaults to false, unlike
        /// FoldModel.Enable.
        /// </summary>
        private bool _isEnable;

        /// <summary>
        /// 是否启用
        /// </summary>
        [JsonProperty("enable")]
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }

        /// <summary>
        /// A long whose unit is neither checked nor converted here.
        /// </summary>
        private long _duration;

        /// <summary>
        /// 播放时长
        /// </summary>
        [JsonProperty("duration")]
        public long Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        private Animation _inanimation;

        /// <summary>
        /// 进入动画
        /// </summary>
        [JsonProperty("inAnimation")]
        public Animation InAnimation
        {
            get { return _inanimation; }
            set { SetProperty(ref _inanimation, value); }
        }

        private Animation _outanimation;

        /// <summary>
        /// 退出动画
        /// </summary>
        [JsonProperty("outAnimation")]
        public Animation OutAnimation
        {
            get { return _outanimation; }
            set { _outanimation = value; }
        }
    }


    /// <summary>
    /// 图片列表
    /// </summary>
    public class PictureList : ViewModelBase
    {
        private string _guid;
        /// <summary>
        /// GUID
        /// </summary>
        [JsonProperty("guid")]
        public string Guid
        {
            get { return _guid; }
            set { SetProperty(ref _guid, value); }
        }

        private int _imageType;

        /// <summary>
        /// ImageType, FixedRows and OfficeType carry no JsonProperty attribute, so Newtonsoft.Json
        /// writes them under their C# names rather than lowercase keys.
        /// </summary>
        public int ImageType
        {
            get { return _imageType; }
            set { SetProperty(ref _imageType, value); }
        }

        /// <summary>
        /// Each new list starts with a scroll effect of speed 3 moving MARQUEE_UP, so a list saved
        /// without touching its scroll settings carries these values.
        /// </summary>
        private ScrollAttributes _scrollAttributes = new ScrollAttributes() { Effect = new ScrollEffect() { Speed = 3, MoveType = MoveType.MARQUEE_UP } };
        [JsonProperty("scrollAttributes")]
        public ScrollAttributes ScrollAttributes
        {
            get { return _scrollAttributes; }
            set { SetProperty(ref _scrollAttributes, value); }
        }

        /// <summary>
        /// Twinkling starts disabled, with speed 0.
        /// </summary>
        private RichText.TwinkleAttributes _twinkleAttributes = new RichText.TwinkleAttributes() { Enable = false, Speed = 0 };
        [JsonProperty("twinkleAttributes")]
        public RichText.TwinkleAttributes TwinkleAttributes
        {
            get { return _twinkleAttributes; }
            set { SetProperty(ref _twinkleAttributes, value); }
        }

        private SwitchingType _type;

        /// <summary>
        /// 切换方式
        /// </summary>
        [JsonProperty("type")]
        public SwitchingType Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        private int _fixedRows;

        /// <summary>
        /// 固定行数
        /// </summary>
        public int FixedRows
        {
            get { return _fixedRows; }
            set { SetProperty(ref _fixedRows, value); }
        }

        private OfficeDataType _Officetype;

        public OfficeDataType OfficeType
        {
            get { return _Officetype; }
            set { SetProperty(ref _Officetype, value); }
        }


        private ObservableCollection<PictureItem> _pictureList;
        /// <summary>
        /// 图片列表
        /// </summary>
        [JsonProperty("pictureList")]
        public ObservableCollection<PictureItem> PictureListSource
        {
            set { SetProperty(ref _pictureList, value); }
            get { return _pictureList; }
        }
        /// <summary>
        /// The constructor creates the empty picture list, so PictureListSource is non-null on a
        /// new instance.
        /// </summary>
        public PictureList()
        {
            _pictureList = new ObservableCollection<PictureItem>();
        }

    }



    /// <summary>
    /// Video的数据
    /// </summary>
    public partial class VideoMediaData : ViewModelBase
    {
        /// <summary>
        /// No range is enforced; any int is stored and reported.
        /// </summary>
        private int _volume;
        /// <summary>
        /// 音量
        /// </summary>
        [JsonProperty("volume")]
        public int Volume
        {
            get { return _volume; }
            set { SetProperty(ref _volume, value); }
        }
        public VideoMediaData()
        {
            // Volume is set to 100 before the handler is attached, so this default does not call
            // UpdateConfigValue; moving the subscription above this line would make it do so.
            Volume = 100;
            this.PropertyChanged += VideoMediaData_PropertyChanged;
        }

        private void VideoMediaData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Compares against the literal "Volume", so renaming the property without updating
            // this string silently stops UpdateConfigValue from running.
            if (e.PropertyName == "Volume")
            {
                UpdateConfigValue();
            }
        }

        /// <summary>
        /// A public field, which Newtonsoft.Json would otherwise serialize; JsonIgnore keeps it out
        /// of the JSON, and it starts true on every new instance.
        /// </summary>
        [JsonIgnore]
        public bool IsLoadingInfo = true;
    }
}
