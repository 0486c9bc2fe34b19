/*
 * Keeps one lazily created instance that installs itself as the connected, disconnected and error
 * handlers of the shared settings session manager. Those session events are then turned into
 * callbacks for the caller of ConnectSys. ConnectSys stores the result callback, the serial and an
 * optional disconnect callback in instance fields, then starts an asynchronous connect. A later
 * connect or error calls the stored result callback, and a disconnect calls the stored disconnect
 * callback. Only one caller is held at a time, because each ConnectSys replaces the callbacks
 * stored by the one before it.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Common;
using Evtavo.Public.Net.Tcp;


namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
	public class SystemSettingManager
	{

		private static SystemSettingManager _instance;

		/// <summary>
		/// The instance is created on first use, and that is also when the session handlers are
		/// assigned.
		/// </summary>
		public static SystemSettingManager GetInstance()
		{
			if (_instance == null)
			{
				_instance = new SystemSettingManager();
			}
			return _instance;
		}

		private SystemSettingManager()
		{
			Console.WriteLine("+++++++++++++++++++++++++++++  SystemSettingManager()");
			// These are plain assignments, so they replace any handlers set earlier on the
			// settings session manager.
			SessionGroupManager.Instance.SyssetSessionManager.DidConnected = OnSysConnected;
			SessionGroupManager.Instance.SyssetSessionManager.DidDisconnected = OnSysDisconnected;
			SessionGroupManager.Instance.SyssetSessionManager.DidError = OnSysConnectError;
		}

		/// <summary>
		/// Set by each ConnectSys call and shared by the connected and error paths.
		/// </summary>
		private Action<CommonSetResult> _result;

		public void ConnectSys(string sn, string ip,  int port, Action<CommonSetResult> result, bool isPrivacy, Action<string> onSysDisconnected = null)
		{
			_result = result;
			_sn = sn;
			_onSysDisconnected = onSysDisconnected;
			Console.WriteLine("+++++++++++++++++++++++++++++  SessionGroupManager.Instance.SyssetSessionManager.ConnectAsync"+sn);
			SessionGroupManager.Instance.SyssetSessionManager.ConnectAsync(sn, new ConnectionInfo(ip, port, null), isPrivacy);
		}
		private string _sn;
		private Action<string> _onSysDisconnected;
		private void OnSysConnected(string sn, ConnectionInfo arg2)
		{
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysConnected"+sn);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysConnected"+arg2.IpAddress);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysConnected"+arg2.Port);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysConnected"+arg2.Tag);
			// The success result carries the serial reported by the session event.
			if(_result!=null)
				_result(new CommonSetResult(sn) { IsSuccess = true });
		}

		private void OnSysDisconnected(string sn, ConnectionInfo arg2)
		{
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysDisconnected"+sn);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysDisconnected"+arg2.IpAddress);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysDisconnected"+arg2.Port);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysDisconnected"+arg2.Tag);
			// A disconnect only reaches the optional disconnect callback, never _result, so the
			// connect caller is not told about it.
			if (_onSysDisconnected != null)
			{
				_onSysDisconnected(sn);
			}
		}

		private void OnSysConnectError(string sn, ConnectionInfo arg2, DetailDescription description)
		{
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysConnectError" + sn);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysConnectError"+arg2.IpAddress);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysConnectError"+arg2.Port);
			Console.WriteLine("+++++++++++++++++++++++++++++  OnSysConnectError"+arg2.Tag);
			// The error result sets only Description from the session's message and leaves
			// IsSuccess as CommonSetResult sets it.
			if (_result != null)
				_result(new CommonSetResult(sn) {Description = description.Message});

		}
	}
}
