/*
 * Sends one upgrade package to one terminal and tracks progress in a shared
 * ScreenProtoForUpgradeModel that the UI reads. The constructor marks the model as upgrading.
 * Upgrade builds the transfer task, using an MD5 cached per file path across all instances,
 * registers the listener callbacks and starts the transfer through Upgrader. The callbacks, mostly
 * queued to the WPF dispatcher, turn byte counts into a percentage, record state changes and
 * errors, and on completion arm a one-shot timeout timer kept per serial number in DataUtil.
 * EnabledChangedEvent reports (sn, false, true) when the file is delivered and (sn, false, false)
 * on failure or timeout.
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Evtavo.Platform.DAL.Player.Access.PlaySolution;
    using Evtavo.Platform.DAL.Player.Access.Upgrade;
    using Evtavo.Platform.Global;
    using FileInfo = Evtavo.Platform.DAL.Player.Access.PlaySolution.FileInfo;

    /// <summary>
    /// 升级辅助类
    /// </summary>
    public class UpgradeHelper
    {
        private string _sn;

        private UpgradeParameter _upgradeParam;

        private UpgradeListener _upgradeListener;

        private string _version;
        private long _size;
        private string _filePath;
        private string _md5;
        private ScreenProtoForUpgradeModel _screen;
        private bool _isSystem;
        private bool _isTierDown;
        private string UpgradeLogPath = Path.Combine(ConfigFileManager.LogFilePath, "UpgradeLog.txt");
        private string ProgressBarLogPath = Path.Combine(ConfigFileManager.LogFilePath, "ProgressBarLog.txt");

        public UpgradeHelper()
        {
        }

        /// <summary>
        /// Writes to the shared screen model at once: IsOnUG becomes true and VersionCompare takes
        /// the package version. IsUGSys is forced true for an online upgrade and otherwise copies
        /// IsSysPkg.
        /// </summary>
        public UpgradeHelper(string sn, ScreenProtoForUpgradeModel screen, bool isOnlineUG)
        {
            _sn = sn;
            _version = screen.PkgVersion;

            _size = screen.PkgSize;
            _filePath = screen.PkgPath;
            _screen = screen;
            _screen.Screen.IsOnUG = true;
            if (isOnlineUG)
            {
                _screen.Screen.IsUGSys = true;
            }
            else
            {
                _screen.Screen.IsUGSys = screen.IsSysPkg;
            }
            _screen.Screen.VersionCompare = _version;
        }

        /// <summary>
        /// Enabled状态改变委托
        /// </summary>
        /// <param name="sn">sn</param>
        /// <param name="isSuccess">传输文件是否成功</param>
        /// <param name="isTranslateSuccess">是否需要发送安装指令</param>
        public delegate void Enabledhandler(string sn, bool isSuccess, bool isTranslateSuccess);

        public event Enabledhandler EnabledChangedEvent;

        /// <summary>
        /// Static, so every UpgradeHelper shares it: helpers for several terminals using the same
        /// package hash that file once and add it to FileManager.MD5List once.
        /// </summary>
        private static object md5Lock = new object();

        /// <summary>
        /// BuildParam must run before the Upgrader call because it fills _upgradeParam and _md5.
        /// The screen argument supplies the connection details and the UnbindingFlag. A flag of 0
        /// starts a normal transfer, and 1 asks the upgrader to install right after the transfer.
        /// Any other value is only logged, so no transfer starts and no callback fires.
        /// </summary>
        public void Upgrade(bool isSystem, bool isTierDown, ScreenProtoModel screen)
        {
            _isTierDown = isTierDown;
            _isSystem = isSystem;
            BuildParam();
            _upgradeListener = new UpgradeListener(
                OnTransfered,
                OnCheck,
                OnStarted,
                OnAbort,
                OnFailed,
                OnCompleted,
                OnAllCompleted,
                OnInstallResult);

            Upgrader upgrader = new Upgrader(screen.IsSyssetLogin, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            FileManager.WriteToFileAppend(UpgradeLogPath, string.Format("{0} Upgrade UnbindingFlag {1}", _sn, screen.UnbindingFlag));
            if (0 == screen.UnbindingFlag)
            {
                upgrader.Upgrade(_sn, isTierDown, _upgradeParam, _upgradeListener, false);
            }
            else if (1 == screen.UnbindingFlag) // 解封版升级后直接安装
            {
                upgrader.Upgrade(_sn, isTierDown, _upgradeParam, _upgradeListener, true);
            }
        }

        private void BuildParam()
        {
            TaskSource taskSource = new TaskSource(PlantformType.Np, Terminal.Terminal);
            List<Tasks> taskList = new List<Tasks>();

            // The lookup and the add happen under one lock, so two helpers cannot both miss the
            // cache for the same path and both hash it.
            lock (md5Lock)
            {
                FileManager.WriteToFileAppend(Evtavo.Platform.Global.DataUtil.UpgradeLogPath, _sn + " getMd5 start");
                if (FileManager.MD5List.ContainsKey(_filePath))
                {
                    FileManager.MD5List.TryGetValue(_filePath, out _md5);
                }
                else
                {
                    _md5 = FileManager.GetMD5WithFilePath(_filePath);
                    FileManager.MD5List.Add(_filePath, _md5);
                }
                FileManager.WriteToFileAppend(Evtavo.Platform.Global.DataUtil.UpgradeLogPath, _sn + " getMd5 end " + _md5);
            }

            var task = new Tasks(
                PackageType.Pkg,
                _version,
                ExecutionType.IMMEDIATELY,
                _size,
                _md5,
                UpdateType.All,
                false,
                _filePath,
                false);
            taskList.Add(task);
            _upgradeParam = new UpgradeParameter(taskSource, taskList);
        }

        /// <summary>
        /// Running total of transferred bytes, changed only inside dispatcher calls. Nothing resets
        /// it, so it accumulates across every transfer this instance reports.
        /// </summary>
        private long total = 0;

        private void OnTransfered(FileInfo fileInfo, long i)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(
                () =>
                {
                    FileManager.WriteToFileAppend(ProgressBarLogPath, string.Format("{0}|{1}|fileInfo.Path:{2}|total:{3}|{4}|{5}", Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.Name, fileInfo.Path, total, _size, i));
                    total += i;
                    // Integer arithmetic on the byte counts: 750,000 of 2,000,000 gives 37.
                    // Anything above 90 is held at 90, so only OnAllCompleted shows 100.
                    double percent = (int)((total * 100) / (_size ));
                    if (percent > 90)
                    {
                        percent = 90;
                    }
                    _screen.Percent = percent;
                });
        }

        /// <summary>
        /// Any check result is treated as a failure. Code -2 makes UpgradeFailed keep the current
        /// ErrorInfo instead of converting a new one.
        /// </summary>
        private void OnCheck(CheckTransferResult ctr)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(
                () =>
                {
                    UpgradeFailed(string.Empty, -2);
                });
        }

        private void OnStarted(FileInfo fileInfo)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(
                () =>
                {
                    _screen.UpgradeState = Evtavo.Platform.BLL.Screen.UpgradeStateEnum.FileTransfer;
                });
            FileManager.WriteToFileAppend(UpgradeLogPath, _screen.Sn + " 开始传输升级包");
        }

        private void OnAbort(FileInfo fileInfo)
        {
        }

        private void OnFailed(ErrorInfo errorInfo)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(
                () =>
                {
                    FileManager.WriteToFileAppend(UpgradeLogPath, string.Format("{0} 文件传输失败 {1} {2}" ,_screen.Sn, errorInfo.ErrorCode, errorInfo.Description));
                    // Passing the transfer-failed resource text makes UpgradeFailed show that text
                    // itself as ErrorInfo, replacing the text converted from code -1.
                    UpgradeFailed(ResourceDictionaryManager.GetResource("UG_Info_FileTransferFailed").ToString(), -1);
                });
        }

        private void OnCompleted(FileInfo fileInfo)
        {
        }

        /// <summary>
        /// 传输完成
        /// </summary>
        private void OnAllCompleted(PublishResultInfo res)
        {
            // With UnbindingFlag 1, code 0 is passed to OnInstallResult, which treats 0 as success
            // and reports no failure.
            if (_screen.UnbindingFlag == 1) // 解封版升级后直接安装
            {
                _isSystem = true;
                OnInstallResult(string.Empty, 0);
            }

            if (_screen.Percent == 0)
            {
                _screen.IsProgressBarVisible = true;
            }
            _screen.UpgradeState = Evtavo.Platform.BLL.Screen.UpgradeStateEnum.FileTransCompleted;
            _screen.Percent = 100;
            FileManager.WriteToFileAppend(UpgradeLogPath, _screen.Sn + " 启动计时器，10分钟后提示超时");
            // One-shot timer: due in 1000 × 60 × 20 = 1,200,000 ms, which is 20 minutes, with
            // period 0. timerCall runs once unless the timer is disposed first.
            _timeoutTimer = new Timer(timerCall, this, 1000 * 60 * 20, 0);
            // DataUtil keeps one timer per serial number. An older timer for the same terminal is
            // disposed and replaced, so it cannot fire.
            if (DataUtil.upgradeTimeoutTimer.ContainsKey(_sn))
            {
                DataUtil.upgradeTimeoutTimer[_sn]?.Dispose();
                DataUtil.upgradeTimeoutTimer[_sn] = _timeoutTimer;
            }
            else
            {
                DataUtil.upgradeTimeoutTimer.Add(_sn, _timeoutTimer);
            }
            // isSuccess false with isTranslateSuccess true tells listeners the package arrived and
            // the install step should follow.
            EnabledChangedEvent.Invoke(_sn, false, true);
            FileManager.WriteToFileAppend(UpgradeLogPath, _screen.Sn + " 升级包传输完成");
        }

        public Timer _timeoutTimer;

        /// <summary>
        /// Runs on a thread-pool thread when the timeout elapses. It reports (sn, false, false)
        /// like a failure, then disposes its own timer.
        /// </summary>
        private void timerCall(object state)
        {
            FileManager.WriteToFileAppend(UpgradeLogPath, _screen.Sn + " 启动计时器，10分钟后提示超时");
            EnabledChangedEvent.Invoke(_sn, false, false);
            _timeoutTimer?.Dispose();
        }

        /// <summary>
        /// 安装结果获取,返回0成功-1失败
        /// 已注册此功能
        /// </summary>
        private void OnInstallResult(string str, int i)
        {
            // Only a nonzero code is handled, with str becoming the info passed to UpgradeFailed.
            // Code 0 leaves the model as it is.
            System.Windows.Application.Current.Dispatcher.InvokeAsync(
                () =>
                {
                    if (i != 0)
                    {
                        ErrorCodeConvertToInfo.GetInfo(i);
                        UpgradeFailed(str, i);
                    }
                });
        }

        /// <summary>
        /// Puts the model into the failed state and makes the error and progress areas visible.
        /// ErrorInfo is converted from code and info, except for code -2, which keeps the previous
        /// text. If info equals the transfer-failed resource text, that text is shown. Listeners
        /// then receive (sn, false, false).
        /// </summary>
        private void UpgradeFailed(string info, int code = -1)
        {
            _screen.IsUpgradeCheckErrorInfo = false;
            _screen.IsProgressBarVisible = true;
            _screen.IsErrorInfoVisible = true;
            _screen.UpgradeState = Evtavo.Platform.BLL.Screen.UpgradeStateEnum.UpgradeFailed;
            if (code != -2)
            {
                _screen.ErrorInfo = DataUtil.UpgradeCheckErrorCodeConversion(code, info);
            }

            if (ResourceDictionaryManager.GetResource("UG_Info_FileTransferFailed").ToString() == info)
            {
                _screen.ErrorInfo = info;
            }

            EnabledChangedEvent.Invoke(_sn, false, false);
            FileManager.WriteToFileAppend(UpgradeLogPath, $"{_screen.Sn} 处理升级失败 UpgradeFailed {code} {info} {_screen.ErrorInfo}");
        }
    }
}
