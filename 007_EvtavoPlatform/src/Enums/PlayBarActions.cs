namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 播放控制栏动作
    /// </summary>
    public enum PlayBarActions
    {
        /// <summary>
        /// 播放,可以是播放或是重播
        /// </summary>
        Play,
        /// <summary>
        /// 暂停
        /// </summary>
        Pause,
        /// <summary>
        /// 开始
        /// </summary>
        Start,
        /// <summary>
        /// 停止播放,停止到第一项
        /// </summary>
        Stop,
        /// <summary>
        /// 恢复播放,接着刚才的进度播放
        /// </summary>
        Resume,
        /// <summary>
        /// 重新播放，将播放线程停止，通知监控重播所有监控节目，如果无监控节目，将强行更新播放列表
        /// </summary>
        RePlay,
        /// <summary>
        /// 播放数据经接口改变,刷新为播放状态
        /// </summary>
        ApiPlayDataChanged
    }
}
