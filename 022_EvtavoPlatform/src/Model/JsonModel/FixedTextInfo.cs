/*
 * Wraps one string so that it serializes as a nested object with a single "fixedText" key; the
 * countdown and real-time models each hold one under "fixedTextInfo".
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel
{
    /// <summary>
    /// 组件中的固定文字
    /// </summary>
    public class FixedTextInfo : ViewModelBase
    {
        private string _fixedText;
        [JsonProperty("fixedText")]
        public string FixedText
        {
            get { return _fixedText; }
            set { SetProperty(ref _fixedText, value); }
        }
    }
}
