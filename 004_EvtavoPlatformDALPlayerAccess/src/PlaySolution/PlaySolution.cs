/*
 * Result holders for a play-solution transfer. CheckTransferResult reports whether a transfer may
 * go ahead, ConfirmInformation pairs a confirmed solution with whether to play it at once, and
 * SolutionItemInfo records one item's path, MD5 and file type.
 */
using System;

namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    public class CheckTransferResult
    {
        public bool CanTransfer;

        public int ErrorCode;

        public string UploadMediaUrl;

        /// <summary>
        /// The field initializer runs before either constructor body. The error constructor keeps
        /// this fresh instance, while the success constructor replaces it with its argument, which
        /// may be null.
        /// </summary>
        public AppliedSolutionItem AppliedResult = new AppliedSolutionItem();

        /// <summary>
        /// 可以传输，则存在上传列表的Uri和方案Id。否则返回错误码。
        /// </summary>
        public CheckTransferResult(bool canTransfer, string uploadUrl, AppliedSolutionItem appliedResult)
        {
            CanTransfer = canTransfer;
            UploadMediaUrl = uploadUrl;
            AppliedResult = appliedResult;
        }

        /// <summary>
        /// On this path UploadMediaUrl stays null; on the success path ErrorCode stays 0.
        /// </summary>
        public CheckTransferResult(bool canTransfer, int errCode)
        {
            CanTransfer = canTransfer;
            ErrorCode = errCode;
        }
    }
    public class ConfirmInformation
    {
        public bool PlayImmediately;

        public ConfirmedSolutionItem ConfirmedSolutionInformation;

        public ConfirmInformation(bool play,ConfirmedSolutionItem item)
        {
            PlayImmediately = play;

            ConfirmedSolutionInformation = item;
        }
    }
    public class SolutionItemInfo
    {
        public readonly JsonFileType Type;
        public readonly string Path;
        public readonly string MD5;

        public SolutionItemInfo(string path, string md5, JsonFileType type)
        {
            Path = path;
            MD5 = md5;
            Type = type;

        }
    }



}
