/*
 * Holds three boolean flags mapped to the JSON keys IsSupport, IsSupportLoraInfo and
 * IsSupportProduct, each backed by a private field and false by default.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{
    /// <summary>
    /// 射频管理
    /// </summary>
    [DataContract]
    public class RadioFrequencyManage
    {
        private bool _isSupport;
        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }

        private bool _isSupportLoraInfo;
        [JsonProperty("IsSupportLoraInfo")]
        public bool IsSupportLoraInfo
        {
            get { return _isSupportLoraInfo; }
            set { _isSupportLoraInfo = value; }
        }
        private bool _isSupportProduct;
        [JsonProperty("IsSupportProduct")]
        public bool IsSupportProduct
        {
            get { return _isSupportProduct; }
            set { _isSupportProduct = value; }
        }
    }
}
