namespace DaemonService
{
    /// <summary>
    /// The what codes DaemonServer dispatches on; the values are those of Proto.
    /// </summary>
    public static class Constant
    {
        public const int Login = Proto.LOGIN;
        public const int Logout = Proto.LOGOUT;
        public const int Restart = Proto.RESTART;
        public const int Update = Proto.UPDATE;
        public const int Reload = Proto.RELOAD;
        public const int KILLALLAPPS = Proto.KILLALL;
        public const int RESTARTALLAPPS = Proto.RESTARTALL;
    }
}
