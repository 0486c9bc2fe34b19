/*
 * Manages one Windows service by name. It checks that the service exists by scanning every
 * installed service case-insensitively, and it installs or removes the service by running the
 * installer classes inside its executable through AssemblyInstaller. It also sets the start mode
 * in the registry and starts or stops the service with a polling wait. Install looks for the
 * executable at <startup folder>\daemon\<name>.exe, while uninstall finds it by starting the
 * service and reading the file path of a running process with the same name. InstallService,
 * UninstallService and ChangeServiceStartType catch exceptions and return false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Diagnostics;
using System.IO;

using System.ServiceProcess;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

using System.Configuration.Install;
using Microsoft.Win32;

using System.Security;
using System.IO.Compression;
using System.Collections;


namespace Setup
{
    public class Server
    {
        /// <summary>
        /// Application.StartupPath is the folder of the running setup executable, so the daemon
        /// folder is expected beside it.
        /// </summary>
        string currentDirectory = Application.StartupPath;

        public bool InstallService(string NameService)
        {
            bool result = true;
            // An already registered service counts as a failure, so nothing is reinstalled and
            // frmSetup skips the start-type change and the start.
            if (IsServiceIsExisted(NameService)) {
              
                Logger.Write("exception", "InstallService", " already exist");
                return false;
            }

            try
            {
                string serviceFileName = currentDirectory + "\\daemon\\" + NameService + ".exe";
                Logger.Write("", "InstallService", "serviceFileName : " + serviceFileName);

                // A fresh Hashtable carries installer state from Install to Commit and is dropped
                // after this call.
                IDictionary stateSaver = new System.Collections.Hashtable();
                InstallmyService(stateSaver, serviceFileName);
                
            }
            catch (Exception ex) {
                result = false;
                Logger.Write("error", "InstallService", "error met : " + ex.Message);
            }
            return result;
        }

        public bool UninstallService(string NameService)
        {
            Logger.Write("Server", "UninstallService", NameService);
            bool result = true;
            if (IsServiceIsExisted(NameService))
            {
                try
                {
                    // Resolving the path starts the service as a side effect, because the path is
                    // read from its running process.
                    string servicePath = GetServicePathByName(NameService);
                    // A null path (no matching process) makes File.Exists return false, so this
                    // branch logs and reports failure.
                    if (File.Exists(servicePath))
                    {
                        UnInstallmyService(servicePath);
                    }
                    else
                    {
                        Logger.Write("Server", " UninstallService", " File is not exist");
                        result = false;
                    }
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                // A missing service still returns true, so uninstalling something absent counts as
                // success.
                Logger.Write("Server", " UninstallService", " service is not exist");
            }
            return result;
        }

        private string GetServicePathByName(string name)
        {
            string result = null;
            if (IsServiceIsExisted(name))
            {
                StartService(name);
                // Process names omit the ".exe" extension, so this finds the service only when its
                // executable's file name matches the service name. If several processes match, the
                // first is used.
                Process[] process = Process.GetProcessesByName(name);
                if (process.Length > 0)
                {
                    Process myProcess = process[0];
                    result = myProcess.MainModule.FileName;
                }
                else
                {
                    Logger.Write("Server", "GetServicePathByName", "no such service running : " + name);
                }

            }
            else
            {
                Logger.Write("Server", "GetServicePathByName", "no such service found : " + name);
            }

            return result;
        }

        private string GetCurrentServiceDirByReg()
        {
            string result = null;

            //实例化注册表对象
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
            RegistryKey software = null;
            try
            {
                //打开一个注册表子项，读取键值
                software = rk.OpenSubKey(@"System\Nova\VnnoxPlayer\Path", true);
                // If the key or the value is missing, the null result makes this line throw; the
                // catch logs it and null is returned.
                result = software.GetValue("ServicePath").ToString();

                Logger.Write("Server", "GetCurrentServiceDir", "serviceFileName is : " + result);
            }
            catch (Exception ex) { Logger.Write("Server", "GetCurrentServiceDir", "exception  : " + ex.Message); }
            return result;
        }

        public static bool IsServiceIsExisted(string NameService)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController s in services)
            {
                // Both names are lowercased, so "daemonservice" matches "DaemonService".
                if (s.ServiceName.ToLower() == NameService.ToLower())
                {
                    //服务是否存在
                    return true;
                }
            }
            return false;
        }

        public static void InstallmyService(IDictionary stateSaver, string filepath)
        {
            AssemblyInstaller ai = new AssemblyInstaller();
            ai.UseNewContext = true;
            // Clearing drops any earlier contents, so Commit sees only what this Install recorded.
            // Commit runs only if Install did not throw.
            stateSaver.Clear();
            ai.Path = filepath;
            ai.Install(stateSaver);
            ai.Commit(stateSaver);

            ai.Dispose();
        }

        public static void UnInstallmyService(string filepath)
        {
            AssemblyInstaller ai = new AssemblyInstaller();
            ai.UseNewContext = true;
            ai.Path = filepath;
            ai.Uninstall(null);

            ai.Dispose();
        }

        public static bool IsServiceStart(string serviceName)
        {
            ServiceController control = new ServiceController(serviceName);
            bool result = false;
            try
            {
                // Any status other than Stopped, including StartPending or Paused, counts as
                // started.
                if (!control.Status.Equals(ServiceControllerStatus.Stopped))
                {
                    result = true;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Only the message survives; the caller receives a plain Exception instead of the
                // original type.
                throw new Exception(ex.Message);
            }
        }
        public  bool ChangeServiceStartType(int startType,string serviceName)
        {
            try
            {
                RegistryKey LM = Registry.LocalMachine;
                RegistryKey system = LM.OpenSubKey("SYSTEM");
                RegistryKey currentControlSet = system.OpenSubKey("CurrentControlSet");
                RegistryKey services = currentControlSet.OpenSubKey("Services");
                RegistryKey myService = services.OpenSubKey(serviceName, true);
                // Writes the Start value under HKLM\SYSTEM\CurrentControlSet\Services\<name>;
                // frmSetup passes ServiceStartMode.Automatic, which is 2. If a subkey is missing,
                // OpenSubKey returns null, the next call throws and false is returned.
                myService.SetValue("Start", startType);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public bool StartService(string serviceName)
        {
            bool result = true;
            if (IsServiceIsExisted(serviceName))
            {
                ServiceController control = new ServiceController(serviceName);
                // A service that is already running or starting returns true at once without
                // waiting.
                if ((control.Status !=ServiceControllerStatus.Running)&& (control.Status!=ServiceControllerStatus.StartPending))
                {
                    control.Start();
                    // Polls up to 60 times, sleeping one second after each refresh, so about one
                    // minute in all. The result is false only when the check at i == 59 is still
                    // not Running. A service that does not exist also returns true.
                    for (int i = 0; i < 60; i++)
                    {
                        control.Refresh();
                        System.Threading.Thread.Sleep(1000);
                        if (control.Status == ServiceControllerStatus.Running)
                        {
                            break;
                        }
                        if (i == 59)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        public bool StopService(string serviceName)
        {
            bool result = true;

            if (IsServiceIsExisted(serviceName))
            {
                ServiceController control = new ServiceController(serviceName);
                // Only a Running service is stopped; paused or pending states return true with no
                // action.
                if (control.Status == ServiceControllerStatus.Running)
                {
                    control.Stop();
                    // Same one-minute poll as StartService, here waiting for Stopped.
                    for (int i = 0; i < 60; i++)
                    {
                        control.Refresh();
                        System.Threading.Thread.Sleep(1000);
                        if (control.Status == ServiceControllerStatus.Stopped)
                        {
                            break;
                        }
                        if (i == 59)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

    }
}
