namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 命令推送回调类型
    /// </summary>
    public enum CallBackTypeEnum : byte
    {
        /// <summary>
        /// 开始推送
        /// </summary>
        Start = 0,
        /// <summary>
        /// 推送失败
        /// </summary>
        Fail = 1,
        /// <summary>
        /// 推送成功
        /// </summary>
        Success = 2,
        /// <summary>
        /// 已读取
        /// </summary>
        Checked = 3,
        /// <summary>
        /// 已传输
        /// </summary>
        Transfered = 4,
        /// <summary>
        /// 推送完毕
        /// </summary>
        Complete = 5,
        /// <summary>
        /// 所有推送完毕
        /// </summary>
        AllComplete = 6,
        //播放窗口已经打开开始推送
        Initialization = 7,
        //播放窗口已关闭
        Close = 8,
        //所有的manifest传输完成
        ScheduleAllComplete = 9,
        //导入导出与发布的进度、结果
        Progress = 10,
        Schedule = 11,
        Reset = 12,
        ERROR = 13,
        CompleteOne = 14,
        Compress = 15,
        BEGIN_EXPORT = 16,
        EXPORT_FAIL = 17,
        Export = 18,
        Gohome = 19,
        OPERATION_DONE = 20,
        PROGRESS_CHANGED = 21,
        ProgramFailed = 22,
        Restart = 23
    }
}
