namespace Evtavo.Platform.Enums
{
	/// <summary>
	/// AllSuccess is 0, so a default-initialized result reads as success; values follow declaration
	/// order.
	/// </summary>
	public enum ConnectFailedResultEnum
	{
        /// <summary>
        /// 成功
        /// </summary>
		AllSuccess,
        /// <summary>
        /// 连接失败
        /// </summary>
		ConnectFailed,
        /// <summary>
        /// 用户名密码错误
        /// </summary>
		PWError,
        /// <summary>
        /// 登录超限制
        /// </summary>
		LoginInRemainTime,
        /// <summary>
        /// 已经登录用户
        /// </summary>
		AlreadyLogined,
        /// <summary>
        /// 未知
        /// </summary>
		Unknow
	}
}
