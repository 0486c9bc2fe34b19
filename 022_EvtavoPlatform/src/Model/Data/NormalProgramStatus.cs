namespace Evtavo.Platform.Model.Data
{
    /// <summary>
    /// 节目状态
    /// </summary>
    public enum NormalProgramStatus
    {
        /// <summary>
        /// 暂停
        /// </summary>
        PAUSE,
        /// <summary>
        /// 停止
        /// </summary>
        STOP,
        /// <summary>
        /// 播放
        /// </summary>
        NORMAL
    }
}
