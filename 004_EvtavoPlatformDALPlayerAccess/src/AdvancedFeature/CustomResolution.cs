/*
 * Defines the data exchanged when changing a player's screen resolution: a switch-mode enum, a
 * request object whose setters go through the view-model base's SetProperty, and a reply object
 * read from JSON whose tip text and result code the caller fills in itself.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    /// <summary>
    /// 分辨率切换模式
    /// </summary>
    public enum VideoSouthModes
    {
        /// <summary>
        /// CUSTOM and AUTO are aliases that share the values 1 and 2, so parsing either name gives
        /// the same value.
        /// </summary>
        CUSTOMMODE = 1,
        AUTOMODE = 2,
        CUSTOM = CUSTOMMODE,
        AUTO = AUTOMODE,
    }
    /// <summary>
    /// 自定义分辨率对象
    /// </summary>
    public class CustomResolution : ViewModelBase
    {
        /// <summary>
        /// Kept as an int, not the enum, so JSON writes the number; a new object starts in custom
        /// mode (1).
        /// </summary>
        private int _displayMode = (int)VideoSouthModes.CUSTOMMODE;
        /// <summary>
        /// 模式
        /// </summary>
        [JsonProperty(PropertyName = "displayMode")]
        public int DisplayMode { get => _displayMode; set => SetProperty(ref _displayMode, value); }

        int _width;
        /// <summary>
        /// 宽
        /// </summary>
        [JsonProperty(PropertyName = "width")]
        public int Width { get => _width; set => SetProperty(ref _width, value); }

        int _height;
        /// <summary>
        /// 高
        /// </summary>
        [JsonProperty(PropertyName = "height")]
        public int Height { get => _height; set => SetProperty(ref _height, value); }
    }

    /// <summary>
    /// 自定义分辨率返回对象
    /// </summary>
    public class RecCustomResolution
    {
        /// <summary>
        /// Nullable, so a reply without this key stays null rather than reading as false.
        /// </summary>
        bool? _immediatelySetUp;

        /// <summary>
        /// 立即设置 如为false，则需要发送后面的确认图软接口；反之则不需要
        /// </summary>
        [JsonProperty(PropertyName = "immediatelySetUp")]
        public bool? ImmediatelySetUp { get => _immediatelySetUp; set => _immediatelySetUp = value; }

        double _rate;
        /// <summary>
        /// 刷新率
        /// </summary>
        [JsonProperty(PropertyName = "rate")]
        public double Rate { get => _rate; set => _rate = value; }

        int _width;
        /// <summary>
        /// 画面宽度
        /// </summary>
        [JsonProperty(PropertyName = "width")]
        public int Width { get => _width; set => _width = value; }

        int _height;
        /// <summary>
        /// 画面高度
        /// </summary>
        [JsonProperty(PropertyName = "height")]
        public int Height { get => _height; set => _height = value; }

        /// <summary>
        /// This and the code below are marked JsonIgnore, so they are never read from the reply and
        /// must be set by the code handling it.
        /// </summary>
        string _description;
        /// <summary>
        /// 提示内容
        /// </summary>
        [JsonIgnore]
        public string Description { get => _description; set => _description = value; }

        /// <summary>
        /// 接口调用返回Code码
        /// </summary>
        [JsonIgnore]
        public int CustomResolutionErrorCode { get; set; }
    }
}
