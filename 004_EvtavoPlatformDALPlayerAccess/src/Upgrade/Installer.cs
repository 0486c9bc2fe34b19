/*
 * Uploads one install package from disk to a terminal and then tells the terminal to install it.
 * Install builds an upgrade parameter holding the file's MD5 and size. It then uploads the file
 * through the HTTP gateway when the port is 16674, and over FTP otherwise. A successful upload
 * calls OnCompleted, which sends the upgrade command with a terminal-side path. The install result
 * then reaches the listener. IsInstalled works as an idle flag: Install throws while it is false,
 * and the failure, check, install-result and Abort paths set it back to true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using Evtavo.Platform.DAL.Player.Access.Common;   

using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Public.Net.Ftp;
using FileInfo = Evtavo.Platform.DAL.Player.Access.PlaySolution.FileInfo;

namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    public class Installer
    {
        const string SystemSetName = "supervisor";
        /// <summary>
        /// This list is built from the upgrade tasks, but only its first entry is ever uploaded.
        /// </summary>
        private List<FileInfo> _fileInfoList = new List<FileInfo>();
        private string _sn;
        private UpgradeParameter _upgradeParam;
        private UpgradeListener _upgradeListener;
        private FileInfo _curFileInfo;
        private CancellationTokenSource _curRequest;
        /// <summary>
        /// True means no install is in progress, despite the flag's name.
        /// </summary>
        private bool IsInstalled = true;
        private string _desPath;
        private int _port;
        private string _token;
        private string _ip;
        /// <summary>
        /// The ip, port and token values choose the gateway path (port 16674). They are also passed
        /// on to the upgrade command.
        /// </summary>
        public Installer(string ip="", int port=0, string token="")
        {
            _ip = ip;
            _port = port;
            _token = token;
        }
        /// <summary>
        /// 中断
        /// </summary>
        /// <returns></returns>
        public bool Abort()
        {
            // Clears pending files and marks the instance idle even if no request is running. It
            // returns false when no upload was started; a running upload stops and reports a failure.
            _fileInfoList.Clear();
            IsInstalled = true;
            _curRequest?.Cancel();
            return _curRequest != null;
        }
        /// <summary>
        /// 发布者用的程序安装
        /// </summary>
        ///<param name="sn">终端编号</param> 
        /// <param name="filePath">文件路径</param> 
        /// <param name="listener">监听对象</param> 
        /// <param name="isStartAfterInstall">安装后立刻启动</param> 
        /// <param name="startupAfterBoot">开机启动</param>
        public void Install(string sn, string filePath, UpgradeListener listener,bool isStartAfterInstall,bool startupAfterBoot)
        {
            if (IsInstalled)
            {
                _sn = sn;
                // Hashes and sizes the local file; both values travel inside the single upgrade
                // task.
                var upgradeParam = BuildParam(filePath,isStartAfterInstall, startupAfterBoot);
                _upgradeParam = upgradeParam;
                _upgradeListener = listener;
                _fileInfoList.Clear();
                _fileInfoList = GetFileInfo(upgradeParam);
                TransferFile();               
                IsInstalled = false;
            }
            else
            {
                throw new Exception("正在更新");
            }
        }
        /// <summary>
        /// 组织参数
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private UpgradeParameter BuildParam(string filePath, bool isStartAfterInstall, bool startupAfterBoot)
        {
            TaskSource taskSource = new TaskSource(PlantformType.NovaPlanform, Terminal.ComputerTerminal);
            List<Tasks> lstTasks = new List<Tasks>();
            string md5Value;
            md5Value = Evtavo.Platform.Global.FileManager.GetMD5WithFilePath(filePath);
            var filesize = GetFileSize(filePath);
            // SourcePath starts as the local file path, and SendUpgradeCommand later overwrites it
            // with the terminal-side path.
            Tasks task = new Tasks(PackageType.AUTO, string.Empty, ExecutionType.IMMEDIATELY, filesize, md5Value, UpdateType.UPDATE, isStartAfterInstall, filePath, startupAfterBoot);
            lstTasks.Add(task);
            UpgradeParameter upgradeParam = new UpgradeParameter(taskSource, lstTasks);
            return upgradeParam;
        }
        public long GetFileSize(string sFullName)
        {
            // A missing file gives a size of 0 rather than an exception.
            long lSize = 0;
            if (System.IO.File.Exists(sFullName))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(sFullName);
                lSize = fileInfo.Length;
            }
            return lSize;
        }
        /// <summary>
        /// 获取文件信息
        /// </summary>
        private List<FileInfo> GetFileInfo(UpgradeParameter param)
        {
            List<FileInfo> lstFileInfo = new List<FileInfo>();
            FileInfo fileInfo = null;
            // Creates one FileInfo, holding path and MD5, for each task. BuildParam always adds
            // exactly one task, so the list has one entry.
            foreach (Tasks task in param.Tasks)
            {
                fileInfo = new FileInfo();
                fileInfo.Path = task.SourcePath;
                fileInfo.MD5 = task.Md5;
                lstFileInfo.Add(fileInfo);
            }
            return lstFileInfo;
        }
        //上传文件
        private void TransferFile()
        {
            // Index 0 always exists here, because GetFileInfo returns one entry per task and there
            // is one task.
            this._curFileInfo = _fileInfoList[0];
            UploadFile();
        }
        private void UploadFile()
        {
            // Keeps only the file name at the root; for example, C:\pkg\app.apk becomes /app.apk,
            // which SendUpgradeCommand later prefixes.
            _desPath = "/" + Path.GetFileName(_curFileInfo.Path);
            // Each upload gets a new token source, and Abort cancels this one.
            _curRequest = new CancellationTokenSource();
            if (_port == 16674)
            {
                // The gateway upload writes into the terminal cache folder, and the matching
                // prefix is applied in SendUpgradeCommand. OnStarted is not raised on this path.
                Evtavo.Platform.Gateway.GatewayHttpRequest.HttpUploadOneFile2Async("/terminal/tools/v1/file/uploadUseBinary", _ip, _port, _token,
                    _curFileInfo.Path, "/sdcard/nova/viplex_terminal/cache/",
                    Path.GetFileName(_curFileInfo.Path), OnCompleted,
                    (o, d) => { OnFailed(o.ToString(), d); }, (lenght, t) => { OnTransferTransferred(lenght); }, _curRequest);
                return;
            }
            // FTP channel details are looked up by serial number. int.Parse throws if SyssetPort
            // is not numeric.
            var info = FtpChannelInfoManager.Instance.Fetch(_sn);
            if (info != null)
            {
                var _ftpFileOperator = new CurlHelper(info.IpAddress, int.Parse(info.SyssetPort), SystemSetName, info.Password);

                _ftpFileOperator.InitCurl();
                _ftpFileOperator.ConnectCurl(20, 6000);
                long lenTemp = 0;
                OnStarted();

                // The FTP progress callback gives a running total, and lenTemp turns it into
                // per-step amounts. For example, totals of 100 then 250 report 100 and then 150.
                _ftpFileOperator.UploadFileForCurl(_curFileInfo.Path, _desPath, (nowSize, totalSize) => { OnTransferTransferred(nowSize - lenTemp); lenTemp = nowSize; },
                 (errorCode,  errorInfo) => {
                     // Closes the curl handle before reporting the result; an errorCode of 0
                     // counts as success.
                     _ftpFileOperator.CloseCurl();
                     _ftpFileOperator = null;
                                    if (errorCode == 0)
                                    {
                                        OnCompleted();
                                    }
                                    else
                                    {
                                        OnFailed(errorInfo.ToString(), errorCode);
                                    }
                                }, _curRequest);
            }
            else
            {
                // With no FTP channel, no upload happens: the listener receives a failed check
                // with code 3, and the instance goes back to idle.
                OnCheck(false, 3);
            }
        }
        private void OnInstallSucess(ResultInfo<object> obj)
        {
            // Passes the serial number in OnInstallResult's first argument, together with code 0
            // for success. The call to MessageBox.Show is modal.
            OnInstallResult(obj.Sn, 0);
            MessageBox.Show("OnInstallSucess");
        }
        private void OnInstallFailed(ResultInfo<object> obj)
        {
            OnInstallResult(obj.Sn, obj.ErrorCode);
            MessageBox.Show("OnInstallFailed");
        }
        private void SendUpgradeCommand()
        {
            UpgradeManger upgradeManger = new UpgradeManger();
            // Builds the terminal-side path: for example, /app.apk becomes /cache/app.apk over
            // FTP, or /sdcard/nova/viplex_terminal/cache/app.apk through the gateway.
            _upgradeParam.Tasks[0].SourcePath = "/cache"+ _desPath;
            if (_port == 16674)
            {
                _upgradeParam.Tasks[0].SourcePath = "/sdcard/nova/viplex_terminal/cache" + _desPath;
            }
            upgradeManger.UpgradeSoftware(_sn, false, _upgradeParam, OnInstallSucess, OnInstallFailed,null,_ip,_port,_token);
        }
        #region 监听回调方法
        //传输完成
        private void OnCompleted()
        {
            // Notifies the listener first, then starts the install command on the terminal.
            if (_upgradeListener != null && _upgradeListener.OnAllCompleted != null)
            {
                _upgradeListener.OnAllCompleted(new PublishResultInfo() { Sn = _sn });
            }
            SendUpgradeCommand();
        }

        //开始发送
        private void OnStarted()
        {
            if (_upgradeListener != null && _upgradeListener.OnStarted != null)
            {
                _upgradeListener.OnStarted(new PublishResultInfo(_sn, _curFileInfo.Path, _curFileInfo.MD5));
            }
        }
        //终止
        private void OnAborted()
        {
            if (_upgradeListener != null && _upgradeListener.OnAbort != null)
            {
                _upgradeListener.OnAbort(new PublishResultInfo(_sn, _curFileInfo.Path, _curFileInfo.MD5));
            }
        }

        //传输失败
        private void OnFailed(string error, int code)
        {
            if (_upgradeListener != null && _upgradeListener.OnFailed != null)
            {
                _upgradeListener.OnFailed(new ErrorInfo(ErrorType.fileTransferError, _sn, _curFileInfo.Path, _curFileInfo.MD5));
            }
            // Going back to idle lets a new Install start after a failed transfer.
            IsInstalled = true;
        }

        //传输过程
        private void OnTransferTransferred(long length)
        {
            if (_upgradeListener != null && _upgradeListener.OnTransfered != null)
            {
                _upgradeListener.OnTransfered(new PublishResultInfo(_sn, _curFileInfo.Path, _curFileInfo.MD5), length);
            }
        }

        //检查哈希
        private void OnCheck(bool bResult, int code)
        {
            if (_upgradeListener != null && _upgradeListener.OnCheck != null)
            {
                _upgradeListener.OnCheck(new CheckTransferResult(bResult, code));
            }
            IsInstalled = true;
        }

        //全部完成
        public void OnAllCompleted()
        {
            if (_upgradeListener != null && _upgradeListener.OnAllCompleted != null)
            {
                _upgradeListener.OnAllCompleted(new PublishResultInfo() { Sn = _sn });
            }
            SendUpgradeCommand();
        }
        private void OnInstallResult(string error, int code)
        {
            if (_upgradeListener != null && _upgradeListener.OnInstallResult != null)
            {
                _upgradeListener.OnInstallResult(error, code);
            }
            // The install result ends the cycle, so the instance becomes idle again.
            IsInstalled = true;
        }
        #endregion


    }
}
