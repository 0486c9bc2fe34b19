namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    /// <summary>
    /// 终端类型
    /// </summary>
    public enum Terminal
    {
        /// <summary>
        /// 移动终端
        /// </summary>
        MobileTerminal = 1,
        /// <summary>
        /// 电脑终端
        /// </summary>
        ComputerTerminal,
        /// <summary>
        /// 平板终端
        /// </summary>
        TabletPCTerminal,
        /// <summary>
        /// Web终端
        /// </summary>
        WebTerminal,
        Terminal = ComputerTerminal,
        WirelessCard = ComputerTerminal
    }
}
