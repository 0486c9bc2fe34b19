using Evtavo.Public.Net.Common;
using Evtavo.Public.Zip;
namespace Evtavo.Public.Zip
{
    /// <summary>
    /// 压缩类型 直接压缩和 后台压缩
    /// </summary>
    public enum OperateType:uint
    {
        /// <summary>
        /// 直接压缩
        /// </summary>
        Direct = 0,
        /// <summary>
        /// 后台压缩
        /// </summary>
        BackGround =1
    }
}
