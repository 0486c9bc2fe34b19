/*
 * Keeps this process registered with a daemon at address 2 over the websocket client. LoginDaemon
 * tries to connect at once and then every 5 seconds from a timer. When Connect invokes
 * ConnectAction, the timer is stopped and a login post carrying the current AppInfo is sent.
 * LogoutDaemon stops the timer and posts a logout with the same AppInfo.
 */
using System;

using Evtavo.Public.Net.Tcp;
using System.Threading;
using Evtavo.Public.Net.WebSock.Entity;
using Evtavo.Public.Diagnostic;
using Evtavo.Public.Net.WebSock.Entity.Proto;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;



using System.Timers;
using System.Diagnostics;
namespace Evtavo.Public.Net.WebSock.Login
{
    public class DaemonServiceRegister
    {
        
        private static DaemonServiceRegister _instance;
        public const Int16 WHAT_LOGOUT = 13;
        public const Int16 FTYPE_MEDIA = 5;
        public const Int16 ACTION_NOTIFY = 15;
        public const Int16 WHAT_ROUTER_LOGIN = 5;

        public const Int16 KILLALL = 1;
        public const Int16 RESTARTALL = 2;


        private System.Timers.Timer timer = new System.Timers.Timer();

        private string ExecutablePath = "";

        private string Arguments = "";

        /// <summary>
        /// Lazily creates the single instance on the first call; because the constructor is
        /// private, this is the only way to get one.
        /// </summary>
        public static DaemonServiceRegister GetInstance()
        {
            if (_instance == null)
            {
                _instance = new DaemonServiceRegister();
            }
            return _instance;
        }

        private DaemonServiceRegister() { }

        public void LoginDaemon()
        {
            LoginInDeamon();
        }
        public void LoginInDeamon()
        {
            try
            {
                ConnecToDaemon(null, null);
                // Retries begin only after the first attempt has run on the calling thread.
                // Elapsed then calls ConnecToDaemon on a thread-pool thread every 5000 ms until
                // ConnectAction or LogoutDaemon stops the timer.
                timer = new System.Timers.Timer(5000);
                timer.Enabled = true;
                timer.Interval = 5000;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(ConnecToDaemon);
                timer.Start();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Its signature matches ElapsedEventHandler, so the same method serves the first direct
        /// call, made with nulls, and every timer tick.
        /// </summary>
        public void ConnecToDaemon(object source, System.Timers.ElapsedEventArgs e)
        {
            SimpleWebsocketClient.getClient().Connect(ConnectAction);
        }

        private void ConnectAction()
        {
            // Stopped first, so that no further connect attempts start once this callback has run.
            timer.Stop();
            //登录daemon

            int dAddress = 2;

            //获得Bean
            AppInfo appInfo = GetCurrentAppInfo();
            //包装为Post
            ObjectPost<AppInfo> post = new ObjectPost<AppInfo>(dAddress, WHAT_ROUTER_LOGIN, (byte)FTYPE_MEDIA, (byte)ACTION_NOTIFY, appInfo);
            //序列化并发送
            SimpleWebsocketClient.getClient().Post(post);
        }

        public void LogoutDaemonService()
        {
            int dAddress = 2;
            AppInfo appInfo = GetCurrentAppInfo();
            ObjectPost<AppInfo> post = new ObjectPost<AppInfo>(dAddress, WHAT_LOGOUT, (byte)FTYPE_MEDIA, (byte)ACTION_NOTIFY, appInfo);
            SimpleWebsocketClient.getClient().Post(post);
        }


        /// <summary>
        /// Stops the login retries and checks this program out of the daemon, so it is not relaunched.
        /// </summary>
        public void LogoutDaemon()
        {
            timer.Stop();
            LogoutDaemonService();
        }


        /// <summary>
        /// Fields are set in the order path, pid, name, arguments. If reading the main module
        /// throws, the catch returns the AppInfo with every field still at its default (null path,
        /// pid 0). The platform field is never set here.
        /// </summary>
        private AppInfo GetCurrentAppInfo()
        {
            AppInfo appInfo = new AppInfo();
            try
            {
                appInfo.path = Process.GetCurrentProcess().MainModule.FileName;
                appInfo.pid = Process.GetCurrentProcess().Id;
                appInfo.name = "ViPlex Express.exe";
                appInfo.arguments = "-Restart";

                return appInfo;
            }
            catch (Exception)
            {
                return appInfo;
            }

        }
    }
}
