using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    /// <summary>
    /// 升级方式
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum UpdateType
    {
        /// <summary>
        /// 先删除，再解压升级
        /// </summary>
        UPDATE,
        /// <summary>
        /// 直接解压替换
        /// </summary>
        REPLACE,
        All = UPDATE
    }
}
