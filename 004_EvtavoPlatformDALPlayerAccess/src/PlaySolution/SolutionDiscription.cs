/*
 * Plain data holders for moving play solutions to terminals. The three solution classes share a
 * name and identifier and add what the terminal reports at each stage: the listing, the start of a
 * transfer and its end. FileInfo, PublishResultInfo and ErrorInfo form one chain, so every result
 * or error also carries the file's path and MD5. PublishListener bundles the callbacks that a
 * transfer raises, from progress through to the end of all files.
 */
using System;

namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    /// <summary>
    /// 播放方案的名称与标识（删除、预传输时按此两项识别方案）
    /// </summary>
    public class BaseSolutionDiscription
    {
        public string Name;
        public string Identifier;
    }

    /// <summary>
    /// 终端上已有的播放方案（30/5/1 的 programInfos 项）
    /// </summary>
    public class SolutionDiscription : BaseSolutionDiscription
    {
        public string ThumbnailUrl;
        public PlayState PlayState;
    }

    /// <summary>
    /// 开始传输（30/9/3）时终端分配的方案；AlreadyExisted 来自状态码 23
    /// </summary>
    public class AppliedSolutionItem : BaseSolutionDiscription
    {
        public string UploadUrl;
        public bool AlreadyExisted;
    }

    /// <summary>
    /// 结束传输（30/13/3）时确认的方案
    /// </summary>
    public class ConfirmedSolutionItem : BaseSolutionDiscription
    {
        public string PlanListUrl;
        public string ThumbnailUrl;
    }

    /// <summary>
    /// 要传输的媒体文件：本地路径、终端上的文件名（MD5 加扩展名）与大小
    /// </summary>
    public class FileInfo
    {
        public string Path;
        public string MD5;
        /// <summary>
        /// Kept as a string, as the terminal reports it, rather than as a number.
        /// </summary>
        public string Size;

        public FileInfo() { }

        public FileInfo(string path, string md5, string size)
        {
            Path = path;
            MD5 = md5;
            Size = size;
        }
    }

    /// <summary>
    /// 某终端上一个文件的传输结果
    /// </summary>
    public class PublishResultInfo : FileInfo
    {
        public string Sn;

        public PublishResultInfo() { }

        public PublishResultInfo(string sn, string path, string md5)
            : base(path, md5, null)
        {
            Sn = sn;
        }
    }

    /// <summary>
    /// 传输失败的文件及原因
    /// </summary>
    public class ErrorInfo : PublishResultInfo
    {
        public ErrorType Type;
        public int ErrorCode;
        /// <summary>
        /// ErrorCode and Description are not set by the constructor and stay 0 and null until
        /// assigned.
        /// </summary>
        public string Description;

        public ErrorInfo(ErrorType type, string sn, string path, string md5)
            : base(sn, path, md5)
        {
            Type = type;
        }
    }

    /// <summary>
    /// 发布（文件传输）过程的回调
    /// </summary>
    public class PublishListener
    {
        public Action<FileInfo, long> OnTransfered;
        public Action<CheckTransferResult> OnCheck;
        public Action<FileInfo> OnStarted;
        public Action<FileInfo> OnAbort;
        public Action<ErrorInfo> OnFailed;
        public Action<FileInfo> OnCompleted;
        public Action<PublishResultInfo> OnAllCompleted;

        /// <summary>
        /// Each callback is stored as given, with no null check, so any of them may be null.
        /// </summary>
        public PublishListener(Action<FileInfo, long> onTransfered, Action<CheckTransferResult> onCheck, Action<FileInfo> onStarted,
            Action<FileInfo> onAbort, Action<ErrorInfo> onFailed, Action<FileInfo> onCompleted, Action<PublishResultInfo> onAllCompleted)
        {
            OnTransfered = onTransfered;
            OnCheck = onCheck;
            OnStarted = onStarted;
            OnAbort = onAbort;
            OnFailed = onFailed;
            OnCompleted = onCompleted;
            OnAllCompleted = onAllCompleted;
        }
    }
}
