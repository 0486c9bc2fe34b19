/*
 * Models the tick marks of an analog clock: enable flag, shape, width, height, color and the style
 * of tick text, each under a JSON key. Through a self-subscription to PropertyChanged,
 * notifications named ShapeType, Width or Color run the owner's PropertyChangedAction. IsEnable,
 * Height and TextAttributes do not run it. Width also drives the height field and the tick font
 * size, so after a width change all three hold the same number.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Evtavo.Platform.Enums.Widget;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 时钟刻度
    /// </summary>
    public class AnalogClockScale : ViewModelBase
    {
        [JsonIgnore]
        public System.Action PropertyChangedAction;
        public AnalogClockScale()
        {
            PropertyChanged += AnalogClockScale_PropertyChanged;
        }
        private void AnalogClockScale_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ShapeType":
                case "Width":
                case "Color":
                    if (PropertyChangedAction != null)
                    {
                        PropertyChangedAction();
                    }
                    break;
                default:
                    break;
            }
        }
        private bool _isEnable;
        /// <summary>
        /// 是否启用
        /// </summary>
        [JsonProperty("enable")]
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }

        private ScaleShape _shapeType;
        /// <summary>
        /// 刻度类型
        /// </summary>
        [JsonProperty("shape")]
        public ScaleShape ShapeType
        {
            get { return _shapeType; }
            set { SetProperty(ref _shapeType, value); }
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
                // The result of SetProperty gates the sync. When it is true, setting width 12
                // makes the height field 12 and, if both TextAttributes and its Font exist, the
                // font size 12. When it is false, nothing else is touched.
                if (SetProperty(ref _width, value))
                {
                    // Writes the field directly instead of going through Height, so no separate
                    // Height notification is produced here.
                    _height = value;
                    if (TextAttributes != null && TextAttributes.Font != null)
                    {
                        TextAttributes.Font.Size = value;
                    }
                }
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
            // Assigning Height after Width leaves the two unequal. When both JSON keys are loaded,
            // whichever property is set last decides the stored height.
            set { SetProperty(ref _height, value); }
        }

        private string _color;
        /// <summary>
        /// 颜色
        /// </summary>
        [JsonProperty("color")]
        public string Color
        {
            get { return _color; }
            set { SetProperty(ref _color, value); }
        }

        private TextProperty _textAttributes;
        /// <summary>
        /// 刻度文字属性
        /// </summary>
        [JsonProperty("textAttributes")]
        public TextProperty TextAttributes
        {
            get { return _textAttributes; }
            set { SetProperty(ref _textAttributes, value); }
        }
    }
}
