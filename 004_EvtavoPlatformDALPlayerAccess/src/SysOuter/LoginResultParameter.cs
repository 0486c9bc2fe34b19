/*
 * Internal holder for the same kinds of login data as LoginResult, using lower-case properties;
 * loginedUsernames is a plain field, not a property.
 */
namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
	internal class LoginResultParameter
	{
	    public string sn { get; set; }
	    public string username { get; set; }
	    public string password { get; set; }
	    public bool validition { get; set; }
	    public bool logined { get; set; }
	    public string[] loginedUsernames;
	    public string token { get; set; } //网关登录应答的令牌
	}
}
