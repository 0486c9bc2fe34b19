namespace Evtavo.Platform.Enums
{
	/// <summary>
	/// Explicit values 0 to 3; OFFLINE is 0 and so the default state. CONNECTING marks a login under way.
	/// </summary>
	public enum ScreenStateEnum
	{
        /// <summary>
        /// 离线
        /// </summary>
        OFFLINE = 0,
        /// <summary>
        /// 已经登出,可连接
        /// </summary>
        LOGOUT=1,
        /// <summary>
        /// 登录
        /// </summary>
        LOGIN=2,
        /// <summary>
        /// 连接中
        /// </summary>
        CONNECTING=3
	}
}
