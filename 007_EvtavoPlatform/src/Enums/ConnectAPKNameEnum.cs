namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 连接帮助对象的APK
    /// </summary>
    public enum ConnectAPKNameEnum
    {
        /// <summary>
        /// 接收服务
        /// </summary>
        ScreenService,
        /// <summary>
        /// 系统设置
        /// </summary>
        SystemSetting,
        /// <summary>
        /// 播放控件
        /// </summary>
        Player,
    }
}
