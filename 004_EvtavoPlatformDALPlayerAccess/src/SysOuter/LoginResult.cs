/*
 * Public fields for one login outcome: screen serial, credentials, validity and success flags,
 * already logged-in users and the gateway token.
 */
namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
	public class LoginResult
	{
	    public string Sn; //屏幕串号
        public string Username;
        public string Password;
        public bool AccountValid;
        public bool TrySuccess;
        public string[] AlreadyLoginedUsernames; //调用Sys端已经登陆的账户
        public string Token; //网关（16674）登录得到的令牌，TCP 登录时为空
    }
}
