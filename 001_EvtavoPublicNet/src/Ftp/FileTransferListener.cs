using System;

namespace Evtavo.Public.Net.Ftp
{
    /// <summary>
    /// 文件传输监听对象
    /// </summary>
    public class FileTransferListener
    {
        /// <summary>
        /// 标签对象
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 通知：传输完成
        /// </summary>
        public Action Completed { get; set; }

        /// <summary>
        /// 通知：开始传
        /// </summary>
        public Action Started { get; set; }

        /// <summary>
        /// 通知：放弃/终止
        /// </summary>
        public Action Aborted { get; set; }

        /// <summary>
        /// 通知：传输失败
        /// </summary>
        public Action<string, int> Failed { get; set; }

        /// <summary>
        /// 通知：传输数据量
        /// </summary>
        public Action<long> Transferred { get; set; }

        /// <summary>
        /// 带回调函数的构造函数
        /// </summary>
        public FileTransferListener(
            Action didStarted,
            Action<long> transferred,
            Action aborted,
            Action completed,
            Action<string, int> didFailed)
        {
            // Callbacks are stored as given and any of them may be null, so whoever invokes them
            // must check first. Each property can also be replaced after construction. Transferred
            // takes a long, so byte counts beyond the int range fit.
            this.Started = didStarted;
            this.Transferred = transferred;
            this.Aborted = aborted;
            this.Completed = completed;
            this.Failed = didFailed;
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public FileTransferListener()
        {
        }
    }
}
