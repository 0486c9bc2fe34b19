namespace Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter
{
    /// <summary>
    /// 启动播放模式
    /// </summary>
    public enum VideoMode
    {
        /// <summary>
        /// HDMI启动播放模式
        /// </summary>
        MODE_HDMI_FIRST,
        /// <summary>
        /// 手动选择播放模式
        /// </summary>
        MODE_MANUAL,
        /// <summary>
        /// 定时启动播放模式
        /// </summary>
        MODE_TIMING
    }
}
