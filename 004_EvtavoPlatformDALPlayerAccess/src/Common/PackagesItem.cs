/*
 * Describes one file inside an update package: its type, version, name, identifier, size, and the
 * products and platforms it supports. The on/off flags are kept as strings rather than numbers.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    public class PackagesItem
    {
        /// <summary>
        /// firmware
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// "6.10.1.10"
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// udp300UpdatePackage_2.zip
        /// DisaplyApp-REL-3.6.5.11_B.9-2017-11-2811-2040.zip|DisplayOS-REL-3.49fg_B.96-2017-11-3002-4003.zip"
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// "usdkHwaType_eqtype_devtype , {HWAType:14,EQtype:0,DevType:0}"
        /// </summary>
        public string identifier { get; set; }
        /// <summary>
        /// Size is an int, so it can hold at most int.MaxValue.
        /// </summary>
        public int size { get; set; }
        /// <summary>
        /// 0-安装完成后不启动,1-安装完成后启动
        /// </summary>
        public string startupAfterInstalled { get; set; }
        /// <summary>
        /// 0,1
        /// </summary>
        public string isUpgradeAppAfterOS { get; set; }
        /// <summary>
        ///"UDP300,TA912PLUS","taliOS"
        /// </summary>
        public List<string> supportedProducts { get; set; }
        /// <summary>
        /// Like supportedProducts, this list stays null unless it is set.
        /// </summary>
        public List<string> supportedPlatforms { get; set; }

    }
}
