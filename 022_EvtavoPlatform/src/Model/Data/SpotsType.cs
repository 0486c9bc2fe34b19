namespace Evtavo.Platform.Model.Data
{
    /// <summary>
    /// 插播类型
    /// </summary>
    public enum SpotsType
    {
        /// <summary>
        /// 立即播放
        /// </summary>
        IMMEDIATELY,
        /// <summary>
        /// 即时插播(即时间同步/定时插播)
        /// </summary>
        TIMING,
        /// <summary>
        /// 延时插播(倒计时插播)
        /// </summary>
        DELAYED
    }
}
