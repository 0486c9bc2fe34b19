/*
 * Manages Windows services by name through the service controller, the registry and installer
 * classes. Uninstall first confirms the service exists, then resolves its executable from a
 * running process of the same name or from the registry ImagePath, and hands that file to an
 * AssemblyInstaller. Install builds the file path from the working directory captured at
 * construction. Start and stop poll the service once a second for up to sixty seconds. Install,
 * uninstall, start and stop return true when there is nothing to do, such as an absent service.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using Microsoft.Win32;

namespace Uninstall
{
    public class Server
    {
        /// <summary>
        /// Captured once per Server instance; InstallService builds paths from it, so a later
        /// directory change has no effect.
        /// </summary>
        private string currentDirectory = Environment.CurrentDirectory;


        public Server()
        {
        }

        public bool InstallService(string NameService)
        {
            bool success = true;
            if (!IsServiceIsExisted(NameService))
            {
                try
                {
                    // Example: name Foo and directory C:\App give C:\App\Foo.exe.
                    string file = currentDirectory + "\\" + NameService + ".exe";
                    InstallmyService(null, file);
                }
                catch
                {
                    // Any install failure, such as a missing file, is reported only as false.
                    success = false;
                }
            }
            return success;
        }

        public bool UninstallService(string NameService)
        {
            Logger.Write("Server", "UninstallService", NameService);
            bool success = true;
            // An absent service is not an error: the method logs and returns true.
            if (IsServiceIsExisted(NameService))
            {
                try
                {
                    // This is null when no path can be found, and File.Exists(null)
                    // is false, so the uninstall is then skipped.
                    string file = GetServicePathByName(NameService);
                    if (File.Exists(file))
                    {
                        UnInstallmyService(file);
                    }
                }
                catch
                {
                    // Only exceptions, including those from the path lookup, produce false.
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Finds the file through a running process whose name equals the service name, and
        /// otherwise through the service's ImagePath in the registry.
        /// </summary>
        private string GetServicePathByName(string name)
        {
            string serviceFileName = null;
            if (IsServiceIsExisted(name))
            {
                // A running process whose name equals the service name is taken as the service
                // host; with several, the first is used. Reading MainModule can throw, which
                // UninstallService turns into false.
                var processes = Process.GetProcessesByName(name);
                if (processes.Length > 0)
                {
                    var process = processes[0];
                    serviceFileName = process.MainModule.FileName;
                }
                else
                {
                    Logger.Write("Server", "GetServicePathByName", "no such service running : " + name);
                    // Falls back to the registry when no such process runs.
                    serviceFileName = GetServicePathByReg(name);
                }

            }
            else
            {
                Logger.Write("Server","GetServicePathByName","no such service found : " + name);			
            }
            return serviceFileName;
		}

        private static string GetServicePathByReg(string name)
        {
            // A missing service key or ImagePath gives null, which the caller treats as no file.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + name))
            {
                string imagePath = key == null ? null : key.GetValue("ImagePath") as string;
                if (string.IsNullOrEmpty(imagePath))
                {
                    return null;
                }
                imagePath = imagePath.Trim();
                // Quoted paths keep the text between the quotes: "C:\Svc\a.exe" -k gives
                // C:\Svc\a.exe; with no closing quote only the quotes are trimmed.
                if (imagePath.StartsWith("\""))
                {
                    int end = imagePath.IndexOf('"', 1);
                    return end > 0 ? imagePath.Substring(1, end - 1) : imagePath.Trim('"');
                }
                // Unquoted paths are cut just after the first .exe, matched case-insensitively:
                // C:\Svc\a.EXE -k gives C:\Svc\a.EXE; without .exe the whole string is returned.
                int exe = imagePath.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
                return exe >= 0 ? imagePath.Substring(0, exe + 4) : imagePath;
            }
        }

        private string GetCurrentServiceDirByReg()
        {
			string serviceFileName = null;
			RegistryKey HKLM = Registry.LocalMachine;
			RegistryKey subKey = null;
			try
			{
				// Reads ServicePath from a writable HKLM key; a missing key or value throws, which
				// is logged and yields null.
				subKey = HKLM.OpenSubKey(@"System\Nova\VnnoxPlayer\Path", true);
				serviceFileName = subKey.GetValue("ServicePath").ToString();
				Logger.Write("Server","GetCurrentServiceDir","serviceFileName is : " + serviceFileName);
			}
			catch(Exception e)
			{
				Logger.Write("Server","GetCurrentServiceDir","exception  : " + e.Message);			
			}
			return serviceFileName;
		}

        public static bool IsServiceIsExisted(string NameService)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                // Names match case-insensitively, so daemonservice finds DaemonService.
                if (service.ServiceName.ToLower() == NameService.ToLower())
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// install service
        /// </summary>
        public static void InstallmyService(IDictionary stateSaver, string filepath)
        {
            AssemblyInstaller temp = new AssemblyInstaller();
            temp.UseNewContext = true;
            temp.Path = filepath;
            // Install then Commit with the same stateSaver; any exception propagates to the
            // caller.
            temp.Install(stateSaver);
            temp.Commit(stateSaver);
            temp.Dispose();
        }

        /// <summary>
        /// uninstall service
        /// </summary>
        public static void UnInstallmyService(string filepath)
        {
            AssemblyInstaller temp = new AssemblyInstaller();
            temp.UseNewContext = true;
            temp.Path = filepath;
            // Any exception propagates; UninstallService catches it.
            temp.Uninstall(null);
            temp.Dispose();
        }

        /// <summary>
        /// check service status
        /// </summary>
        public static bool IsServiceStart(string serviceName)
        {
            ServiceController mysc = new ServiceController(serviceName);
            bool isStart = false;
            try
            {
                // Every state other than Stopped, including start, stop and pause pending, counts
                // as started.
                if (!mysc.Status.Equals(ServiceControllerStatus.Stopped))
                {
                    isStart = true;
                }
                return isStart;
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// change service manual or auto
        /// </summary>
        public bool ChangeServiceStartType(int startType, string serviceName)
        {
            try
            {
                RegistryKey HKLM = Registry.LocalMachine;
                RegistryKey SYSTEM = HKLM.OpenSubKey("SYSTEM");
                RegistryKey CurrentControlSet = SYSTEM.OpenSubKey("CurrentControlSet");
                RegistryKey Services = CurrentControlSet.OpenSubKey("Services");
                // Any missing key in the chain yields null and a NullReferenceException here or
                // above, reported as false; startType is written as the service's Start value.
                RegistryKey service = Services.OpenSubKey(serviceName, true);
                service.SetValue("Start", startType);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// start service
        /// </summary>
        public bool StartService(string serviceName)
        {
            bool success = true;
            if (IsServiceIsExisted(serviceName))
            {
                var mysc = new ServiceController(serviceName);
                // Already running or start-pending services return true without waiting.
                if (mysc.Status != ServiceControllerStatus.Running && mysc.Status != ServiceControllerStatus.StartPending)
                {
                    mysc.Start();
                    // Up to 60 passes: each refreshes the status, sleeps a second, then tests the
                    // refreshed status; still not Running after the 60th pass gives false after
                    // about 60 seconds.
                    for (int i = 0; i < 60; i++)
                    {
                        mysc.Refresh();
                        Thread.Sleep(1000);
                        if (mysc.Status == ServiceControllerStatus.Running)
                        {
                            break;
                        }
                        if (i == 59)
                        {
                            success = false;
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// stop service
        /// </summary>
        public bool StopService(string serviceName)
        {
            bool success = true;
            if (IsServiceIsExisted(serviceName))
            {
                var mysc = new ServiceController(serviceName);
                // Only a Running service is stopped; any other state, including paused, returns
                // true unchanged.
                if (mysc.Status == ServiceControllerStatus.Running)
                {
                    mysc.Stop();
                    // Same 60-pass, one-second polling as StartService, waiting for Stopped.
                    for (int i = 0; i < 60; i++)
                    {
                        mysc.Refresh();
                        Thread.Sleep(1000);
                        if (mysc.Status == ServiceControllerStatus.Stopped)
                        {
                            break;
                        }
                        if (i == 59)
                        {
                            success = false;
                        }
                    }
                }
            }
            return success;
        }
    }
}
