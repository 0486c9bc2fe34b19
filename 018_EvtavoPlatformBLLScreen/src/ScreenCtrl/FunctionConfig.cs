/*
 * Finds out which functions a terminal supports through a chain of asynchronous callbacks that
 * ends by calling Result with a code. GetFunctionConfig records the serial number and the
 * reference version, then asks VersionManager for the firmware version, using the address, port
 * and token of the screen stored in ScreenProtoStore. The success handler updates that screen's
 * version fields and upgrade flags, turns the main version into an integer, and then does one of
 * two things: it fetches the function list from the terminal if the integer reaches the reference
 * version, or it falls back to built-in defaults. Result receives 2 after a fetched list, 1 when
 * the version is too low, and 0 after an error or an empty reply. Sn, ReferenceVersion,
 * intVersion, version and type are instance fields shared by the callbacks, so starting a second
 * query on the same instance before the first one finishes would overwrite them.
 */
using Evtavo.Platform.Configs;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.FunctionListConfig;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Platform.Global;
using System;
using System.Linq;

namespace  Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    public class FunctionConfig
    {
        /// <summary>
        /// If this is left null, the chain still runs and updates SFConfig but reports nothing.
        /// </summary>
        public Action<int> Result { get; set; }
        private string Sn;
        private int ReferenceVersion;

        /// <summary>
        /// version is the lowest integer version at which the terminal is asked for its function
        /// list. The success handler may replace it for JT and VPlayer products.
        /// </summary>
        public void GetFunctionConfig(string sn,int version) {
            Sn = sn;
            ReferenceVersion = version;
            GetTerminalVersion();
        }
        private void GetTerminalVersion()
        {
            VersionManager version = new VersionManager();
            ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(Sn);
            // This call returns before the version arrives. Work continues later in
            // GetMainVersionSuccess or GetMainVersionError.
            version.GetFirmwareVersion(Sn, this.GetMainVersionSuccess, this.GetMainVersionError, null,
                              screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// Holds the result when Result fires. It is either the terminal's own list, built-in
        /// defaults, or, for type 0 fallbacks, this initial empty instance or whatever an earlier
        /// query left here.
        /// </summary>
        public SupportedFunctionConfig SFConfig = new SupportedFunctionConfig();
        /// <summary>
        /// Starts at 10300. GetIntVersion leaves it unchanged when the version string cannot be
        /// parsed, so an unparsable version compares as 10300, or as the value an earlier query
        /// stored.
        /// </summary>
        private int intVersion = 10300;
        private string version;
        /// <summary>
        /// Set to 0, 1 or 2 from the reply's product name and version. It chooses which defaults
        /// SetDefaultConfig applies and limits the network override in GetFunListConfig to type 0.
        /// </summary>
        private int type;


        private void GetMainVersionError(ResultInfo<object> obj)
        {
            // The null-conditional reads let an empty reply still be logged before Result(0)
            // fires.
            FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("{0} GetMainVersionError {1} {2}", Sn, obj?.ErrorCode, obj?.Description));
            if (Result != null) {
                Result(0);
            }
        }

        private void GetMainVersionSuccess(ResultInfo<FirmwareVersionInfo> obj)
        {
            try
            {
            if (obj != null)
            {
                // The screen is looked up by the serial number in the reply, not by the stored Sn.
                ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(obj.Sn);
                screen.SysVersion = obj.t.SystemVersion;
                screen.SoftVersion = obj.t.TerminalMainVersion;
                // A product name already stored on the screen is kept. The reply only fills in a
                // missing one.
                if (string.IsNullOrEmpty(screen.ProductName))
                {
                    screen.ProductName = obj.t.ProductName;
                }
                // When IsOnUG is set, this reply decides UGIsSuccess. IsOnUG is then cleared so
                // that later replies leave UGIsSuccess alone.
                if (screen.IsOnUG)
                {
                    if (screen.UnbindingFlag == 0)
                    {
                        if (screen.IsUGSys)
                        {
                            if (screen.SysVersion.Contains("NS2K-40H") || screen.SysVersion.Contains("EMP200-40H") || screen.SysVersion.Contains("NS2K-40M") || screen.SysVersion.Contains("EMP200-40M"))
                            {
                                // 底盘40主控不好比较
                                System.Threading.Tasks.Task.Factory.StartNew(async () =>
                                {
                                    // The task is not awaited, so the handler continues at once
                                    // and UGIsSuccess becomes true about 30000 ms later on a pool
                                    // thread, whatever the version.
                                    await System.Threading.Tasks.Task.Delay(30000);
                                    screen.UGIsSuccess = true;
                                });
                            }
                            else
                            {
                                // Compares the text from the first "V" onward. For example,
                                // "ABC-V1.2.3" and "XYZ V1.2.3" both reduce to "V1.2.3" and count
                                // as a success. If either string has no "V", IndexOf returns -1,
                                // Substring throws, and the catch below reports 0.
                                screen.UGIsSuccess = screen.SysVersion.Substring(screen.SysVersion.IndexOf("V")) == screen.VersionCompare.Substring(screen.VersionCompare.IndexOf("V"));
                            }
                        }
                        else
                        {
                            // Without IsUGSys, success needs an exact string match between
                            // SoftVersion and VersionCompare.
                            screen.UGIsSuccess = screen.SoftVersion == screen.VersionCompare;
                        }
                        FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("{0} GetMainVersionSuccess {1} {2} {3} {4} {5} {6} {7}", Sn, screen.SysVersion, screen.SoftVersion, screen.VersionCompare, screen.UnbindingFlag, screen.IsOnUG, screen.IsUGSys, screen.UGIsSuccess));
                    }
                    else if (screen.UnbindingFlag == 1)
                    {
                        // UnbindingFlag 1 compares only the main version. Other flag values leave
                        // UGIsSuccess as it was.
                        screen.UGIsSuccess = screen.SoftVersion == screen.VersionCompare;
                    }
                    screen.IsOnUG = false;
                }

                // Reset for every reply so that a previous query's product type does not carry
                // over.
                type = 0;
                version = obj.t.TerminalMainVersion;
                // For example, "JT-1.8.0" sets type 1, strips the prefix to "1.8.0" and lowers the
                // threshold to 10700.
                if (obj.t.ProductName.Contains("JT100") || version.Contains("JT-"))
                {
                    ReferenceVersion = 10700;
                    type = 1;
                    version = version.Replace("JT-", "");
                }
                    // This check is not an else branch. A product matching both tests ends up as
                    // type 2 with threshold 30300, while keeping any "JT-" prefix already stripped
                    // from version.
                    if (obj.t.ProductName.Contains("VPlayer"))
                    {
                        ReferenceVersion = 30300;
                        type = 2;
                    }
                GetIntVersion(version);
                // For example, "1.8.0" becomes 10800, which reaches 10700, so a JT terminal on
                // that version is asked for its list. A generic terminal on "1.2.9" becomes 10209,
                // which is below 10300, so it gets defaults and Result(1).
                if (intVersion >= ReferenceVersion)
                {
                    GetFunListConfig();
                }
                else
                {
                    SetDefaultConfig(1);
                }
            }
            else
            {
                // An empty reply reports 0 without applying any defaults, so SFConfig keeps its
                // previous contents.
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, Sn+" GetMainVersionSuccess res null");
                    if (Result != null)
                    {
                        Result(0);
                    }
                }
            }
            catch (Exception ex) {
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, Sn + " GetMainVersionSuccess " + ex.Message+" "+ex.StackTrace);
                // Any exception above, such as a missing "V" or a null product name, applies the
                // defaults for the current type and reports 0.
                SetDefaultConfig(0);
            }
        }



        private void GetFunListConfig()
        {
            FunctionListConfig config = new FunctionListConfig();
            ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(Sn);
            config.GetFunctionListConfig(screen.Sn,
                                (sobj) =>
                                {
                                    // The terminal's reported list replaces SFConfig completely.
                                    SFConfig = sobj.t;
                                    // For example, "1.7.5" gives 10705. On a type 0 terminal that
                                    // falls in the 10700 to 10799 band, so the five 4G and
                                    // airplane network flags are forced on whatever the terminal
                                    // reported.
                                    if (intVersion >= 10700 && intVersion < 10800 && type == 0)  //VX8A,VX4系列高通平台手动修改功能。
                                    {
                                        SFConfig.ConfigInfo.Network.AirPlane = true;
                                        SFConfig.ConfigInfo.Network.Log4G = true;
                                        SFConfig.ConfigInfo.Network.NetStateFor4G = true;
                                        SFConfig.ConfigInfo.Network.Restart4GModule = true;
                                        SFConfig.ConfigInfo.Network.WorkStateFor4G = true;
                                    }
                                    if (Result != null) {
                                        Result(2);
                                    }
                                },
                               (eobj) =>
                               {
                                   // Result(0) fires before the error is written to the log.
                                   SetDefaultConfig(0);
                                   FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("{0} GetFunctionListConfig error {1} {2}",Sn, eobj.ErrorCode, eobj.Description));
                               },
                               screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        private void GetIntVersion(string version)
        {
            // For example, "1.7.2" gives 1*10000 + 7*100 + 2 = 10702, and parts after the third
            // are ignored. "1.7" has only two parts and is skipped. "1.7.2-beta" makes Convert
            // throw on "2-beta", which is logged. In both of these cases intVersion keeps its old
            // value.
            string[] arry = version.Split('.');
            if (arry.Count() > 2)
            {
                try
                {
                    intVersion = Convert.ToInt32(arry[0]) * 10000 + Convert.ToInt32(arry[1]) * 100 + Convert.ToInt32(arry[2]);
                }
                catch (Exception e)
                {
                    FileManager.WriteToFileAppend(DataUtil.SearchLogPath, Sn+ " GetIntVersion " + e.Message + "\n" + e.StackTrace);
                }
            }
        }

        /// <summary>
        /// key is passed straight to Result. It defaults to 1, the too-old-version code; error
        /// paths pass 0.
        /// </summary>
        private void SetDefaultConfig(int key = 1)
        {
            // Type 0 changes nothing, so SFConfig stays as it was before the call.
            switch (type)
            {
                case 1:
                    SetJTDefaultConfig();
                    break;
                case 2:
                    SetVDefaultConfig();
                    break;
                case 0:
                default:
                    break;
            }
            if (Result != null) {
                Result(key);
            }
        }

        private void SetVDefaultConfig() {
            // Defaults for type 2 products report version "V3.2.0" with every listed feature
            // turned off.
            SFConfig = new SupportedFunctionConfig()
            {
                Version = "V3.2.0",
                ConfigInfo = new SFConfigInfo()
                {
                    Network = new Configs.Network()
                    {
                        IsSupport = false,
                        Wifi = false,
                        Wired = false,
                        AP = false,
                        Mobile = false,
                        Apn = false
                    },
                    VideoSource = new Configs.VideoSource()
                    {
                        IsSupport = false,
                        Hdmi = false,
                        InputSource = new Configs.Input()
                        {
                            IsSupport = false,
                            Hdmi = false
                        }
                    },
                    RFManage = new Configs.RadioFrequencyManage()
                    {
                        IsSupportProduct = false,
                    },
                    Monitoring = new Configs.Monitoring()
                    {
                        IsSupport = false,
                        ClearMedia = false,
                        Memory = false,
                        CPU = false,
                        AmbientBrightness = false
                    },
                    TimeControl = new Configs.TimeControl()
                    {
                        IsSupport = false,
                        Manual = false,
                        NTP = false,
                        Lora = false
                    },
                    Resolution = new Configs.Resolution()
                    {
                        IsSupport = false
                    },
                    ReceiveCard = new ReceiveCardClass()
                    {

                    },
                    PlayManager = new PlayManager()
                    {
                        IsSupport = false,
                        ProgramListManager = false,
                    },
                    ScreenConfig = new Evtavo.Platform.Configs.ScreenConfig()
                    {
                        IsSupport = false,
                        AutoSplice = false
                    },
                    Reboot = false,
                    ScreenPower = false,
                    SyncPlay = false,
                    VideoSourceSwitch = false,
                    Update = false,
                    Screenshot = false,
                    TimeZone = false,
                    Voice = false,
                    Light = false,
                    UpdateOS = false,
                    Wifi = false,
                    Care = false,
                    Vnnox = false,
                    Playlog = false,
                    ColorTemperature = false,
                    FontManager = false,
                    TerminalInfo = false
                }
            };
        }

        private void SetJTDefaultConfig()
        {
            // Defaults for type 1 products turn on networking (all but APN) and custom resolution,
            // and turn radio-frequency features off. Sections not named here are whatever
            // SFConfigInfo's constructor leaves.
            SFConfig = new SupportedFunctionConfig()
            {
                Version = "V1.6.0",
                ConfigInfo = new SFConfigInfo()
                {
                    Care = false,
                    Vnnox = false,
                    Playlog = false,
                    CustomResolution = true,
                    Network = new Configs.Network()
                    {
                        IsSupport = true,
                        Wifi = true,
                        Wired = true,
                        AP = true,
                        Mobile = true,
                        Apn = false,
                    },
                    RFManage = new Configs.RadioFrequencyManage()
                    {
                        IsSupport = false,
                        IsSupportLoraInfo = false,
                        IsSupportProduct = false,
                    },
                    Resolution = new Configs.Resolution()
                    {
                        IsSupport = true,//V216F1,V216H0,RK424_2K,JT106,以及以后、以前老机型增加自定义分辨率支持，设为可用
                        CustomResolution = true
                    },
                }
            };
        }
    }
}
