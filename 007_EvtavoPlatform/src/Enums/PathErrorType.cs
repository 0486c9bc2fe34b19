using System.Data.Common;

namespace Evtavo.Platform.Enums
{
    #region 保存文件类型错误枚举
    /// <summary>
    /// 保存文件类型错误枚举
    /// </summary>
    public enum PathErrorType : byte
    {
        /// <summary>
        /// 可以保存
        /// </summary>
        Success,
        /// <summary>
        /// 文件存在
        /// </summary>
        Repeat,
        /// <summary>
        /// 空间不足
        /// </summary>
        NoStorageSpace,
        /// <summary>
        /// 无命令文件
        /// </summary>
        NoCommandFile,
        /// <summary>
        /// 传输错误
        /// </summary>
        TransferedError,
        /// <summary>
        /// 无媒体文件
        /// </summary>
        NoMediaFile,
        /// <summary>
        /// 媒体为空
        /// </summary>
        MediaIsNull,

        /// <summary>
        /// 视频转码错误
        /// </summary>
        ConvertVideoFail,

        /// <summary>
        /// 没有日程信息
        /// </summary>
        NoProgramInfos,
        //U盘导入导出的结果
        NoError,
        Right,
        Unknown,
        Existence,
        Space,
        NoHardDiskSpace,
        CommandError,
        CommandJsonError,
        ImportFlie,
        ImportFlies,
        ImportSchedulingNull,
        MediaFileIsNull,
        MediaIsNoExist,
        PlaylistNameIsRelicated,
        IS_NOT_EXIST_FILE,
        HARD_DISK_HAVE_NOT_ENOUGH_SPACE,
        PLAYLIST_IS_EXIST,
        OTHER_ERROR
    }
    #endregion
}
