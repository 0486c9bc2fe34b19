/*
 * Plain-text clock content bound to the JSON keys text and textAttributes. Both setters go through
 * SetProperty, so bindings see changes.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 纯文本显示内容
    /// </summary>
    public class SolidTextContent : ViewModelBase
    {
        private string _text;
        [JsonProperty("text")]
        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        /// <summary>
        /// Typed as object, so any value is stored as is, whether a JSON token produced by
        /// deserialization or an attributes instance.
        /// </summary>
        private object _textAttributes;
        [JsonProperty("textAttributes")]
        public object TextAttributes
        {
            get { return _textAttributes; }
            set { SetProperty(ref _textAttributes, value); }
        }
    }
}
