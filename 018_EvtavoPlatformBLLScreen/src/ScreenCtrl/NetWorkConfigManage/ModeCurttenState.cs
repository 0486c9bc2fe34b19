namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage
{
    /// <summary>
    /// 设备状态
    /// </summary>
    public class ModeCurttenState
    {
        /// <summary>
        /// 模块imei
        /// </summary>
        public string imei { get; set; }
        /// <summary>
        /// 模块型号
        /// </summary>
        public string model { get; set; }
        /// <summary>
        /// 模块版本
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 是否支持软SIM
        /// </summary>
        public bool isSupportSoftSim { get; set; }
        /// <summary>
        /// 模块类型
        /// </summary>
        public int moduleType { get; set; }
    }
}
