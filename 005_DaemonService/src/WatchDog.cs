/*
 * Keeps a registry of supervised app processes, keyed by the remote port of the connection each
 * app logged in over, and starts, kills and relaunches them. Checkin registers an app, or kills
 * the newcomer when its port or name is already registered, and for VPlayer.exe also launches the
 * Proto, Router and Scheduler companions from the same folder. Checkout and CheckoutAndKillAll
 * drop entries, and LaunchByPort relaunches the app whose connection closed. Registry access goes
 * through appLock; methods that call one another while holding it rely on C# lock being reentrant
 * on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Cjwdev.WindowsApi;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Management;


namespace DaemonService
{
    public class WatchDog
    {
        private readonly string TAG = "WatchDog";
        /// <summary>
        /// Records the path of every app that has checked in; no method here removes entries, so
        /// IsCheckedInPath stays true after that app checks out.
        /// </summary>
        private List<string> appPathList = new List<string>();
        private readonly object appLock = new object();
        /// <summary>
        /// Maps connection port to the AppInfo sent at check-in.
        /// </summary>
        private Dictionary<int, AppInfo> apps = new Dictionary<int, AppInfo>();
        public WatchDog()
        {
        }

        public void LaunchByPort(int port)
        {
            Logger.Write(TAG, "launchByPort", "App launchByport : " + port);
            // Builds a log string of the registered ports, for example keys 5001 and 5002 give
            // "5001|5002|".
            string allports = "";
            lock (appLock)
            {
            foreach (int item in apps.Keys)
            {
                allports += item.ToString();
                allports += "|";
            }
            }
            Logger.Write(TAG, "launchByPort", "regeisted prots are :  " + allports);

            lock (appLock)
            {
                if (apps.ContainsKey(port))
                {
                    // Kills the old pid first in case the process outlived its connection; a pid
                    // that is already gone is only logged by KillProcessById.
                    KillProcessById(apps[port].pid);

                    Process p = new Process();
                    AppInfo app = apps[port];
                    // Removed before the relaunch, so that a failed relaunch leaves no entry that kills later check-ins.
                    apps.Remove(port);
                    string path = app.path;
                    Logger.Write(TAG, "launchByPort", "App path is : " + path);

                    // VPlayer.exe is relaunched with its stored arguments in the console user's
                    // session; any other app is started through Process.Start with no arguments.
                    if (app.name == "VPlayer.exe")
                    {
                        string playerargs = app.arguments;
                        Logger.Write(TAG, "launchByPort", "App is player : ");

                        Openlocalexe(path, playerargs);
                    }
                    else
                    {
                        ProcessStartInfo info = new ProcessStartInfo(path);
                        p.StartInfo = info;
                        p.Start();
                    }
                }
                else
                {
                    Logger.Write(TAG, "launchByPort", "App is not in the apps");
                }
            }


        }

        

        public void LaunchByPath(string path)
        {
            // A missing file is logged and nothing is launched.
            if (!File.Exists(path))
            {
                Logger.Write(TAG, "launchByPath", path + " is not exist ");
                return;
            }

            Logger.Write(TAG, "launchByPath", "service launchByPath : " + path);
            Process p = new Process();
            ProcessStartInfo info = new ProcessStartInfo(path);
            p.StartInfo = info;
            p.Start();

        }

        public void LaunchByName(string name, string path)
        {
            Logger.Write(TAG, "launchByName", "launchByName : " + name);
            lock (appLock)
            {
                // A companion already registered under that name is not started a second time.
                foreach (AppInfo app in apps.Values)
                {
                    if (app.name == name)
                    {
                        Logger.Write(TAG, "launchByName", name + " is already in the apps");
                        return;
                    }
                }
            }

            FileInfo fi = new FileInfo(path);
            // Puts the companion next to the given executable, for example "C:\app\VPlayer.exe"
            // and "Proto.exe" give "C:\app\Proto.exe".
            string fullname = string.Format("{0}\\{1}", fi.DirectoryName, name);
            LaunchByPath(fullname);
        }

        public void Checkin(int port, AppInfo app)
        {
            Logger.Write(TAG, "checkin", "service checkin : " + port + " appname is : " + app.path);

            lock (appLock)
            {
            // A second check-in on a registered port kills the process named by the incoming
            // AppInfo, not the registered one, and leaves the registry unchanged.
            if (apps.Keys.Contains(port))
            {
                Logger.Write(TAG, "checkin", "port : " + port + " is already exist");
                KillProcessById(app.pid);
                return;
            }

            foreach (AppInfo appinfo in apps.Values)
            {
                if (appinfo.name == app.name)
                {
                    Logger.Write(TAG, "checkin", "name : " + app.name + " is already exist");
                    KillProcessById(app.pid);
                    return;
                }
            }

            // The companions are launched before VPlayer is added; LaunchByName takes appLock
            // again, which works because this thread already holds it.
            if (app.name == "VPlayer.exe")
            {
                LaunchByName("Proto.exe", app.path);
                LaunchByName("Router.exe", app.path);
                LaunchByName("Scheduler.exe", app.path);
            }
            apps.Add(port, app);
            if (!appPathList.Contains(app.path))
            {
                appPathList.Add(app.path);
            }
            }

        }

        /// <summary>
        /// Whether an app has checked in from this path: restart-all launches no other program.
        /// </summary>
        public bool IsCheckedInPath(string path)
        {
            lock (appLock)
            {
                return appPathList.Contains(path);
            }
        }

        /// <summary>
        /// With a null app the entry is only removed and the VPlayer cascade is skipped.
        /// </summary>
        public void Checkout(int port, AppInfo app = null)
        {
            Logger.Write(TAG, "checkout", "service checkout : " + port);
            
            lock (appLock)
            {
                if (apps.ContainsKey(port))
                {
                    apps.Remove(port);

                    //退出播放器会杀掉 Scheduler.exe  Router.exe  Proto.exe

                    if (app != null) {
                        if (app.name == "VPlayer.exe")
                        {
                            CheckoutAndKillAll();
                        }
                    }

                    return;
                }
                else
                {
                    return;
                }
            }


        }

        /// <summary>
        /// Kills by process name, without the extension, regardless of what is registered; the
        /// server calls this once at startup.
        /// </summary>
        public void CleanUp()
        {
            Logger.Write("Watch Dog", "CleanUp", "");
            KillProcessByName("Proto");
            KillProcessByName("Router");
            KillProcessByName("Scheduler");
            KillProcessByName("CefSharp.BrowserSubprocess");
        }

        public void CheckoutAndKillAll()
        {
            Logger.Write(TAG, "checkoutAll", "");
            lock (appLock) { 
                // The count is taken first and element 0 is removed on each pass, so the
                // dictionary is never modified while it is being enumerated.
                int num = apps.Count;
                for (int i = 0; i < num; i++)
                {
                    KeyValuePair<int, AppInfo> app = apps.ElementAt(0);
                    apps.Remove(app.Key);
                    // Kills every process with the name before the first dot, for example
                    // "VPlayer.exe" gives "VPlayer", not just the registered pid.
                    KillProcessByName(app.Value.name.Split(new char[] { '.' })[0]);
                }
            }
        }

        public void KillProcessById(int pid)
        {
            Logger.Write(TAG, "killProcessById", "pid is : " + pid);
            try
            {
                // GetProcessById throws when no process has that pid, and the catch turns that
                // into a log line.
                Process PorsToKill = Process.GetProcessById(pid);
                Logger.Write(TAG, "killProcessById", "name is : " + PorsToKill.ProcessName);
                PorsToKill.Kill();
                Logger.Write(TAG, "killProcessById", "result is : done");
            }
            catch (Exception e)
            {
                Logger.Write(TAG, "killProcessById", "exception : " + e.Message);
            }
        }

        public void KillProcessByName(string name)
        {
            Logger.Write(TAG, "killProcessByName", "name is : " + name);
            try
            {
                // Matches every running process with this name, for example every "Proto"
                // instance.
                Process[] PorsToKill = Process.GetProcessesByName(name);
                foreach (Process pro in PorsToKill)
                {
                    pro.Kill();
                }
                
            }
            catch (Exception e)
            {
                Logger.Write(TAG, "killProcessByName", "exception : " + e.Message);
            }
        }

        public void RestartAllApps()
        {
            Logger.Write(TAG, "restartAllApps", "");
            lock (appLock) { 
                // If several VPlayer entries exist, the last one enumerated wins; if there are
                // none, path stays empty, File.Exists returns false and nothing is launched.
                string path = "";
                string args = "";
                foreach (AppInfo app in apps.Values)
                {
                    if (app.name == "VPlayer.exe") {
                        path = app.path;
                        args = app.arguments;
                    }
                }

                // Clears the registry under the same lock; the reentrant lock allows the nested
                // acquisition.
                CheckoutAndKillAll();

                if (File.Exists(path))
                {
                    Openlocalexe(path, args);
                }
                else
                {
                    Logger.Write(TAG, "restartAllApps", "path is not exist");
                }
            }
        }

        public void Openlocalexe(string path, string args)
        {
            int result = 0;
            string lpCommandLine = path;
            string param = " " + args;
            IntPtr hUserTokenDup = IntPtr.Zero;
            // Gets the active console session and that session's user token, so
            // CreateProcessAsUser starts the program on the logged-in user's desktop rather than
            // in the service's own session.
            uint dwSessionId = ApiDefinitions.WTSGetActiveConsoleSessionId();

            ApiDefinitions.WTSQueryUserToken(dwSessionId, ref hUserTokenDup);

            ApiDefinitions.PROCESS_INFORMATION pi = new ApiDefinitions.PROCESS_INFORMATION();

            // Prepare STARTUPINFO structure
            ApiDefinitions.STARTUPINFO si = new ApiDefinitions.STARTUPINFO();

            si.dwX = 0;
            si.dwY = 0;
            si.dwXSize = 800;
            si.dwYSize = 800;


            // cb must hold the structure's size before the structure is passed to
            // CreateProcessAsUser.
            si.cb = (uint)Marshal.SizeOf(si);

            try
            {
                bool priovateresult = ApiDefinitions.CreateProcessAsUser(hUserTokenDup,                                         
                                         lpCommandLine,                       
                                         param, IntPtr.Zero,
                                         IntPtr.Zero,
                                         false,
                                         0,IntPtr.Zero,null, ref si, out pi);

                // The token is closed after the launch attempt; if WTSQueryUserToken left it at
                // zero, nothing is closed.
                if (hUserTokenDup != IntPtr.Zero)
                    ApiDefinitions.CloseHandle(hUserTokenDup);
                result = (int)pi.dwProcessId;
            }
            catch (Exception e)
            {
                Logger.Write(TAG, "openlocalexe", "exception : " + e.Message);
            }
        }

        public void Reload() { 
            // Collects port to pid pairs under the lock so the kills can run after the lock is
            // released.
            Dictionary<int,int> needclose = new Dictionary<int, int>();
            lock (appLock)
            {
            int total = apps.Count;
            for (int i = 0; i < total; i++)
            {
                // Only Scheduler.exe and Proto.exe are selected; all other apps keep running.
                if (apps.ElementAt(i).Value.name == "Scheduler.exe" || apps.ElementAt(i).Value.name == "Proto.exe")
                {
                    needclose.Add(apps.ElementAt(i).Key, apps.ElementAt(i).Value.pid);
                }
            }
            }

            // The entries stay registered, so when a killed app's session closes, LaunchByPort
            // finds the entry and relaunches the app.
            foreach (int key in needclose.Keys)
            {
                KillProcessById(needclose[key]);
            }
        }


    }
}
