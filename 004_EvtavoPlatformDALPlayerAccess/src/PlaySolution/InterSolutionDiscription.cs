/*
 * Description of an interrupting play solution: its source, spot type, normal program status,
 * delay and play times, start and end times, status, name, MD5, current time and time zone.
 */
using Evtavo.Platform.DAL.Player.Access.Common;

namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    public class InterSolutionDiscription
    {
        public Source source { get; set; }
        public string spotsType { get; set; }
        public string normalProgramStatus { get; set; }
        public long delayTime { get; set; }
        public long playTime { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public int status { get; set; }
        public string name { get; set; }
        public string md5 { get; set; }
        public long currentTime { get; set; }
        public string timeZone { get; set; }

        /// <summary>
        /// Creates an empty Source, so source is non-null on a new instance.
        /// </summary>
        public InterSolutionDiscription()
        {
            source = new Source();
        }
    }
}
