namespace Evtavo.Platform.Model.Data.VMode
{
    /// <summary>
    /// 关闭途径
    /// </summary>
    public enum CloseTypeEnum
    {
        /// <summary>
        /// 无须操作关闭(回菜单)
        /// </summary>
        None,
        /// <summary>
        /// 单纯的关闭
        /// </summary>
        Close,
        /// <summary>
        /// 直接进入起始页
        /// </summary>
        CloseAndOpenStartupPage,
    }
}
