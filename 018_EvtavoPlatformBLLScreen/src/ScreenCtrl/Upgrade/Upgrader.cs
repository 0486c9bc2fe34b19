using System.IO;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Platform.DAL.Player.Access.Upgrade;
using Evtavo.Public.Net.Ftp;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade
{
    /// <summary>
    /// Sends a prepared upgrade package to one terminal, then asks it to install the package
    /// (TCP-sys or gateway). The package goes by the gateway upload on port 16674, else by FTP:
    /// as "supervisor" on the settings port when the settings channel is logged in, as "admin" on
    /// the main port otherwise. A package that installs itself on arrival gets no install command.
    /// </summary>
    public class Upgrader
    {
        private bool _isSyssetLogin;
        private string _ip;
        private int _port;
        private string _token;
        private string _sn;
        private bool _isTierDown;
        private bool _isInstallByItself;
        private UpgradeParameter _upgradeParam;
        private UpgradeListener _upgradeListener;
        private PublishResultInfo _curFileInfo;
        private string _desPath;

        public Upgrader(bool isSyssetLogin, string ip = "", int port = 0, string token = "")
        {
            _isSyssetLogin = isSyssetLogin;
            _ip = ip;
            _port = port;
            _token = token;
        }

        /// <summary>
        /// 升级：上传升级包（只发第一个任务的包），传完后下发安装命令
        /// </summary>
        public void Upgrade(string sn, bool isTierDown, UpgradeParameter param, UpgradeListener listener, bool isInstallByItself)
        {
            _sn = sn;
            _isTierDown = isTierDown;
            _upgradeParam = param;
            _upgradeListener = listener;
            _isInstallByItself = isInstallByItself;
            Tasks task = param.Tasks[0];
            _curFileInfo = new PublishResultInfo(sn, task.SourcePath, task.Md5);
            _desPath = "/" + Path.GetFileName(task.SourcePath);
            if (_port == 16674)
            {
                _upgradeListener?.OnStarted?.Invoke(_curFileInfo);
                HttpClientHelper.UploadOneFile2("/terminal/tools/v1/file/uploadUseBinary", _ip, _port, _token,
                    task.SourcePath, "/sdcard/nova/viplex_terminal/cache/", Path.GetFileName(task.SourcePath), OnCompleted,
                    (o, code) => OnFailed(code), false, (length, t) => _upgradeListener?.OnTransfered?.Invoke(_curFileInfo, length));
                return;
            }
            FtpChannelInfoItem info = FtpChannelInfoManager.Instance.Fetch(sn);
            if (info == null)
            {
                // No FTP channel for this terminal: reported as a failed check (code 3).
                _upgradeListener?.OnCheck?.Invoke(new CheckTransferResult(false, 3));
                return;
            }
            string user = _isSyssetLogin ? "supervisor" : "admin";
            string port = _isSyssetLogin ? info.SyssetPort : info.MainPort;
            var ftp = new CurlHelper(info.IpAddress, int.Parse(port), user, info.Password);
            ftp.InitCurl();
            ftp.ConnectCurl(20, 6000);
            long lenTemp = 0;
            _upgradeListener?.OnStarted?.Invoke(_curFileInfo);
            // The callback reports the running total; the listener gets the difference.
            ftp.UploadFileForCurl(task.SourcePath, _desPath, (nowSize, totalSize) =>
            {
                _upgradeListener?.OnTransfered?.Invoke(_curFileInfo, nowSize - lenTemp);
                lenTemp = nowSize;
            }, (errorCode, errorInfo) =>
            {
                ftp.CloseCurl();
                if (errorCode == 0)
                {
                    OnCompleted();
                }
                else
                {
                    OnFailed(errorCode);
                }
            }, null);
        }

        private void OnCompleted()
        {
            _upgradeListener?.OnAllCompleted?.Invoke(new PublishResultInfo() { Sn = _sn });
            if (_isInstallByItself)
            {
                return;
            }
            // The install path is where the upload put the package.
            _upgradeParam.Tasks[0].SourcePath = (_port == 16674 ? "/sdcard/nova/viplex_terminal/cache" : "/cache") + _desPath;
            new UpgradeManger().UpgradeSoftware(_sn, _isTierDown, _upgradeParam,
                res => _upgradeListener?.OnInstallResult?.Invoke(string.Empty, 0),
                res => _upgradeListener?.OnInstallResult?.Invoke(res.Description, res.ErrorCode),
                null, _ip, _port, _token);
        }

        private void OnFailed(int code)
        {
            _upgradeListener?.OnFailed?.Invoke(new ErrorInfo(ErrorType.fileTransferError, _sn, _curFileInfo.Path, _curFileInfo.MD5) { ErrorCode = code });
        }
    }
}
