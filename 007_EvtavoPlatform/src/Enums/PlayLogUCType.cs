namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 播放日志界面类型
    /// </summary>
    public enum PlayLogUCType
    {
        /// <summary>
        /// 列表界面
        /// </summary>
        UC_PlayLogList,
        /// <summary>
        /// 详细界面
        /// </summary>
        UC_MediaLogDetails
    }
}
