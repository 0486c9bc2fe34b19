using Evtavo.Platform.Global;
using log4net;

namespace Evtavo.Platform.BLL.Screen
{
    /// <summary>
    /// 进度条的状态
    /// </summary>
    public enum UpgradeStateEnum
    {
        /// <summary>
        /// Values are numbered implicitly from 0 in the listed order, so inserting or reordering
        /// members changes the number of every member after it.
        /// </summary>
        FileTransfer,//文件传输中
        UpgradeFailed,//升级失败
        FileTransCompleted,//文件传输完成
        UpgradeSuccessed, //升级成功
        Installing,//安装中

        /// <summary>
        /// The states below form a second group that includes its own failure states for download
        /// and burn.
        /// </summary>
        DownLoading,//下载中
        Burnning,
        BurnSuccess,
        BurnFailed,
        Upgrading,//升级中
        AboutToRestart,//即将重启
        DownLoadFailed,
    }
}
