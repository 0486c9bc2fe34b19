namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    /// <summary>
    /// 节目运行错误类型
    /// </summary>
    public enum ProgramRunningErrorType
    {
        /// <summary>
        /// 程序异常
        /// </summary>
        ProgramException = -1,
        /// <summary>
        /// 程序超负荷
        /// </summary>
        Overloading = -2,
        /// <summary>
        /// 转码失败
        /// </summary>
        TranscodingFailed = -3,
        /// <summary>
        /// 取消转码
        /// </summary>
        CancelTranscoding = -4,
        /// <summary>
        /// 音视频文件不存在
        /// </summary>
        FileDoesNotExist = -5,
        /// <summary>
        /// 音视频文件超时
        /// </summary>
        TimeOut = -6,
        /// <summary>
        /// 设备存储空间不足
        /// </summary>
        DeviceStorageSpace = -7,
        /// <summary>
        /// 发布错误
        /// </summary>
        CancelPublish = -8,
    }
}
