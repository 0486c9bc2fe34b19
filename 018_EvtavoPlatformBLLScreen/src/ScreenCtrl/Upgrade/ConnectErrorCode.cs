namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade
{
    /// <summary>
    /// Outcome of connecting to a display controller for an upgrade; zero means success.
    /// </summary>
    public enum ConnectErrorCode
    {
        /// <summary>
        /// Explicit values keep the codes stable if members are reordered.
        /// </summary>
        Success = 0,
        /// <summary>
        /// 连接错误
        /// </summary>
        ConnectError = 1,
        /// <summary>
        /// 登陆错误
        /// </summary>
        LoginError = 2,
        /// <summary>
        /// 存在同名用户登陆
        /// </summary>
        OtherUserLogin = 3
    }
}
