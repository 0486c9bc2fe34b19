namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.FontManage
{
    /// <summary>
    /// Font update progress as 004's FontManagement reports it: (stage, value).
    /// </summary>
    public class UpdatePopup
    {
        public enum UpdateStatus
        {
            /// <summary>0: the upload starts.</summary>
            Waiting = 0,
            /// <summary>1: value is the percent sent.</summary>
            Transfering = 1,
            /// <summary>2: the update failed, value is the error code.</summary>
            Finished = 2
        }
    }

    /// <summary>
    /// Font update failures that have no message of their own.
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// The failure FontManagement reports without a terminal code (-1).
        /// </summary>
        ErrorType_WritingxtEmbedMetaData = -1
    }
}
