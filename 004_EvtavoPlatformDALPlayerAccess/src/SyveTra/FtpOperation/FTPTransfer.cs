/*
 * Wraps an FTP client helper built from a config object and forwards uploads to it. Uploads run
 * either synchronously, returning the helper's long result, or asynchronously, returning an
 * IFileRequest and reporting through a listener. The sequence service subclass runs one background
 * thread that takes items off a queue one at a time. For each item it attaches logging handlers to
 * the item's listener, starts an asynchronous upload and blocks until the listener reports
 * completion, abort or failure. Two AutoResetEvents coordinate that thread: one wakes it when the
 * queue was empty and an item is enqueued, the other releases it when the current upload ends.
 * RunService must be called before any item is processed, and Stop or Dispose ends the loop.
 */
using Evtavo.Public.Net.Ftp;
using Evtavo.Public.Net.Tcp;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.FtpOperation
{
    /// <summary>
    /// Ftp传输服务
    /// </summary>
    public class FTPTransfer
    {
        /// <summary>
        /// ftp配置
        /// </summary>
        private FTPTransferConfigInfo _ftpConfig = null;

        /// <summary>
        /// ftp助手
        /// </summary>
        private FtpClientHelper _ftpHelper = null;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="cinfo"></param>
        public FTPTransfer(FTPTransferConfigInfo cinfo)
        {
            // The helper is built once from the config values here, so later changes to the config
            // object's properties do not reach it.
            _ftpConfig = cinfo;
            _ftpHelper = new FtpClientHelper(_ftpConfig.IpAddress, _ftpConfig.Port, _ftpConfig.UserID, _ftpConfig.PassWord);
        }

        /// <summary>
        ///  FTP上传文件
        /// </summary>
        /// <param name="srcAdPath"></param>
        /// <returns></returns>
        public long UpLoadFile(string srcAdPath)
        {
            // Returns the helper's long result unchanged; nothing is caught here, so any exception
            // from the helper reaches the caller.
            return _ftpHelper.UploadFile(srcAdPath);
        }

        /// <summary>
        /// FTP上传文件
        /// </summary>
        /// <param name="strAdPath"></param>
        /// <param name="desPath"></param>
        /// <returns></returns>
        public long UpLoadFile(string strAdPath, string desPath)
        { 
            return _ftpHelper.UploadFile(strAdPath, desPath);
        }


        /// <summary>
        /// FTP上传文件
        /// </summary>
        /// <param name="strAdPath"></param>
        /// <param name="fListener"></param>
        /// <returns></returns>
        public IFileRequest UpLoadFileAsync(string strAdPath,FileTransferListener fListener)
        {
            // Returns the helper's request handle as soon as the helper does, and progress and
            // outcome arrive through the listener's events.
            return _ftpHelper.UploadFileAsync(strAdPath, fListener);
        }

        /// <summary>
        /// FTP上传文件
        /// </summary>
        /// <param name="strAdPath"></param>
        /// <param name="desPath"></param>
        /// <param name="fListener"></param>
        /// <returns></returns>
        public IFileRequest UpLoadFileAsync(string strAdPath,string desPath, FileTransferListener fListener)
        {
            // This is the overload the queue worker calls, passing both paths of the item and the
            // item's own listener.
            return _ftpHelper.UploadFileAsync(strAdPath, desPath, fListener);
        }

    }

    /// <summary>
    /// ftp传输项
    /// </summary>
    public class FtpTransferItemInfo
    {
        /// <summary>
        /// Passed as the first path argument of the queued upload.
        /// </summary>
        public string ScrPath { get; set; }

        /// <summary>
        /// Passed as the second path argument of the queued upload.
        /// </summary>
        public string DesPath { get; set; }
    }

    /// <summary>
    /// Ftp传输配置信息
    /// </summary>
    public class FTPTransferConfigInfo
    {
        /// <summary>
        /// IP地址
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// 账户名称
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord { get; set; }

    }

    /// <summary>
    /// ftp队列传输
    /// </summary>
    public class FTPTransferSequenceService : FTPTransfer, IDisposable
    {
        /// <summary>
        /// 工作线程
        /// </summary>
        private Thread _ftpWorker;

        /// <summary>
        /// ftp工作队列
        /// </summary>
        private Queue<FtpTransferSequenceItemInfo> _ftpQueue = new Queue<FtpTransferSequenceItemInfo>();

        /// <summary>
        /// 是否退出标志
        /// </summary>
        private bool _isExit = false;

        /// <summary>
        /// 通知事件
        /// </summary>
        private AutoResetEvent _notifyEvent = new AutoResetEvent(false);

        /// <summary>
        /// 上传数据事件
        /// </summary>
        private AutoResetEvent _upLoadEvent = new AutoResetEvent(false);


        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="cinfo"></param>
        public FTPTransferSequenceService(FTPTransferConfigInfo cinfo)
            : base(cinfo)
        {
        }

        /// <summary>
        /// 运行服务
        /// </summary>
        public void RunService()
        {
            // Clears the exit flag and replaces both events with fresh ones, so a service that was
            // stopped can be started again from a clean, unsignalled state.
            _isExit = false;
            _notifyEvent = new AutoResetEvent(false);
            _upLoadEvent = new AutoResetEvent(false);
            _ftpWorker = new Thread(ThreadRun);
            // A background thread does not keep the process alive when the foreground threads end.
            _ftpWorker.IsBackground = true;
            _ftpWorker.Start();
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void Stop()
        {
            // The flag is set before both events are signalled, so a worker blocked on an empty
            // queue or on an unfinished upload wakes, rechecks the flag and leaves the loop.
            _isExit = true;
            _notifyEvent.Set();
            _upLoadEvent.Set();
            try
            {
                // If the worker has not reached the Stopped state by this check it is aborted; any
                // exception from the check or the abort is logged and not rethrown.
                if (_ftpWorker.ThreadState != ThreadState.Stopped)
                {
                    _ftpWorker.Abort();
                }
            }
            catch (Exception ex)
            {
                LogOut("Stop Exception", string.Format("{0},{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// 开始线程
        /// </summary>
        private void ThreadRun()
        {
            // The flag is rechecked only between items, so an upload already waited on ends the
            // loop only after an event releases the wait.
            while (!_isExit)
            {
                FtpTransferSequenceItemInfo tempitem = this.DequeueFtpTransferSequenceItem();
                if (tempitem != null)
                {
                    // Handlers are attached before the upload starts, so no early event is missed;
                    // Aborted, Completed and Failed each set the upload event, and that is what
                    // releases the wait below.
                    tempitem.TransferListener.Aborted += () =>
                    {
                        LogOut("Aborted", string.Format("源地址:{0},目的地址:{1}", tempitem.ScrPath, tempitem.DesPath));
                        _upLoadEvent.Set();
                    };
                    tempitem.TransferListener.Completed += () =>
                    {
                        LogOut("Completed", string.Format("源地址:{0},目的地址:{1}", tempitem.ScrPath, tempitem.DesPath));
                        _upLoadEvent.Set();
                    };
                    tempitem.TransferListener.Failed += (des, code) =>
                    {
                        LogOut("Failed", string.Format("错误描述:{0},错误码:{1},源地址:{2},目的地址:{3}", des, code, tempitem.ScrPath, tempitem.DesPath));
                        _upLoadEvent.Set();
                    };
                    // Started and Transferred only log and do not set the upload event, so
                    // progress never releases the wait.
                    tempitem.TransferListener.Started += () =>
                    {
                        LogOut("Started", string.Format("源地址:{0},目的地址:{1}", tempitem.ScrPath, tempitem.DesPath));
                    };
                    tempitem.TransferListener.Transferred += (process) =>
                    {
                        LogOut("Transferred", string.Format("进度:{2},源地址:{0},目的地址:{1}", tempitem.ScrPath, tempitem.DesPath, process));
                    };
                    this.UpLoadFileAsync(tempitem.ScrPath, tempitem.DesPath, tempitem.TransferListener);
                    // Blocks until one of the three ending events fires, which keeps only one
                    // upload in flight at a time and processes items in queue order.
                    _upLoadEvent.WaitOne();
                }
                else
                {
                    // Empty queue: waits until an enqueue or Stop sets the notify event; an
                    // AutoResetEvent resets as it releases, so one Set frees one wait.
                    _notifyEvent.WaitOne();
                }
            }
        }

        /// <summary>
        /// ftp队列项出队
        /// </summary>
        /// <returns></returns>
        private FtpTransferSequenceItemInfo DequeueFtpTransferSequenceItem()
        {
            // Returns null for an empty queue instead of letting Dequeue throw, and the loop takes
            // null as the cue to wait.
            if (_ftpQueue.Count > 0)
            {
                return _ftpQueue.Dequeue();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// ftp队列项入队
        /// </summary>
        /// <param name="finfo"></param>
        private void EnqueueFtpTransferSequenceItem(FtpTransferSequenceItemInfo finfo)
        {
            _ftpQueue.Enqueue(finfo);
            // If the worker is busy when this runs, the event stays set, and its next empty-queue
            // wait returns at once and rechecks the queue.
            _notifyEvent.Set();
        }

        private void LogOut(string tag, string message)
        {
        }

        public void Dispose()
        {
            // Once the exit flag is set, Stop is skipped, so Dispose after Stop does not run it
            // again.
            if (!_isExit)
            {
                this.Stop();
            }
        }
    }

    /// <summary>
    /// ftp队列传输项信息
    /// </summary>
    public class FtpTransferSequenceItemInfo : FtpTransferItemInfo
    {
        /// <summary>
        /// 传输监听
        /// </summary>
        public FileTransferListener TransferListener { get; set; }
    }
}
