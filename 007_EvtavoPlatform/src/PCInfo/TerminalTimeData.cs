/*
 * Holds a terminal's SN together with its first-use and system activation times, all as strings
 * set through the constructor and still settable afterwards.
 */
namespace Evtavo.Platform.PCInfo
{
    /// <summary>
    /// SN、首次使用时间、系统激活时间
    /// </summary>
    public class TerminalTimeData
    {
        public TerminalTimeData(string sn, string newTime, string activeTime)
        {
            this.SN = sn;
            this.NewTime = newTime;
            this.ActiveTime = activeTime;
        }

        /// <summary>
        /// SN
        /// </summary>
        public string SN { get; set; }

        /// <summary>
        /// 首次使用时间
        /// </summary>
        public string NewTime { get; set; }

        /// <summary>
        /// 系统激活时间
        /// </summary>
        public string ActiveTime { get; set; }
    }
}
