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
        DELAYED,
        /// <summary>
        /// 永久播放
        /// </summary>
        forever,
        /// <summary>
        /// 指定时段播放
        /// </summary>
        specifyTime,
        /// <summary>
        /// 插播（永久）
        /// </summary>
        insetSpots
    }
}
