namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage
{
    /// <summary>
    /// 包括ftp路径和可用空间大小
    /// </summary>
    public class ModeFtp
    {
        /// <summary>
        /// sd卡可用空间大小（单位B）
        /// </summary>
        public string sdAvailableSize { get; set; }
        /// <summary>
        /// 更新路径
        /// </summary>
        public string updateFilePath { get; set; }
    }
}
