/*
 * Holds the settings of a fold effect as a bindable model that Newtonsoft.Json reads and writes
 * under the lowercase keys in its attributes: a count, an orientation, a source rectangle on a
 * background image, fold and real sizes, a first offset and a list of layout areas. Every property
 * except uuid and IsNotInit goes through SetProperty, and the constructor subscribes the model to
 * its own PropertyChanged event. When Count, Orientation, LayoutItems, RealHeight, FirstOff or
 * RealWidth is reported as changed, the model passes itself to DfValueManager.SetTheDfValue, but
 * only while IsNotInit is true. PropertyChangedActionCallBack runs that same step on request, and
 * SourceRect is a separate bindable rectangle made of a start point and a size.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using System;
using System.Collections.ObjectModel;
using Evtavo.Platform.Model.Data;
using System.ComponentModel;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Model.JsonModel
{
    /// <summary>
    /// 折叠效果的内容
    /// </summary>
    [Serializable]
    public class FoldModel : ViewModelBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FoldModel()
        {
            // Each new instance gets a fresh GUID string; when the object is deserialized, a
            // "uuid" value in the JSON replaces it after the constructor has run.
            uuid = Guid.NewGuid().ToString();
            this.PropertyChanged += Border_PropertyChanged;

        }

        private void Border_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the six names below lead to an update. Changes to SourceRect, FoldWidth,
            // FoldHeight, Enable and WCtype are ignored here, as are edits inside SourceRect and
            // items added to LayoutItems, because those raise no PropertyChanged on this object.
            switch (e.PropertyName)
            {
                case nameof(Count):
                case nameof(Orientation):
                case nameof(LayoutItems):
                case nameof(RealHeight):
                case nameof(FirstOff):
                case nameof(RealWidth):
                    // IsNotInit defaults to false, so nothing reaches DfValueManager until other
                    // code sets the flag to true; changing Count from 0 to 4 on a fresh model only
                    // raises the notification.
                    if (IsNotInit)
                    {
                        DfValueManager.SetTheDfValue<FoldModel>(this);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs the same IsNotInit-gated update as the handler above, whichever property changed,
        /// so a caller can push the current state after a change the handler does not cover.
        /// </summary>
        public void PropertyChangedActionCallBack()
        {
            if (IsNotInit)
            {
                DfValueManager.SetTheDfValue<FoldModel>(this);
            }
        }

        /// <summary>
        /// uuid
        /// </summary>
        public string uuid { get; set; }

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        [JsonIgnore]
        public bool IsNotInit { get; set; }

        /// <summary>
        /// No range is enforced, so zero or negative counts are stored as given.
        /// </summary>
        private int _count;
        /// <summary>
        /// 折叠的数量
        /// </summary>
        [JsonProperty("count")]
        public int Count
        {
            get { return _count; }
            set
            {
                SetProperty(ref _count, value);
            }
        }

        /// <summary>
        /// Starts null and nothing here creates one, so readers must allow for a missing rectangle
        /// until one is assigned or deserialized.
        /// </summary>
        private SourceRect _sourceRect;
        /// <summary>
        /// 背景图的区域
        /// </summary>
        [JsonProperty("sourceRect")]
        public SourceRect SourceRect
        {
            get { return _sourceRect; }
            set
            {
                SetProperty(ref _sourceRect, value);
            }
        }

        private int _foldWidth;
        /// <summary>
        /// 折叠的实像宽度
        /// </summary>
        [JsonProperty("foldWidth")]
        public int FoldWidth
        {
            get { return _foldWidth; }
            set
            {
                SetProperty(ref _foldWidth, value);
            }
        }

        private int _foldHeight;
        /// <summary>
        /// 折叠的实像高度
        /// </summary>
        [JsonProperty("foldHeight")]
        public int FoldHeight
        {
            get { return _foldHeight; }
            set
            {
                SetProperty(ref _foldHeight, value);
            }
        }

        private int _realWidth;
        /// <summary>
        /// 符合背景图横向律动效果的宽度
        /// </summary>
        [JsonProperty("realWidth")]
        public int RealWidth
        {
            get { return _realWidth; }
            set
            {
                SetProperty(ref _realWidth, value);
            }
        }


        private int _realHeight;
        /// <summary>
        /// 符合背景图纵向律动效果的高度
        /// </summary>
        [JsonProperty("realHeight")]
        public int RealHeight
        {
            get { return _realHeight; }
            set
            {
                SetProperty(ref _realHeight, value);
            }
        }


        private int _firstOff;
        /// <summary>
        /// 首个偏移的距离
        /// </summary>
        [JsonProperty("firstOff")]
        public int FirstOff
        {
            get { return _firstOff; }
            set
            {
                SetProperty(ref _firstOff, value);
            }
        }

        /// <summary>
        /// Defaults to true, so a fold whose JSON has no "enable" key stays enabled.
        /// </summary>
        private bool _enable = true;
        /// <summary>
        /// 启用
        /// </summary>
        [JsonProperty("enable")]
        public bool Enable
        {
            get { return _enable; }
            set
            {
                SetProperty(ref _enable, value);
            }
        }

        /// <summary>
        /// Kept as a plain string; no set of allowed orientation values is checked here.
        /// </summary>
        private string _orientation;
        /// <summary>
        /// 折叠方向
        /// </summary>
        [JsonProperty("orientation")]
        public string Orientation
        {
            get { return _orientation; }
            set
            {
                SetProperty(ref _orientation, value);
            }
        }

        /// <summary>
        /// Created empty, so LayoutItems is not null after construction unless null is assigned;
        /// replacing the whole collection triggers the update, adding or removing items does not.
        /// </summary>
        private ObservableCollection<LayoutBase> _layoutItems = new ObservableCollection<LayoutBase>();
        /// <summary>
        /// 折叠的每一个区域
        /// </summary>
        [JsonProperty("layoutItems")]
        public ObservableCollection<LayoutBase> LayoutItems
        {
            get { return _layoutItems; }
            set
            {
                SetProperty(ref _layoutItems, value);
            }
        }

        private string _wctype;
        /// <summary>
        /// 自动摆台的类型
        /// </summary>
        [JsonProperty("wctype")]
        public string WCtype
        {
            get { return _wctype; }
            set
            {
                SetProperty(ref _wctype, value);
            }
        }
    }


    /// <summary>
    /// 背景图的区域
    /// </summary>
    [Serializable]
    public class SourceRect : ViewModelBase
    {
        /// <summary>
        /// Coordinates and size are plain ints with no bounds check, so a rectangle may reach past
        /// the image or have zero size.
        /// </summary>
        private int _startX;
        /// <summary>
        /// 开始的x
        /// </summary>
        [JsonProperty("startX")]
        public int StartX
        {
            get { return _startX; }
            set
            {
                SetProperty(ref _startX, value);
            }
        }

        private int _startY;
        /// <summary>
        /// 开始的y
        /// </summary>
        [JsonProperty("startY")]
        public int StartY
        {
            get { return _startY; }
            set
            {
                SetProperty(ref _startY, value);
            }
        }

        private int _width;
        /// <summary>
        /// 宽度
        /// </summary>
        [JsonProperty("width")]
        public int Width
        {
            get { return _width; }
            set
            {
                SetProperty(ref _width, value);
            }
        }

        private int _height;
        /// <summary>
        /// 高度
        /// </summary>
        [JsonProperty("height")]
        public int Height
        {
            get { return _height; }
            set
            {
                SetProperty(ref _height, value);
            }
        }
    }
}
