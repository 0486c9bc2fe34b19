/*
 * Json.NET reads and writes these package kinds as names, not numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    /// <summary>
    /// 升级包类型，0=程序包、1=系统包、2=系统差分包、3=FPGA包、4=.nuzip包, 5=自适应
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PackageType
    {
        /// <summary>
        /// 程序
        /// </summary>
        APP,
        OS,
        OS_DIF,
        FPGA,
        NUZIP,
        AUTO,
        /// <summary>
        /// Pkg aliases AUTO; both hold 5 and are indistinguishable once set.
        /// </summary>
        Pkg = AUTO
    }
}
