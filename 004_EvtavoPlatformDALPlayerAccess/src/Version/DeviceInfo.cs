/*
 * Product details for a device: DeviceInfo exposes one ProductInfo through a field-backed property
 * mapped to the key productInfo, and ProductInfo holds productName and modelId as strings whose
 * names are their JSON keys.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Version
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public class DeviceInfo
    {
        private ProductInfo _productInfo;

        /// <summary>
        /// 产品参数：产品名称，模型，平台code
        /// </summary>
        [DataMember(Name = "productInfo")]
        public ProductInfo Productinfo
        {
            get { return _productInfo; }
            set { _productInfo = value; }
        }

    }

    public class ProductInfo
    {
        /// <summary>
        /// 产品名称
        /// </summary>
        public string productName { get; set; }

        /// <summary>
        /// 模型
        /// </summary>
        public string modelId { get; set; }
    }
}
