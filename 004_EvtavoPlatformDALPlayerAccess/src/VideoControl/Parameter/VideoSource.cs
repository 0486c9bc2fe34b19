namespace Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter
{
    /// <summary>
    /// 视频源
    /// </summary>
    public enum VideoSource
    {
        /// <summary>
        /// 播放器自己
        /// </summary>
        SOURCE_INSIDE,
        /// <summary>
        /// HDMI
        /// </summary>
        SOURCE_HDMI
    }
}
