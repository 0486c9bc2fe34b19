namespace Evtavo.Platform.Enums
{
    #region 回调枚举
    /// <summary>
    /// 回调值
    /// </summary>
    public enum CallBackEnum
    {
        /// <summary>
        /// 拒绝
        /// </summary>
        Denial = 0,
        /// <summary>
        /// 确认
        /// </summary>
        Confirm = 1,
        /// <summary>
        /// 取消
        /// </summary>
        Cancel = 2,
        /// <summary>
        /// Values are not contiguous: SpecifiedPlay is 20 and ReExport is 21, so match on the named
        /// member, never on order or range.
        /// </summary>
        Start = 3,
        Close = 4,
        ReExport = 21,
        /// <summary>
        /// 指定播放
        /// </summary>
        SpecifiedPlay = 20,
        //开始初始化
        InitializePercent = 22,
        // 显示停止面板
        ShowStopPanel = 23

    }
    #endregion
}
