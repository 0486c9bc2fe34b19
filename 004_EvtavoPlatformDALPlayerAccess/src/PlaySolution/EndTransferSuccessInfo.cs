/*
 * Plain pair of an integer error type and an error string.
 */
using Evtavo.Platform.DAL.Player.Access.Common;

namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    public class EndTransferSuccessInfo
    {
        public int errorType
        {
            get;
            set;
        }

        public string errorStr
        {
            get;
            set;
        }
    }
}
