/*
 * Holds one rich-text setting, a vertical offset in whole pixels saved under the JSON key
 * "yOffset", whose setter stores through the base class's SetProperty.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.RichText
{
    /// <summary>
    /// 文字偏移属性
    /// </summary>
    public class OffsetAttributes : ViewModelBase
    {
        private int _yOffset;
        /// <summary>
        /// 垂直偏移（像素）
        /// </summary>
        [JsonProperty("yOffset")]
        public int YOffset
        {
            get { return _yOffset; }
            set { SetProperty(ref _yOffset, value); }
        }
    }
}
