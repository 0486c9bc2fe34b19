/*
 * A plain holder with no logic of its own; both times are in seconds, so StarTime 3600 with
 * PlayTime 300 plays from 01:00:00 to 01:05:00.
 */
namespace Evtavo.Platform.Model.Data
{
    /// <summary>
    /// 插播节目的发布参数：插播方式、开始时间与播放时长（秒），及场景背景色
    /// </summary>
    public class InterruptData
    {
        public SpotsType SpotsType { get; set; }

        /// <summary>
        /// 开始时间，当天零点起的秒数（specifyTime）
        /// </summary>
        public double StarTime { get; set; }

        /// <summary>
        /// 播放时长（秒）
        /// </summary>
        public double PlayTime { get; set; }

        public string SenceBackgroundColor { get; set; }
    }
}
