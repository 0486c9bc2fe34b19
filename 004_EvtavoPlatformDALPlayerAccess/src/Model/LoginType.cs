namespace Evtavo.Platform.DAL.Player.Access.Model
{
	//不能随意调整次序，不然配置文件存储的 int index 会出错
    public enum LoginType
    {
        /// <summary>
        /// Values are fixed because a stored int index is read back as this enum, so reordering or
        /// renumbering breaks saved settings.
        /// </summary>
        BizLogic = 0,
        Sysset = 1,
        Diagnostic=2,
        Lct=3,
        /// <summary>
        /// 主业务会话的另一叫法（终端会话）
        /// </summary>
        TELE = BizLogic,
        /// <summary>
        /// 系统设置会话的另一叫法
        /// </summary>
        SYS = Sysset
    }
}
