/*
 * Runs application startup from the constructor of the first window, then either hands off to a
 * mode window or stays open. PublicLoad records first-run state, sends start-up messages, loads
 * the language and relocates the personal config folder. It upgrades the config file and database
 * when their stored versions lag the shipped ones, then switches on the saved SoftwareMode. The
 * shipped versions come from the application's appSettings and the user's from ConfigFileManager.
 * Exit ends the process when another client instance is already running.
 */
using Evtavo.Platform.BLL.GrowingIO;
using Evtavo.Platform.DHCPServerControl;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Language;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.Dal.Helper.UpgradeDB;
using Evtavo.Platform.PCInfo;
using Evtavo.Public.Net;
using Evtavo.Public.Net.WebSock.Login;
using Evtavo.ViPlex.Express.View;
using Evtavo.ViPlex.Express.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.View;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// StartModeSelectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class StartModeSelectWindow : Window
    {
        public StartModeSelectWindow()
        {
            InitializeComponent();
            PublicLoad();
        }

        #region 通用方法 , 以及初始化

        /// <summary>
        /// 通用初始化方法 , 适用于第一个页面
        /// </summary>
        public void PublicLoad()
        {
            // This must run first. The ProgramData branch below writes ViPlexExpressConfig.json
            // into the same LocalAppData folder that IsNewUser checks, which would otherwise make
            // a first run look like a returning user.
            var isNewUser = IsNewUser();
            InfoTimeHelper.SetUserNewTime();
            GrowingIOHelper.SendSyncMessage();
            MessageHelper.SendExpressUpdate();

            new Language().LoadLanguageSwitch();

            var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)+ "\\ViPlexExpress\\Config\\";

            string dir = ConfigFileManager.GetValueByKey("PersonalFolder")+"\\";
            //检查是否是安装盘下的目录，修改为c盘下的目录
            string newDir = path;
            string file = "ViPlexExpressConfig.json";

            // When the stored PersonalFolder lies under ProgramData, the PersonalFolder item from
            // the system config gets the LocalAppData path. That one item, serialized alone as
            // indented JSON, is written to ViPlexExpressConfig.json there.
            if (dir.Contains("ProgramData"))
            {
                ConfigFile sysConfigFile = new ConfigFile(ConfigFileType.SysConfig);
                foreach (ConfigFileItem item in sysConfigFile.Items)
                {
                    if (item.ItemNameKey == "PersonalFolder")
                    {
                        item.ItemValue = newDir;
                        var json = iJsonConvert.SerializeObject(item, Newtonsoft.Json.Formatting.Indented);
                        FileManager.WriteToFilePathNoEx(newDir + file, json);
                    }
                }
            }


            // Stored config and database versions are brought up to the shipped ones before the
            // mode switch. UpgradeForSql and the db folder check run on every start.
            if (!CompareConfigFileVersion())
            {
                ConfigFileManager.CompareConfigFile(ConfigFileType.SysConfig);
            }
            if (!CompareDBVersion())
            {
                DBUpgradeManager.Upgrade();
            }

            //检查数据库中列更新
            DBUpgradeManager.UpgradeForSql();

            //检查DB升级文件夹是否存在
            CheckDBUpgradeFileFoled();

            if (isNewUser)
            {
                // A first run stores "NULL", so this start and the next one both take no mode
                // branch and this window stays open.
                ConfigFileManager.SetKeyAndValue("SoftwareMode", "NULL");

                //如果是新用户则开启新功能指引
                MessageHelper.SendExpressNewInfomation();
            }
            else
            {
                var workModeStr = ConfigFileManager.GetValueByKey("SoftwareMode");

                #region 动态跳转至对应模式处理方式

                // Any value other than "T" or "V", including "NULL" or a missing key, leaves this
                // window open.
                switch (workModeStr)
                {
                    //T模式
                    case "T":
                        {
                            var args = Environment.GetCommandLineArgs();
                            var autoArg = args?.FirstOrDefault(x => x== "-autostart");
                            // When started with -autostart, Exit terminates the process if another
                            // client is running. Otherwise it returns and this window closes
                            // without opening MainWindow.
                            if (autoArg!=null)
                            {
                                Exit();
                                Close();
                            }
                            else
                            {
                                var wnd = new MainWindow();
                                wnd.Show();
                                Close();
                            }
                            break;
                        }
                    case "V":
                        {
                            var wnd = new VModeMainWindow();
                            wnd.Show();
                            Close();
                            break;
                        }
                    case "NULL":
                        {
                            break;
                        }
                }

                #endregion
            }

        }


        /// <summary>
        /// Returns milliseconds since the Unix epoch in UTC; one second after the epoch yields
        /// 1000.
        /// </summary>
        public static long GetTimeStamp()
        {
            long time = Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
            return time;

        }

        /// <summary>
        /// The absence of the config JSON under LocalAppData marks a first run.
        /// </summary>
        private bool IsNewUser()
        {
            //根据本地文件夹下是否存在ViPlexExpressConfig判断用户是否是第一次使用
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ViPlexExpress\\Config\\";
            var fileName = "ViPlexExpressConfig.json";
            if (File.Exists(dir + fileName))
            {
                return false;
            }
            return true;
        }

        public void Exit()
        {
            //检查系统是否有其他进程已经使用(多个客户端)
            var curId = Process.GetCurrentProcess().Id;
            var processes = Process.GetProcesses();

            // Matches processes by three names while skipping this process's own Id; any match
            // ends the process.
            var otherEvtavoClient = processes?.FirstOrDefault(x => x.ProcessName == "Evtavo.ViPlex.Express" && x.Id != curId);

            var otherNovaClient = processes?.FirstOrDefault(x => x.ProcessName == "Nova.ViPlex.Express" && x.Id != curId);

            var otherViPlexClient = processes?.FirstOrDefault(x => x.ProcessName == "ViPlex Express" && x.Id != curId);

            if (otherEvtavoClient != null || otherNovaClient != null || otherViPlexClient != null)
            {
                var ret = System.Windows.Application.Current.FindResource("EmCh_Running").ToString();
                var title = ConfigFileManager.GetValueByKey("Title", ConfigFileType.UserConfig);
                // A blank or missing Title falls back to the default product name.
                if (string.IsNullOrWhiteSpace(title))
                {
                    title = "ViPlex Express";
                }

                MessageBox.Show(title + " " + ret);
                // The daemon logout must come before Environment.Exit(0), since nothing after that
                // call runs.
                DaemonServiceRegister.GetInstance().LogoutDaemon();

                Environment.Exit(0);
            }
        }

        /// <summary>
        /// 配置文件是否为最新版本
        /// </summary>
        /// <returns>true 是最新 false 不是最新</returns>
        private bool CompareConfigFileVersion()
        {
            var currentVersion = ConfigurationManager.AppSettings["ConfigFileVersion"];
            // This is plain string equality, so two null values count as current and one null
            // value as outdated.
            return ConfigFileManager.GetValueByKey("ConfigFileVersion") == currentVersion;
        }

        /// <summary>
        /// 数据库文件是否为最新版本
        /// </summary>
        /// <returns>true 是最新 false 不是最新</returns>
        private bool CompareDBVersion()
        {
            var currentVersion = ConfigurationManager.AppSettings["DatabaseVersion"];
            var userVersion = ConfigFileManager.GetValueByKey("DatabaseVersion");
            FileManager.WriteToFileAppend(DataUtil.DBLogPath, "dbVersion:" + currentVersion + ";userDBVersion:" + userVersion);
            if (userVersion == currentVersion)
            {
                return true;
            }

            
            // Unequal strings are ranked through VersionToIndexDictionary. A user index of 5
            // against a shipped 3 returns true and leaves the newer database alone. An index of 2
            // against 3 returns false and triggers DBUpgradeManager.Upgrade.
            var dict = new DatabaseVersionDictionary();
            int userVersionValue = 0;
            int curVersionValue = 0;
            try
            {
                userVersionValue = dict.VersionToIndexDictionary[userVersion];
                curVersionValue = dict.VersionToIndexDictionary[currentVersion];
            }
            catch
            {
                // A lookup that throws, such as for a version missing from the table, makes the
                // database count as outdated.
                return false;
            }
          
            if (userVersionValue > curVersionValue)
            {
                //高版本不升级
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查DB升级文件夹是否存在
        /// </summary>
        private void CheckDBUpgradeFileFoled()
        {
            // The db folder sits beside the executable at the WinForms startup path and is created
            // if absent.
            var folder = System.Windows.Forms.Application.StartupPath + "\\db";
            if (!Directory.Exists(folder))
            {
                DirectoryInfo folderInfo = new DirectoryInfo(folder);
                folderInfo.Create();
            }
        } 
        #endregion

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Only a null Title gets the default; an empty string is used as it is, unlike the
            // blank check in Exit.
            this.Title = ConfigFileManager.GetValueByKey("Title",ConfigFileType.UserConfig) ?? "ViPlex Express";
        }
    }
}
