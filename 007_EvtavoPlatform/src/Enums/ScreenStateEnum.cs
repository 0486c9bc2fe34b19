namespace Evtavo.Platform.Enums
{
	/// <summary>
	/// Explicit values 0 to 2; OFFLINE is 0 and so the default state.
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
        LOGIN=2
	}
}
