/*
 * Field-based interrupt info: the source, spot type, program status and timing, plus a
 * ConfirmedInfos block with an identifier, plan list URL and name.
 */
using Evtavo.Platform.DAL.Player.Access.Common;

namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    public class InterruputInfo
    {
        public Source source;
        public string spotsType;
        public string normalProgramStatus;
        public long delayTime;
        public long playTime;
        public ConfirmedInfos confirmedInfos;

        /// <summary>
        /// Both nested objects are created up front, so neither is null until it is reassigned.
        /// </summary>
        public InterruputInfo()
        {
            source = new Source();
            confirmedInfos = new ConfirmedInfos();
        }
    }

    public class ConfirmedInfos
    {
        public string identifier;
        public string planListUrl;
        public string name;
    }
}
