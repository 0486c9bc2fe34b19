/*
 * Reads firmware versions from logged-in terminals and inspects upgrade packages.
 * GetFireWareVersion sends one request per logged-in entry and counts outstanding replies in
 * _pendingCount. onSuccess and onError run on the WPF dispatcher: a success copies the version
 * fields into matching entries, and an error reaches the caller's callback unless the read is
 * automatic. Each reply calls OnReplied, which sets _isReadComplete once nothing is outstanding.
 * The package methods parse package_description.json, either after unzipping into a temporary
 * folder or from an already extracted folder. The two type checks scan a package list for an OS or
 * EXE entry.
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Threading;
    using Evtavo.Platform.DAL.Player.Access.Common;
    using Evtavo.Platform.DAL.Player.Access.Version;
    using Evtavo.Platform.Enums;
    using Evtavo.Platform.Global;
    using Evtavo.Platform.Helper;
    using Evtavo.Platform.JsonConvert;
    using Evtavo.Platform.Source.JsonModel.Upgrade;
    using Evtavo.Public.Zip;

    /// <summary>
    /// 获取平台版本
    /// </summary>
    public class VersionReader
    {
        private ObservableCollection<ScreenProtoForUpgradeModel> _screenList;

        /// <summary>
        /// Set from the dispatcher callbacks and polled by GetFireWareVersion. It is reset at
        /// the start of each call.
        /// </summary>
        private bool _isAutoRead = false;
        private bool _isReadComplete = false;
        private int _pendingCount = 0;
        private Action<ResultInfo<object>> _onGetFireWareVersionResult;

        /// <summary>
        /// 获取平台版本
        /// </summary>
        /// <param name="screenList">终端集合</param>
        /// <param name="isAutoRead">是否自动读取</param>
        /// <param name="onGetFireWareVersionResult">获取版本失败事件</param>
        public void GetFireWareVersion(ObservableCollection<ScreenProtoForUpgradeModel> screenList, bool isAutoRead, Action<ResultInfo<object>> onGetFireWareVersionResult)
        {
            // Records whether any request was sent; when none was, the method returns without
            // waiting.
            bool flg = false;
            _isReadComplete = false;
            // Starts at 1, not 0: the extra count stands for the sending loop itself and is
            // removed by the OnReplied after the loop. Without it, replies arriving mid-loop could
            // mark the read complete early. With three logged-in terminals the count reaches 4,
            // drops to 3 after the loop, and hits 0 on the third reply.
            Interlocked.Exchange(ref _pendingCount, 1);
            _isAutoRead = isAutoRead;
            _screenList = screenList;
            _onGetFireWareVersionResult = onGetFireWareVersionResult;
            foreach (var sn in _screenList)
            {
                ScreenProtoModel sp = ScreenProtoStore.GetInstance().GetScreen(sn.Sn);
                // Only entries whose screen is in LOGIN state are queried. sp, looked up in the
                // store by serial number, supplies the address, HTTPS port and token.
                if (sn.Screen.State == ScreenStateEnum.LOGIN)
                {
                    flg = true;
                    VersionManager version = new VersionManager();
                    Interlocked.Increment(ref _pendingCount);
                    version.GetFirmwareVersion(sn.Sn, onSuccess, onError, null, sp.Ip, sp.TerminalEntrancePortHttps, sp.token);
                }
            }
            OnReplied();
            if (flg == false)
            {
                return;
            }
            // Blocks the calling thread for up to 10 s (10 × 1000 ms). It stops once every
            // queried terminal has replied, with success or error. Called on the UI thread, it blocks
            // the dispatcher that sets the flag, so the wait runs the full 10 s.
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(1000);
                if (_isReadComplete)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Counts one reply (or the end of the sending loop); the read is complete once nothing is pending.
        /// </summary>
        private void OnReplied()
        {
            // Interlocked keeps the count exact when replies and the sending loop decrement it at
            // the same moment. The flag is set once the count reaches zero or below.
            if (Interlocked.Decrement(ref _pendingCount) <= 0)
            {
                _isReadComplete = true;
            }
        }

        private void onSuccess(ResultInfo<FirmwareVersionInfo> firmInfo)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Every entry with the reply's serial number is updated, not just the first.
                foreach (var sn in _screenList)
                {
                    if (sn.Sn == firmInfo.Sn)
                    {
                        sn.SystemNumber = firmInfo.t.SystemVersion;
                        sn.FirmwareNumber = firmInfo.t.TerminalMainVersion;
                        sn.FpgaNumber = firmInfo.t.FpgaVersion;
                        sn.ProductName = firmInfo.t.ProductName;
                    }
                }
                OnReplied();
            });
        }

        private void onError(ResultInfo<object> obj)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Errors during an automatic read are counted but not forwarded to the caller.
                if (!_isAutoRead)
                {
                    if (_onGetFireWareVersionResult != null)
                    {
                        _onGetFireWareVersionResult.Invoke(obj);
                    }
                }
                OnReplied();
            });
        }

        /// <summary>
        /// 根据解压的升级包地址获取安装包的版本信息
        /// </summary>
        /// <param name="pkgPath">解压过后的升级包地址</param>
        /// <returns>安装包的版本信息</returns>
        public Tuple<PkgVersionInfoModel, string> GetInstalledPackageVersion(string pkgPath)
        {
            // The same fixed folder is reused on every call. Its existing contents are removed
            // first, so only the current package's files remain.
            string installPackagePath = System.Windows.Forms.Application.StartupPath + ("\\ug\\temp");
            if (Directory.Exists(installPackagePath))
            {
                DeleteFolder(installPackagePath);
            }
            else
            {
                Directory.CreateDirectory(installPackagePath);
            }
            ZipFile zip = new ZipFile();
            // A failed extraction returns null rather than a tuple, so callers must check before
            // using Item1.
            if (!zip.UnZipFiles(pkgPath, installPackagePath, default(OperateType), true))
            {
                return null;
            }
            string packageVersionPath = installPackagePath + ("\\package_description.json");
            string packageInfoStr = ReadTxtFile(packageVersionPath);
            // Returns both the parsed model and the raw JSON text it came from.
            return Tuple.Create(iJsonConvert.DeserializeObject<PkgVersionInfoModel>(packageInfoStr), packageInfoStr);
        }

        /// <summary>
        /// 获取插件包的版本信息
        /// </summary>
        /// <param name="pkgPath">插件包的地址</param>
        /// <returns>插件包的版本信息</returns>
        public Tuple<PkgVersionInfoModel, string> GetPackageVersion(string pkgPath)
        {
            // Expects pkgPath to be an already extracted package folder; nothing is unzipped here.
            string packageVersionPath = pkgPath + ("\\package_description.json");
            string packageInfoStr = ReadTxtFile(packageVersionPath);
            return Tuple.Create(iJsonConvert.DeserializeObject<PkgVersionInfoModel>(packageInfoStr), packageInfoStr);
        }

        private string ReadTxtFile(string dir)
        {
            return FileHelper.FileToString(dir);
        }

        /// <summary>
        /// Empties dir recursively but leaves dir itself. Read-only files get Normal attributes
        /// first because File.Delete refuses read-only files. Subfolders are emptied before
        /// Directory.Delete, which only removes empty directories.
        /// </summary>
        private void DeleteFolder(string dir)
        {
            foreach (string fileName in Directory.GetFileSystemEntries(dir))
            {
                if (File.Exists(fileName))
                {
                    FileInfo fileInfo = new FileInfo(fileName);
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
                        fileInfo.Attributes = FileAttributes.Normal;
                    File.Delete(fileName);
                }
                else
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(fileName);
                    if (directoryInfo.GetFileSystemInfos().Length != 0)
                    {
                        DeleteFolder(directoryInfo.FullName);
                    }
                    Directory.Delete(fileName);
                }
            }
        }

        /// <summary>
        /// 是否为系统升级包
        /// </summary>
        /// <param name="pkgModelList">PackageModel类型的集合</param>
        /// <returns>是否为系统升级包</returns>
        public bool IsSysytemPackage(List<PackageModel> pkgModelList)
        {
            // Returns true as soon as any entry's Type is exactly "OS", compared case-sensitively.
            // An empty list gives false.
            foreach (PackageModel pkgModel in pkgModelList)
            {
                if (pkgModel.Type == "OS")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 是否为EXE升级包
        /// </summary>
        /// <param name="pkgModelList">PackageModel类型的集合</param>
        /// <returns>是否为EXE升级包</returns>
        public bool IsEXEPackage(List<PackageModel> pkgModelList)
        {
            // Same scan as IsSysytemPackage, matching Type "EXE" instead.
            foreach (PackageModel pkgModel in pkgModelList)
            {
                if (pkgModel.Type == "EXE")
                {
                    return true;
                }
            }

            return false;
        }
    }
}
