/*
 * Runs a Windows service that, on start, reads an IP and a port from configuration, opens a
 * DaemonServer on them, and closes it on stop. Alongside it are the pieces the service uses: an
 * installer that registers it to run as LocalSystem with automatic start, a timer that kills
 * processes named dw20 or werfault, and a parser that turns binary frames into a "what" code and a
 * JSON body. The body is converted into AppInfo or UpdateInfo objects. An Updater backs up the
 * player folder, launches an installer exe in the console user's session, and copies the backup
 * back if that launch step throws. Parser remembers the player's directory from an AppInfo naming
 * VPlayer.exe and fills it into later AppInfo paths and UpdateInfo objects, so the player's
 * AppInfo has to be converted first. Logger appends each message, under a lock, to one file under
 * the common application data folder.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.ServiceProcess;
using System.IO;
using System.Configuration;
using System.Configuration.Install;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using SuperWebSocket;
using System.Collections.Concurrent;
using SuperSocket.SocketBase;
using System.Management;
using Microsoft.Win32;
using System.Timers;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Cjwdev.WindowsApi;

namespace DaemonService
{
    /// <summary>
    /// Service wrapper that ties the service control manager's start and stop calls to one
    /// DaemonServer instance.
    /// </summary>
    public class DaemonService : ServiceBase
    {
        private string TAG = "DaemonService";
        /// <summary>
        /// Created once per service object, so OnStart opens and OnStop closes this same instance.
        /// </summary>
        private DaemonServer server = new DaemonServer();
        private System.ComponentModel.IContainer components = null;

        public DaemonService()
        {
            InitializeComponent();
            // With AutoLog set, ServiceBase writes its own start, stop, pause and continue entries
            // to the Application event log, in addition to the Logger file.
            this.AutoLog = true;
        }


        /// <summary>
        /// Any exception here, such as int.Parse failing on a missing or non-numeric port setting,
        /// escapes OnStart before server.Open runs, so the service does not reach the running
        /// state.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Logger.Write(TAG, "OnStart", "Service Starts");

            string configip = ConfigUtil.getConfigByName(ConfigUtilName.IP);
            Logger.Write(TAG, "OnStart", "IP is : " + configip);
            int port = int.Parse(ConfigUtil.getConfigByName(ConfigUtilName.PORT));
            Logger.Write(TAG, "OnStart", "port is : " + port);

            server.Open(configip, port);

        }
        /// <summary>
        /// Pausing only writes a log line; the server stays open and keeps serving.
        /// </summary>
        protected override void OnPause()
        {
            Logger.Write(TAG, "OnStop", "Service pause");
        }

        /// <summary>
        /// Continuing only writes a log line; nothing was suspended by OnPause, so nothing is
        /// resumed.
        /// </summary>
        protected override void OnContinue()
        {
            Logger.Write(TAG, "OnStop", "Service continue");
        }

        /// <summary>
        /// The server is closed before the stop is logged, so the log line appears only after Close
        /// returns.
        /// </summary>
        protected override void OnStop()
        {
            server.Close();
            Logger.Write(TAG, "OnStop", "Service stop");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This name must equal serviceInstaller1.ServiceName in ProjectInstaller, or the installed
        /// entry and the running service would not match.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "DaemonService";
        }

    }

    /// <summary>
    /// player 相关信息
    /// </summary>
    public class AppInfo
    {
        /// <summary>
        ///  进程 pid
        /// </summary>
        public int pid;

        /// <summary>
        ///  进程名字
        /// </summary>
        public string name;

        /// <summary>
        ///  路径
        /// </summary>
        public string path;

        /// <summary>
        ///  参数 json 格式字符串
        /// </summary>
        public string arguments;

    }

    /// <summary>
    /// RunInstaller(true) lets installation tools such as installutil find this class and run its
    /// installers, which register the service under the LocalSystem account with automatic start.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;
        private System.ComponentModel.IContainer components = null;

        public ProjectInstaller()
        {
            InitializeComponent();
        }
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
            Console.WriteLine("The Install method of 'MyInstallerSample' has been called");
        }

        // Override the 'Commit' method.
        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);
            Console.WriteLine("The commit method of 'MyInstallerSample' has been called");
        }

        // Override the 'Rollback' method.
        public override void Rollback(System.Collections.IDictionary savedState)
        {
            base.Rollback(savedState);
            Console.WriteLine("The rollback method of 'MyInstallerSample' has been called");
        }

        // Override the 'Uninstall' method.
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            // When savedState is null, base.Uninstall is skipped and only a message is printed, so
            // nothing is unregistered.
            if (savedState == null)
            {
                Console.WriteLine("Uninstallation Error !");
            }
            else
            {
                base.Uninstall(savedState);
                Console.WriteLine("The Uninstall method of 'MyInstallerSample' has been called");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// LocalSystem needs no credentials, hence the null Username and Password; Automatic start
        /// launches the service at boot. Both installers must be in Installers for Install and
        /// Uninstall to act on them.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            this.serviceInstaller1.ServiceName = "DaemonService";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
                this.serviceProcessInstaller1,
                this.serviceInstaller1});
        }
    }

    /// <summary>
    /// Polls the process list every five seconds and kills any process whose name is on the list.
    /// </summary>
    internal class CrashBreaker
    {
        private string TAG = "CrashBreaker";
        /// <summary>
        /// Names are compared against Process.ProcessName lowercased, which carries no ".exe"
        /// extension, so entries must be lowercase and extension-free.
        /// </summary>
        private List<string> crashProcessNamelist = new List<string> { "dw20", "werfault" };
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Timer period in milliseconds.
        /// </summary>
        private const Int32 interval = 5000;

        /// <summary>
        /// Each call attaches one more Elapsed handler, so calling this twice would run the scan
        /// twice per tick; call it once per instance.
        /// </summary>
        public void StartCheckForCrashProcess()
        {
            Logger.Write(TAG, "StartCheckForCrashProcess", "interval is : " + interval);
            timer.Interval = interval;
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
        }

        /// <summary>
        /// System.Timers.Timer without a SynchronizingObject raises Elapsed on a thread-pool
        /// thread, so a scan that runs longer than 5000 ms can overlap the next one.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The try wraps the whole loop, so one failing Kill ends this scan, and the remaining
            // processes are checked only on the next tick.
            try
            {
                Process[] processes = Process.GetProcesses();
                foreach (Process p in processes)
                {
                    // Lowercasing makes "WerFault" match the "werfault" entry.
                    if (crashProcessNamelist.Contains(p.ProcessName.ToLower()))
                    {
                        Logger.Write(TAG, "Timer_Elapsed", "process detected processname is : " + p.ProcessName);
                        p.Kill();
                        Logger.Write(TAG, "Timer_Elapsed", "kill process : " + p.ProcessName);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(TAG, "killProcessByName", "exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Stops further ticks; the Elapsed handler stays attached, so a later
        /// StartCheckForCrashProcess adds a second one.
        /// </summary>
        public void StopCheckForCrashProcess()
        {
            timer.Stop();
        }

    }

    /// <summary>
    /// Shared constants: command codes, process names with and without the .exe extension, and the
    /// byte layouts of two frame formats used by Parser.
    /// </summary>
    public static class Proto
    {
        public const int LOGIN = 5;
        public const int LOGOUT = 13;
        public const int UPDATE = 12;
        public const int RESTART = 14;
        public const int RELOAD = 15;
        public const int KILLALL = 1;
        public const int RESTARTALL = 2;

        public const string PLAYERNAME = "VPlayer.exe";
        public const string ROUTERNAME = "Router.exe";
        public const string PROTONAME = "Proto.exe";
        public const string SCHEDULERNAME = "Scheduler.exe";

        public const string PLAYER = "VPlayer";
        public const string ROUTER = "Router";
        public const string ROUTER_LOWER = "router";
        public const string PROTO = "Proto";
        public const string SCHEDULER = "Scheduler";
        public const string CEFSUBPROCESS = "CefSharp.BrowserSubprocess";
        private const String TAG = "Misc";

        public const byte RESERVED = 0x00;
        public const Int16 TYPE = 0x0000;
        public const Int32 ALPHA_PACKET_FLAG = 0x4E565641;
        /// <summary>
        /// Alpha header layout, from the offsets: flag at bytes 0-3, sequence 4-7, type 8-9, arg1
        /// 10-11, arg2 12-15, data length 16-19, reserved 20-21, checksum 22-23, then data from
        /// byte 24, which is the header size and the minimum packet size.
        /// </summary>
        public const Int32 ALPHA_PACKET_HEADER_SIZE = 24;
        public const Int32 ALPHA_PACKET_FLAG_OFFSET = 0;
        public const Int32 ALPHA_PACKET_SEQUENCE_OFFSET = 4;
        public const Int32 ALPHA_PACKET_TYPE_OFFSET = 8;
        public const Int32 ALPHA_PACKET_ARG1_OFFSET = 10;
        public const Int32 ALPHA_PACKET_ARG2_OFFSET = 12;
        public const Int32 ALPHA_PACKET_DATA_LEN_OFFSET = 16;
        public const Int32 ALPHA_PACKET_HRESEVD_OFFSET = 20;
        public const Int32 ALPHA_PACKET_HCHECK_SUM_OFFSET = 22;
        public const Int32 ALPHA_PACKET_DATA_OFFSET = 24;
        public const Int32 ALPHA_PACKET_MIN_SIZE = ALPHA_PACKET_HEADER_SIZE;
        public const Int32 ALPHA_DEFAULT_RECV_BUFFER_SIZE = 2048;
        /// <summary>
        /// 10485760 is 10 × 1024 × 1024 bytes.
        /// </summary>
        public const Int32 ALPHA_PACKET_DATA_MAX_SIZE = 10485760; // 设置最大数 10M

        /// <summary>
        /// A two-byte flag; Parser compares it with the first two bytes of a frame read in machine
        /// byte order.
        /// </summary>
        public const Int16 BETA_PACKET_FLAG = (Int16)0x4E56;
        public const Int16 BETA_PACKET_HEAD_SIZE = 11;
        public const Int16 BETA_PACKET_OTHER_LENGTH = 31;

        /// <summary>
        /// Beta layout, from the offsets: flag 0-1, total length 2-5, header length 6-7, header
        /// type 8, destination 9-12, source 13-16, type 17-18, reserved 19, sequence 20-23, ptype
        /// 24, what 25-26, arg 27-30, and body from 31, which equals BETA_PACKET_OTHER_LENGTH.
        /// </summary>
        public const Int32 BETA_PACKET_FLAG_OFFSET = 0;
        public const Int32 BETA_PACKET_TOTALLENGTH_OFFSET = 2;
        public const Int32 BETA_PACKET_HEADERLENGTH_OFFSET = 6;
        public const Int32 BETA_PACKET_HEADERTYPE_OFFSET = 8;
        public const Int32 BETA_PACKET_DESTINATION_OFFSET = 9;
        public const Int32 BETA_PACKET_SOURCE_OFFSET = 13;
        public const Int32 BETA_PACKET_TYPE_OFFSET = 17;
        public const Int32 BETA_PACKET_RESERVED_OFFSET = 19;
        public const Int32 BETA_PACKET_SEQUENCE_OFFSET = 20;
        public const Int32 BETA_PACKET_PTYPE_OFFSET = 24;
        public const Int32 BETA_PACKET_WHAT_OFFSET = 25;
        public const Int32 BETA_PACKET_ARG_OFFSET = 27;
        public const Int32 BETA_PACKET_BODY_OFFSET = 31;


        public const Byte BETA_PACKET_TYPE_COMMON = 0x01;
        /// <summary>
        /// Static rather than const, so it can be changed at run time.
        /// </summary>
        public static Int32 PROTO_VERSION = 2;
    }

    /// <summary>
    ///  消息解析
    /// </summary>
    public class Parser
    {
        private String TAG = "Parser";
        /// <summary>
        /// Reused buffer that receives the first four bytes of each frame checked by parse.
        /// </summary>
        private byte[] flag = new byte[4];
        /// <summary>
        /// Null until convert sees an AppInfo whose name is VPlayer.exe; later conversions read it.
        /// </summary>
        private string palyerWorkingDir = null;
        /// <summary>
        ///  解析 byte 数组 数据
        /// </summary>
        /// <param name="data"> 原始 byte 数组 </param>
        /// <param name="what"> 解析出来的 what</param>
        /// <param name="body"> 解析出来的 body</param>
        public void parse(byte[] data, out int what, out byte[] body)
        {
            string dataString = System.Text.Encoding.UTF8.GetString(data);
            // 1.是否为最小消息 30 bytes
            if (data.Length < 30)
            {
                // Frames under 30 bytes are not treated as Beta: what is -1 and the whole input
                // comes back as the body.
                what = -1;
                body = data;
            }
            else
            {
                // 1.1 拷贝前四个 byte 判断是否为 BETA 协议
                Array.Copy(data, 0, flag, 0, 4);
                // BitConverter.ToInt16 reads bytes 0 and 1 in machine byte order (little-endian on
                // Windows x86/x64), so only two of the four copied bytes take part in the flag
                // test.
                if (Proto.BETA_PACKET_FLAG == BitConverter.ToInt16(flag, Proto.BETA_PACKET_FLAG_OFFSET))
                {
                    // 如果是 BETA 协议
                    what = BitConverter.ToInt16(data, Proto.BETA_PACKET_WHAT_OFFSET);
                    // Example: a 40-byte frame yields a 9-byte body copied from offset 31; a frame
                    // of 30 or 31 bytes passes the size check but gets a null body.
                    if (data.Length > Proto.BETA_PACKET_BODY_OFFSET)
                    {
                        // 如果body长度 大于 0
                        body = new byte[data.Length - Proto.BETA_PACKET_BODY_OFFSET];
                        Array.Copy(data, Proto.BETA_PACKET_BODY_OFFSET, body, 0, (data.Length - Proto.BETA_PACKET_BODY_OFFSET));
                    }
                    else
                    {
                        body = null;
                    }
                }
                else
                {
                    // Frames of 30 bytes or more without the Beta flag get -1 and a null body,
                    // unlike short frames, which return their data.
                    what = -1;
                    body = null;
                }
            }
        }

        /// <summary>
        /// 根据类型转换 消息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public T convert<T>(byte[] data)
        {
            // On any failure below, the caught exception is logged and this value, or whatever was
            // deserialized before the failure, is returned; for class types that can be null.
            T t = default(T);
            try
            {
                string s = string.Empty;
                // Three bytes or fewer leaves s empty, and that empty string is what reaches the
                // deserializer.
                if (data.Length > 3)
                {
                    // These prefixes are the byte order marks of UTF-8 (EF BB BF), UTF-16
                    // big-endian (FE FF) and UTF-16 little-endian (FF FE).
                    if (data[0] == 0xef && data[1] == 0xbb && data[2] == 0xbf)
                    {
                        s = Encoding.UTF8.GetString(data);
                    }
                    else if (data[0] == 0xfe && data[1] == 0xff)
                    {
                        s = Encoding.BigEndianUnicode.GetString(data);
                    }
                    else if (data[0] == 0xff && data[1] == 0xfe)
                    {
                        s = Encoding.Unicode.GetString(data);
                    }
                    else if (isUtf8(data))
                    {
                        s = Encoding.UTF8.GetString(data);
                    }
                    else
                    {
                        // Encoding.Default is the system's ANSI code page on .NET Framework, used
                        // when the bytes fail the isUtf8 check.
                        s = Encoding.Default.GetString(data);
                    }
                }
                Logger.Write(TAG, "convert ", s);
                t = JsonConvert.DeserializeObject<T>(s);
                Type type = typeof(T);
                // The type is matched by its lowercased simple name, so any class named AppInfo or
                // UpdateInfo gets this handling.
                if (type.Name.ToLower() == "appinfo")
                {
                    Object o = t as object;
                    AppInfo appInfo = (AppInfo)o;
                    // Example: the player AppInfo with path "C:\app\bin\VPlayer.exe" stores
                    // "C:\app\bin"; a later AppInfo named "Router.exe" gets path
                    // "C:\app\bin\Router.exe". Before any player AppInfo, the stored directory is
                    // null and the path becomes "\Router.exe".
                    if (appInfo.name == Proto.PLAYERNAME)
                    {
                        palyerWorkingDir = Path.GetDirectoryName(appInfo.path);
                    }
                    else
                    {
                        appInfo.path = palyerWorkingDir + "\\" + appInfo.name;
                    }
                }
                else if (type.Name.ToLower() == "updateinfo")
                {
                    Object o = t as object;
                    UpdateInfo updateInfo = (UpdateInfo)o;
                    // The JSON's own workingDirectory is replaced with the player directory;
                    // Updater then takes the parent of this value as the folder to back up.
                    updateInfo.workingDirectory = palyerWorkingDir;
                }
            }
            catch (System.Exception e)
            {
                Logger.Write(TAG, "convert exception ", e.Message);
            }
            return t;
        }

        //不带BOM的UTF8格式  
        private bool isUtf8(byte[] buff)
        {
            // Only the bytes after a 2-, 3- or 4-byte lead byte are tested, and a following byte
            // counts as a continuation when its top bit is set. Plain ASCII and stray continuation
            // bytes pass, and the loop moves one byte at a time rather than skipping over a
            // sequence.
            for (int i = 0; i < buff.Length; i++)
            {
                //第一个字节  
                if ((buff[i] & 0xE0) == 0xC0)      //110x  xxxx  
                {

                    //两字节  110xxxxx 10xxxxxx  
                    if ((buff[i + 1] & 0x80) != 0x80)
                    {

                        return false;
                    }

                }
                //第一个字节  
                else if ((buff[i] & 0xF0) == 0xE0) //1110   xxxx   
                {

                    //三字节 1110xxxx 10xxxxxx 10xxxxxx  
                    if ((buff[i + 1] & 0x80) != 0x80 || (buff[i + 2] & 0x80) != 0x80)
                    {
                        return false;
                    }
                }
                //第一个字节  
                else if ((buff[i] & 0xF8) == 0xF0)  //11110 xxx  
                {
                    //四字节  11110xxx 10xxxxxx 10xxxxxx 10xxxxxx  
                    if ((buff[i + 1] & 0x80) != 0x80 ||
                        (buff[i + 2] & 0x80) != 0x80 ||
                        (buff[i + 3] & 0x80) != 0x80)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

    }

    /// <summary>
    /// Performs a player upgrade. It backs up the installation folder into a sibling temp folder,
    /// finds the installer exe directly or by unzipping a package, and launches it in the console
    /// user's session. If the backup or a later step throws, it restarts the old player or first
    /// copies the backup back.
    /// </summary>
    public class Updater
    {
        private UpdateInfo updateInfo;
        private string workingDirectory;
        private string daemonWorkingDirectory;
        private string tempDaemonWorkingDirectory;
        private string playerFile;
        private readonly string TAG = "Updater";
        /// <summary>
        /// Read from configuration when each Updater is constructed.
        /// </summary>
        private string daemonServiceName = ConfigUtil.getConfigByName(ConfigUtilName.DAEMONSERVICE);
        private string tempDirectory = "";


        /// <summary>
        /// 更新信息 初始化工作目录
        /// </summary>
        /// <param name="updateInfo"></param>
        public Updater(UpdateInfo updateInfo)
        {
            this.updateInfo = updateInfo;
            // Example: an UpdateInfo directory of "D:\x\app\bin" gives a working directory of
            // "D:\x\app", a temp folder of "D:\x\temp\", and a player file of
            // "D:\x\app\bin\VPlayer.exe".
            workingDirectory = Path.GetDirectoryName(updateInfo.workingDirectory);
            tempDirectory = Path.GetDirectoryName(workingDirectory) + "\\temp\\";
            daemonWorkingDirectory = workingDirectory + "\\bin\\daemon\\";
            tempDaemonWorkingDirectory = tempDirectory + "\\bin\\daemon\\";
            playerFile = workingDirectory + "\\bin\\VPlayer.exe";
        }

        /// <summary>
        ///  重启程序
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="isWait"></param>
        private void RunProcess(string filePath, bool isWait = true)
        {
            // Starts the file with the silent-install switches as arguments; with isWait set, the
            // calling thread blocks until that process exits.
            ProcessStartInfo pi = new ProcessStartInfo();
            pi.FileName = filePath;
            pi.Arguments = "/verysilent /suppressmsgboxes";
            Process process = Process.Start(pi);
            if (isWait)
            {
                process.WaitForExit();//阻塞main线程，知道运行结束
            }
            //关闭所有资源
            process.Close();
            process.Dispose();
        }

        //打开本地文件
        public void Openlocalexe(string path)
        {
            // Launches an executable on the active console session's desktop by borrowing the
            // logged-on user's token, because the service itself runs as LocalSystem outside the
            // user's session.
            Logger.Write(TAG, "Openlocalexe path is : " + path, "");

            // A missing path, including an empty string, only logs and returns without starting
            // anything.
            if (!File.Exists(path))
            {
                Logger.Write(TAG, "path is not exists : " + path, "");
                return;
            }

            int ticks1;
            var files1 = path;
            IntPtr hUserTokenDup = IntPtr.Zero;
            Logger.Write(TAG, "1", "");
            // WTSQueryUserToken requires the LocalSystem privileges this service is installed
            // with. These Win32 wrappers report failure through return values, which are not
            // examined here, so the try below only catches errors raised in managed code.
            ApiDefinitions.WTSQueryUserToken(ApiDefinitions.WTSGetActiveConsoleSessionId(), ref hUserTokenDup);
            Logger.Write(TAG, "2", "");
            ApiDefinitions.PROCESS_INFORMATION pi = new ApiDefinitions.PROCESS_INFORMATION();
            Logger.Write(TAG, "3", "");
            ApiDefinitions.STARTUPINFO si = new ApiDefinitions.STARTUPINFO();
            Logger.Write(TAG, "4", "");
            si.cb = (uint)Marshal.SizeOf(si);
            Logger.Write(TAG, "5", "");
            try
            {
                // The path is the application name with an empty command line, no inherited
                // handles, no creation flags, and the default environment and current directory,
                // so the exe starts with the user's default directory.
                ApiDefinitions.CreateProcessAsUser(hUserTokenDup, files1, "", IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref si, out pi);
                Logger.Write(TAG, "6", "");
                if (hUserTokenDup != IntPtr.Zero)
                    ApiDefinitions.CloseHandle(hUserTokenDup);
                Logger.Write(TAG, "7", "");
                ticks1 = (int)pi.dwProcessId;
            }
            catch (Exception ex)
            {
                Logger.Write(TAG, "openlocalexe", "exception : " + ex.Message);
            }
            Logger.Write(TAG, "8", "");



        }

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="zipFilePath">压缩文件路径</param>
        /// <param name="unZipDir">解压到的文件夹</param>
        public void UnZip(string zipFilePath, string unZipDir)
        {
            // Extracts every entry of a zip into unZipDir, creating the folders as needed and
            // refusing entries that would resolve outside it.
            Logger.Write(TAG, "UnZip ，zipFilePath is ： " + zipFilePath, "");
            if (zipFilePath == string.Empty)
            {
                throw new Exception("压缩文件不能为空！");
            }
            if (!File.Exists(zipFilePath))
            {
                throw new FileNotFoundException("压缩文件不存在！");
            }
            if (unZipDir == string.Empty)
            {
                throw new Exception("解压文件夹不能为空！");
            }
            // The trailing backslash makes the later StartsWith test exact; without it,
            // "C:\out2\a.dll" would count as inside "C:\out".
            if (!unZipDir.EndsWith("\\"))
            {
                unZipDir += "\\";
            }
            if (!Directory.Exists(unZipDir))
            {
                Directory.CreateDirectory(unZipDir);
            }
            string fullUnZipDir = Path.GetFullPath(unZipDir);

            using (var s = new ZipInputStream(File.OpenRead(zipFilePath)))
            {

                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Example: an entry named "..\x.dll" resolves to a path outside fullUnZipDir
                    // and throws, which stops extraction; entries written before it stay on disk.
                    string entryPath = Path.GetFullPath(Path.Combine(fullUnZipDir, theEntry.Name));
                    if (!entryPath.StartsWith(fullUnZipDir, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new Exception("压缩文件条目路径无效：" + theEntry.Name);
                    }
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);
                    // Entries with a folder part get their parent directory created under the
                    // resolved path before the file is written.
                    if (directoryName.Length > 0)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                    }
                    if (!directoryName.EndsWith("\\"))
                    {
                        directoryName += "\\";
                    }
                    // Directory entries have an empty file name, so nothing is written for them.
                    if (fileName != String.Empty)
                    {
                        using (FileStream streamWriter = File.Create(entryPath))
                        {

                            // Copies in 2048-byte chunks; Read returns 0 at the end of the current
                            // entry, which ends the loop.
                            int size = 2048;
                            byte[] data = new byte[size];
                            while (true)
                            {
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="directoy"></param>
        public void DeleteDirectory(string directoy)
        {
            // Recursive delete; Directory.Delete throws if the folder does not exist or a file in
            // it is locked.
            Logger.Write(TAG, "deleteDirectory", directoy);
            Directory.Delete(directoy, true);
        }

        /**
         * 删除解压目录
         * @param nuzipDir
         */
        private void DeleteNuzipDir(string nuzipDir)
        {
            // Deletes only the subfolders whose last path segment is exactly 13 characters and
            // parses as a 64-bit integer; other subfolders are left alone.
            string[] directories = Directory.GetDirectories(nuzipDir);

            long ticks = 0;
            for (int i = 0; i < directories.Length; i++)
            {
                string[] ss = directories[i].Split('\\');
                string tickString = ss.Last();
                if (tickString.Length == 13)
                {
                    if (Int64.TryParse(tickString, out ticks))
                    {
                        DeleteDirectory(directories[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileName"></param>
        private void DeleteFile(string filename)
        {
            // Failures are logged and swallowed, so callers carry on.
            try
            {
                File.Delete(filename);
            }
            catch (Exception e)
            {
                Logger.Write("Updater", "DeleteFile", "删除文件 " + filename + "遇到问题：" + e.Message);
            }
        }

        /// <summary>
        /// 重命名文件夹
        /// </summary>
        /// <param name="currentWorkingDirectory"></param>
        /// <param name="tempDirectory"></param>
        public void RenameDirectory(string currentWorkingDirectory, string tempDirectory)
        {
            // Directory.Move throws when the destination already exists, so an existing target is
            // deleted first.
            Logger.Write(TAG, "renameDirectory", "currentdir is : " + currentWorkingDirectory + " tempdir is : " + tempDirectory);
            if (Directory.Exists(tempDirectory))
            {
                DeleteDirectory(tempDirectory);
            }
            Directory.Move(currentWorkingDirectory, tempDirectory);
        }

        /// <summary>
        /// 检查升级是否成功
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private Boolean CheckInstallResult(string version)
        {
            // Returns true only when the registry string exactly equals the given version. A
            // missing subkey or value raises an exception inside the try, which yields false.
            Logger.Write(TAG, "checkInstallResult", "");
            Boolean installSuccess = false;
            RegistryKey registryKey = Registry.LocalMachine;
            RegistryKey key = null;

            try
            {
                key = registryKey.OpenSubKey(@"System\Nova\VnnoxPlayer\Version", true);
                string versionString = key.GetValue("Version").ToString();
                if (version == versionString)
                {
                    installSuccess = true;
                }
                else
                {
                    installSuccess = false;
                }
                key.Close();
                Logger.Write(TAG, "checkInstallResult", "result is : " + installSuccess);
            }
            catch (Exception e)
            {
                Logger.Write(TAG, "checkInstallResult", "meet exception : " + e.Message);
                installSuccess = false;
            }
            return installSuccess;
        }

        /// <summary>
        /// Copies srcdir as a child of dstdir. Example: "D:\x\app" copied into "D:\x\temp\"
        /// produces "D:\x\temp\app", with its subfolders handled recursively and existing files
        /// replaced when overwrite is true.
        /// </summary>
        public void CopyDirIntoDestDirectory(string srcdir, string dstdir, bool overwrite)
        {
            //构造目标文件夹
            string newDestinationDirectory = System.IO.Path.Combine(dstdir, System.IO.Path.GetFileName(srcdir));
            if (!System.IO.Directory.Exists(newDestinationDirectory))
                System.IO.Directory.CreateDirectory(newDestinationDirectory);

            //复制文件
            foreach (string file in System.IO.Directory.GetFiles(srcdir))
                System.IO.File.Copy(file, System.IO.Path.Combine(newDestinationDirectory, System.IO.Path.GetFileName(file)), overwrite);

            //复制文件夹里的子文件夹
            foreach (string dir in System.IO.Directory.GetDirectories(srcdir))
                CopyDirIntoDestDirectory(dir, newDestinationDirectory, overwrite);
        }

        // 执行update 操作
        public void Update()
        {
            // Step one is the backup. If it throws, the old player is started and waited on, and
            // the temp folder is deleted only after that player exits, so this call blocks for the
            // player's lifetime.
            Logger.Write(TAG, "update", "");

            try
            {
                CopyDirIntoDestDirectory(workingDirectory, tempDirectory, true);
            }
            catch (Exception e)
            {
                Logger.Write(TAG, "update", " exception meet 1 " + e.Message);

                // to start old player

                try
                {
                    RunProcess(playerFile, true);
                    DeleteDirectory(tempDirectory);
                }
                catch (Exception e2)
                {
                    Logger.Write(TAG, "update", " exception meet 2 " + e2.Message);
                }
                return;
            }



            // 开始执行更新
            try
            {
                string exe = "";
                Logger.Write(TAG, " 升级文件是 ： " + updateInfo.upgradeFilePath.ToLower(), "");

                // Lowercasing makes ".EXE" match; any other file is treated as a zip package.
                if (updateInfo.upgradeFilePath.ToLower().EndsWith("exe"))
                {
                    Logger.Write(TAG, "升级文件是exe格式", "");
                    exe = updateInfo.upgradeFilePath;
                }
                else
                {


                    // 获取当前时间
                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                    long ticks = (long)(DateTime.Now - startTime).TotalMilliseconds;

                    Logger.Write(TAG, "升级文件是nuzip格式", "");


                    string unzipDir = Path.GetDirectoryName(updateInfo.upgradeFilePath) + "\\unzip";

                    try
                    {
                        if (Directory.Exists(unzipDir))
                        {
                            DeleteDirectory(unzipDir);
                        }
                        UnZip(updateInfo.upgradeFilePath, unzipDir);
                    }
                    catch (Exception e)
                    {
                        // Extraction errors are only logged. If the folder was never created, the
                        // GetFiles call below throws and control goes to the restore branch.
                        Logger.Write(TAG, "unzip met exception : " + e.Message, "");

                    }

                    DirectoryInfo dir = new DirectoryInfo(unzipDir);


                    // Only top-level files are scanned, and the last name ending in "exe" in
                    // enumeration order wins. If none matches, exe stays empty and Openlocalexe
                    // returns without launching anything or restoring the backup.
                    foreach (FileInfo fi in dir.GetFiles())    //FILE
                    {
                        if (fi.Name.EndsWith("exe"))
                        {
                            exe = unzipDir + "\\" + fi.Name;
                        }
                    }

                    Logger.Write(TAG, "解压后的升级文件是 ：" + exe, "");

                }
                // The installer is not waited on, so Update returns right after the launch and the
                // backup stays in the temp folder.
                Openlocalexe(exe);
            }
            catch (Exception e)
            {
                Logger.Write(TAG, "update", " exception meet 3 " + e.Message);

                // to start old player
                string src = System.IO.Path.Combine(tempDirectory, System.IO.Path.GetFileName(workingDirectory));
                string dst = Path.GetDirectoryName(workingDirectory);
                CopyDirIntoDestDirectory(src, dst, true);

                try
                {
                    RunProcess(playerFile, true);
                    DeleteDirectory(tempDirectory);
                }
                catch (Exception e2)
                {
                    Logger.Write(TAG, "update", " exception meet 4 " + e2.Message);
                }
            }

        }



    }

    /// <summary>
    /// 升级信息类
    /// </summary>
    public class UpdateInfo
    {

        /// <summary>
        ///  升级文件地址
        /// </summary>
        public string upgradeFilePath;

        /// <summary>
        ///  工作目录 用来识别 要升级的 player 版本
        /// </summary>
        public string workingDirectory;

        /// <summary>
        ///  版本更新目标版本号
        /// </summary>
        public string version;
    }

    /// <summary>
    ///  日志
    /// </summary>
    class Logger
    {

        /// <summary>
        /// The log lives under the machine-wide application data folder, so every process and user
        /// writing through this class shares one file.
        /// </summary>
        private static string dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\VNNOX2.0\\log\\";
        private static string path = dir + "Daemon.log";
        private static readonly object logLock = new object();

        /// <summary>
        /// 日志输出工具
        /// </summary>
        /// <param name="className"></param>
        /// <param name="functionName"></param>
        /// <param name="s"></param>
        public static void Write(string className, string functionName, string s = "")
        {
            // CreateDirectory does nothing when the folder already exists, so this check needs no
            // lock.
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // The lock serializes writers within this process only; the file is opened in append
            // mode and closed on each call.
            lock (logLock)
            {
                using (FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write))
                {
                    StreamWriter w = new StreamWriter(fs);
                    // Each line has the form " <local time> --- <class> --- <function> ---
                    // <message>".
                    string str = string.Format(" {0} --- {1} --- {2} --- {3}", DateTime.Now, className, functionName, s);
                    w.WriteLine(str);
                    // Closing the writer flushes its buffer to fs before the using block disposes
                    // the stream.
                    w.Close();
                }
            }
        }

    }

    public class GUIDHelper
    {
        /// <summary>
        /// Stores the system disk's serial number as an ID in the registry only when no value
        /// exists yet, so the first stored value is kept. Any failure, including an empty serial,
        /// is logged and nothing is written.
        /// </summary>
        public static void AddGuidIfNotExist()
        {
            Logger.Write("GUIDHelper", "AddGuidIfNotExist", "");
            try
            {
                //Storing Data in Registry
                String keyName = @"System\Nova\VnnoxPlayer\PlayerID";
                String valueName = "PlayerID";

                string serialnumber = GetDiskID();
                // This throw is caught by the method's own catch block, which logs the message.
                if (string.IsNullOrEmpty(serialnumber))
                {
                    throw new Exception("get disk id value is null or empty");

                }

                RegistryKey registryKey = Registry.LocalMachine;
                RegistryKey key = registryKey.OpenSubKey(keyName, true);
                if (key == null)
                {
                    key = registryKey.CreateSubKey(keyName, true);

                }

                if (key.GetValue(valueName) == null)
                {
                    key.SetValue(valueName, serialnumber);
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Write("GUIDHelper", "AddGuidIfNotExist", ex.Message);
            }

        }

        /// <summary>
        /// Logs the serial number of the first physical medium WMI returns and gives back nothing.
        /// </summary>
        private static void GetDiskIDV1()
        {
            ManagementObjectSearcher ManagementObjectSearcher
                = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");//PhysicalMedia  
            string strSerialNumber = null;
            foreach (ManagementObject ManagementObject in ManagementObjectSearcher.Get())
            {

                //获取硬盘序列号  

                strSerialNumber = ManagementObject["SerialNumber"].ToString().Trim();//序列号  

                Logger.Write("", "GetDiskIDV1", strSerialNumber);

                break;
            }

        }
        /// <summary>
        /// Builds a map from each drive's lowercased WMI Tag to its trimmed serial number, finds
        /// the disk index in the operating system's Name, and returns the serial of the drive whose
        /// tag contains "physicaldrive" plus that index; otherwise it returns null.
        /// </summary>
        private static string GetDiskID()
        {
            string result = null;
            try
            {
                ManagementClass mc = new ManagementClass("Win32_PhysicalMedia");
                ManagementObjectCollection moc = mc.GetInstances();

                Dictionary<string, string> dic = new Dictionary<string, string>();



                foreach (ManagementObject mo in moc)
                {
                    string tag = mo.Properties["Tag"].Value.ToString().ToLower().Trim();
                    // A null serial number becomes an empty string, which AddGuidIfNotExist then
                    // rejects.
                    string value = (string)mo.Properties["SerialNumber"].Value ?? string.Empty;
                    value = value.Trim();


                    // Dictionary.Add throws on a repeated tag; the catch below then logs it and
                    // the method returns null.
                    dic.Add(tag, value);
                    Logger.Write("ConfigUtil", "getdiskid", tag + " : " + value);

                }


                mc = new ManagementClass("Win32_OperatingSystem");
                moc = mc.GetInstances();

                string currentSysRunDisk = string.Empty;
                foreach (ManagementObject mo in moc)
                {
                    // The Name property of Win32_OperatingSystem includes a device path containing
                    // "harddiskN"; lowercasing lets the pattern match it. Example: "harddisk0"
                    // gives index "0", so the search below looks for "physicaldrive0".
                    currentSysRunDisk = Regex.Match(mo.Properties["Name"].Value.ToString().ToLower(), @"harddisk\d+").Value;
                }

                var ph = dic.Where(x => Regex.IsMatch(x.Key, "physicaldrive" + Regex.Match(currentSysRunDisk, @"\d+$").Value));


                if (ph.Any())
                {
                    result = ph.ElementAt(0).Value;
                    Logger.Write("ConfigUtil", "getdiskid result is ", result);
                }

            }
            catch (Exception ex)
            {
                Logger.Write("GUIDHelper", "GetDiskID", ex.Message);
            }
            return result;
        }


    }

    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new DaemonService()
            };
            // ServiceBase.Run hands the service to the service control manager and blocks until it
            // stops; the executable has to be started by the service control manager rather than
            // directly.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
