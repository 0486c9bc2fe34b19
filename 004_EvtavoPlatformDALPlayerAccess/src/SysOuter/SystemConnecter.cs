using System;
using Evtavo.Platform.DAL.Player.Access.Common;

namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{

	/// <summary>
	/// Opens the settings connection to a screen through the shared SystemSettingManager and reports
	/// the outcome through CompleteEvent. The user name and password are kept here but are not sent
	/// by Connect.
	/// </summary>
	public class SystemConnecter
	{
		private string _userName;
		private string _password;
		public delegate void Enabledhandler(string sn, bool isSuc, string description);

		public event Enabledhandler CompleteEvent;

		public void Connect(string sn, string ip, int sysPort, bool isSysPrivacy, string userName = "", string password = "", Action<string> onSysDisconnect = null)
		{
			_userName = userName;
			_password = password;
			SystemSettingManager manager = SystemSettingManager.GetInstance();
			Console.WriteLine("+++++++++++++++++++++++++++++  manager.ConnectSys"+sn+" "+ip);
			manager.ConnectSys(sn, ip, sysPort, OnConnect, isSysPrivacy, onSysDisconnect);
		}

		private void OnConnect(CommonSetResult obj)
		{
			if (obj.IsSuccess)
			{
				Console.WriteLine("+++++++++++++++++++++++++++++  connect sys success");
			}
			if (CompleteEvent != null)
			{
				CompleteEvent(obj.SN, obj.IsSuccess, obj.Description);
			}
		}
	}
}
