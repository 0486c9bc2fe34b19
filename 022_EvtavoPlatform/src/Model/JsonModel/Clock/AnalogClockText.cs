/*
 * Holds a text label shown on an analog clock: its content, an enable flag and text styling, each
 * under a JSON key. Unlike the other clock parts, it registers no PropertyChanged handler and
 * offers no PropertyChangedAction.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 时间文本
    /// </summary>
    public class AnalogClockText : ViewModelBase
    {

        private string _text;
        /// <summary>
        /// 文本内容
        /// </summary>
        [JsonProperty("text")]
        public string TextInfo
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }


        private bool _enable;
        /// <summary>
        /// 是否启用
        /// </summary>
        [JsonProperty("enable")]
        public bool IsEnable
        {
            get { return _enable; }
            set { SetProperty(ref _enable, value); }
        }

        private TextProperty _textAttributes;
        /// <summary>
        /// 文字样式属性
        /// </summary>
        [JsonProperty("textAttributes")]
        public TextProperty TextAttributes
        {
            get { return _textAttributes; }
            set { SetProperty(ref _textAttributes, value); }
        }

    }
}
