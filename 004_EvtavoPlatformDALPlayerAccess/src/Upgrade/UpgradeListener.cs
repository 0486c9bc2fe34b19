/*
 * Adds one callback for install results to PublishListener. The constructor forwards the seven
 * transfer and publish callbacks to the base class unchanged and keeps the eighth in
 * OnInstallResult.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;


namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    public class UpgradeListener : PublishListener
    {
        /// <summary>
        /// This is a public field, so it can be replaced after construction. It holds whatever the
        /// constructor received, null included.
        /// </summary>
        public Action<string, int> OnInstallResult;

        public UpgradeListener(Action<FileInfo, long> OnTransfered,
                             Action<CheckTransferResult> OnCheck,
                             Action<FileInfo> OnStarted,
                             Action<FileInfo> OnAbort,
                             Action<ErrorInfo> OnFailed,
                             Action<FileInfo> OnCompleted,
                             Action<PublishResultInfo> OnAllCompleted,
                             Action<string, int> OnInstallResult)
            : base(OnTransfered, OnCheck, OnStarted, OnAbort, OnFailed, OnCompleted, OnAllCompleted)
        {
            this.OnInstallResult = OnInstallResult;
        }

    }
}
