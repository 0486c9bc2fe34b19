namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 终端设备类型
    /// </summary>
    public enum PlatForm
    {
        /// <summary>
        /// 手机
        /// </summary>
        MobileTerminal = 1,
        /// <summary>
        /// 电脑
        /// </summary>
        ComputerTerminal = 2,
        /// <summary>
        /// 平板
        /// </summary>
        TabletPCTerminal = 3,
        /// <summary>
        /// web终端
        /// </summary>
        WebTerminal = 4,
        SampAppClient = ComputerTerminal
    }

    /// <summary>
    /// No explicit values are given, so ThirdParty_PlatForm is 0 and is also the default of an
    /// unset field.
    /// </summary>
    public enum PlatFormType
    {
        /// <summary>
        /// 第三方平台
        /// </summary>
        ThirdParty_PlatForm,
        Nova_PlatForm,
        Application = Nova_PlatForm
    }
}
