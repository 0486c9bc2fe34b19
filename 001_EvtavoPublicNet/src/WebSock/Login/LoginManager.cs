/*
 * Sends a login request carrying a LoginInfo through the shared NetworkClient and hands the
 * caller's success and error callbacks to that request. LoginRequest is a separate holder for
 * similar request data, and loginAsync does not use it.
 */
using System;


using Evtavo.Public.Net.Tcp;
using Evtavo.Public.Net.WebSock.Entity;
using Evtavo.Public.Net.WebSock.Entity.Proto;
using Evtavo.Public.Diagnostic;

namespace Evtavo.Public.Net.WebSock.Login
{
	public class LoginManager
	{

    	/// <summary>
    	/// Has the same value, 5, as DaemonServiceRegister.WHAT_ROUTER_LOGIN, but is a readonly
    	/// instance field rather than a const.
    	/// </summary>
    	public readonly Int16 WHAT_ROUTER_LOGIN = 5;


		public void loginAsync(LoginInfo loginInfo,Action<String,int> onSuccess,Action<ErrorDescription,int> onError)
		{
			
			NetworkClient client = NetworkClient.getClient();
			BaseObjectRequest<LoginInfo, String, ErrorDescription> request = new BaseObjectRequest<LoginInfo, String, ErrorDescription>(
				0x7F000001,
				ProtoVersion.BETA,1,	
				WHAT_ROUTER_LOGIN,
				0,0,loginInfo, onSuccess,onError);
            request.IsResultInMain = false;
			client.Request(request);

		}
	}


	public class LoginRequest<P, S, E>
	{
		private short mWhat;
		private int mArg;
		private P mBodyObject;
		private int mDestinationAddress;
		private int mSourceAddress;
		private byte[] mSendPacket;
		private static String TAG = "LoginRequest";

	    private System.Type sObject =null;
		private System.Type eObject =null;

		private bool mIsResultInMain;

		public LoginRequest(short what, int arg, P p, int desAddress, int srcAddress,System.Type sObject, System.Type eObject)
		{
			mWhat = what;
			mArg = arg;
			mBodyObject = p;
			mDestinationAddress = desAddress;
			mSourceAddress = srcAddress;
			this.sObject = sObject;
			this.eObject = eObject;
		}
		/// <summary>
		/// Write-only property: the stored flag cannot be read back from outside the class.
		/// </summary>
		public bool IsResultInMain
		{
			set { mIsResultInMain = value; }
		}
	}
}
