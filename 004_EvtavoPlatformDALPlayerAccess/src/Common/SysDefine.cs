using Evtavo.Public.Net.Common;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// Error codes the DAL reports itself; "no session" is the session layer's own code.
    /// </summary>
    public static class SysDefine
    {
        public const int ERROR_NO_SESSION = StatusCode.ERR_NO_SESSION;
    }
}
