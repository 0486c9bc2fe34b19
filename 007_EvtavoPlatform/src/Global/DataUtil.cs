/*
 * Static helpers and process-wide state shared by the platform. They read an OEM flag through
 * ConfigFileManager, hold validation regex patterns, join and clean string lists, and turn upgrade
 * and playback error codes into localized text through ResourceDictionaryManager. They also decode
 * Base64, parse resolution text, and test reachability by HTTP fetch, ping and timed TCP connect.
 * Static fields hold service URLs, log file paths, cached SSH clients, upgrade timers and
 * per-device operation lists, all set by callers and seen by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Renci.SshNet;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Menu variant for terminal control. Internal is 100, not the next value in sequence, so keep
    /// the existing numbers when adding entries. (Renamed from TerminalControlMenuDisplay, the
    /// name of the class of menu switches that callers read; nothing reads this enum.)
    /// </summary>
    public enum TerminalControlMenuVariant
    {
        Talrerex =0,

        Partner =1,

        Customization=2,

        Internal=100
    }
    public class DataUtil
    {
        public const string Is_Tip_LongScreen_Key = "Tip_LongScreen";
        public const int FoldTranscodingWidth = 1920;
        public const int LongScreenWidthMin = 2048;
        public const int LongScreenWidthMax = 23040;
        public const int FoldCount = 1;

        /// <summary>
        /// On first use an absent IsOEM key is written as "False" before parsing. Convert.ToBoolean
        /// accepts "True" or "false" in any case, and any other text or any exception gives false.
        /// </summary>
        public static bool IsOem()
        {
            try
            {
                string isOem = ConfigFileManager.GetValueByKey("IsOEM", 1);
                if (string.IsNullOrWhiteSpace(isOem))
                {
                    ConfigFileManager.AddValueAndKey("IsOEM", "False",1);
                    isOem = "False";
                }
                return Convert.ToBoolean(isOem);
            }
            catch(Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Matches whole strings of one or more characters from the listed ranges: ideographs
        /// U+4E00 to U+9FA5, U+0800 to U+4E00, U+AC00 to U+D7FF, digits, ASCII letters, underscore
        /// and hyphen. An empty string fails because of the "+".
        /// </summary>
        public static Regex SpecialCharactersOnlyRegex = new Regex(@"^[\u4e00-\u9fa5\u0800-\u4e00\uac00-\ud7ff\da-zA-Z_-]+$");//参数名称只能为特殊字符，中文，英文和数字*/
        /// <summary>
        /// Matches one character that is neither a word character nor a hyphen. This and the
        /// patterns below are kept as strings for callers to build Regex objects.
        /// </summary>
        public static string NonWordCharacters = @"[^\w-]"; //参数识别名...
        /// <summary>
        /// The three lookaheads require at least one letter, one digit and one listed symbol, and
        /// the body then allows only word characters and those symbols. "a1!" matches, while
        /// "abc123" fails for lack of a symbol.
        /// </summary>
        public static string AtLeastThreeTypes = @"^(?=.*[A-Za-z])(?=.*\d)(?=.*[~!@#$%^&*_\-+=])[\w~!@#$%^&*_\-+=]*$";//至少三种类型包含字母数字和特殊字符
        /// <summary>
        /// Unanchored, so IsMatch is true when such a character appears anywhere. .NET regex sees
        /// an emoji as two UTF-16 surrogate chars, which is why the pattern spells them as
        /// surrogate code units.
        /// </summary>
        public static string IncludingChineseEmoticonsSpaces = @"[\s|\u4e00-\u9fff\ud83c[\udc00-\udfff]|\ud83d[\udc00-\ude4f]|\ud83d[\ude80-\udeff]]";//包含中文以及表情符和空格
        /// <summary>
        /// Anchored with "*", so an empty string matches, and any character outside letters, digits
        /// and the listed symbols fails.
        /// </summary>
        public static string CharactersAllowed = @"^[a-zA-Z0-9~!@#$%^&*_\-+=]*$";//允许的字符

        /// <summary>
        /// ["a","b","c"] gives "a,b,c". A null or empty list gives "", and a null element adds
        /// nothing between separators.
        /// </summary>
        public static string ListToString(List<string> strs,string split = ",")
        {
            string strResult = string.Empty;
            if(strs != null &&strs.Count != 0)
            {
                for(int i=0;i< strs.Count-1;i++)
                {
                    strResult += strs[i] + split;
                }
                strResult += strs[strs.Count-1];
            }
            return strResult;
        }

        /// <summary>
        /// HTTP上传macList格式化
        /// </summary>
        public static List<string> InitMacAddress(List<string> macList)
        {
            // Removes every hyphen, so "AA-BB-CC" becomes "AABBCC". A null or empty list gives an
            // empty list, while a null entry throws.
            var desArray = new List<string>();
            if (macList != null && macList.Count > 0)
            {
                foreach (var des in macList)
                {
                    desArray.Add(des.Replace("-", ""));
                }
            }
            return desArray;
        }
        /// <summary>
        /// The switch tests only str, and request is read only when no case matches: -2 gives the
        /// NotFtp text, -1 gives "", and anything else returns str unchanged. Codes that share a
        /// message append ":code" so they stay distinct, as in "1005", which gives the
        /// TX_UpgradeTip8 text plus ":1005", while "1011" comes back as the bare code.
        /// </summary>
        public static string UpgradeCheckErrorCodeConversion(int request, string str = "")
        {
            switch (str)
            {
                case "1003":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip11");
                case "1004":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip10") + ":1004";
                case "1005":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip8") + ":1005";
                case "1009":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip5");
                case "1010":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip8") + ":1010";
                case "1011":
                    return "1011";
                case "1012":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip8") + ":1012";
                case "1013":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip13");
                case "1014":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip8") + ":1014";
                case "1015":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip8") + ":1015";
                case "1016":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip8") + ":1016";
                case "1017":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip8") + ":1017";
                case "1018":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip5") + ":1018";
                case "1019":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip12");
                case "1020":
                    return ResourceDictionaryManager.GetResource("Error_NetWork");
                case "1022":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip11");
                case "1":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":1";
                case "4":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":4";
                case "5":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":5";
                case "6":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":6";
                case "7":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":7";
                case "8":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":8";
                case "9":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":9";
                case "10":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":10";
                case "11":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":11";
                case "12":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":12";
                case "51":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":51";
                case "52":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":52";
                case "60":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip6");
                case "61":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip7") + ":61";
                default:
                    {
                        if (request == -2) { return ResourceDictionaryManager.GetResource("NotFtp"); }
                        else if (request == -1) { return ""; }
                        else { return str; }

                    }

            }
        }

        /// <summary>
        /// Only str decides the result; codes outside the list give "".
        /// </summary>
        public static string UpgradeFCheckErrorCodeConversion(int re, string str = "")
        {
            switch (str)
            {
                case "1001":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip1");
                case "1002":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip1");
                case "1003":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip2");
                case "1006":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip1");
                case "1007":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip3");
                case "1008":
                    return ResourceDictionaryManager.GetResource("TX_UpgradeTip4");
                default:
                    return "";
            }
             
        }
        /// <summary>
        /// Codes -1 to -16, -20 to -26 and 512 map to the PlayErrorInfo resource with the same
        /// number. Any other code gives a fixed Chinese message saying the code is invalid, not a
        /// resource lookup.
        /// </summary>
        public static string getCheckErrorOriginal(int i)
        {
            string CheckErrorOriginal;
            switch (i)
            {
                case -1:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo1");
                    break;
                case -2:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo2");
                    break;
                case -3:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo3");
                    break;
                case -4:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo4");
                    break;
                case -5:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo5");
                    break;
                case -6:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo6");
                    break;
                case -7:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo7");
                    break;
                case -8:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo8");
                    break;
                case -9:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo9");
                    break;
                case -10:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo10");
                    break;
                case -11:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo11");
                    break;
                case -12:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo12");
                    break;
                case -13:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo13");
                    break;
                case -14:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo14");
                    break;
                case -15:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo15");
                    break;
                case -16:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo16");
                    break;
                case -20:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo20");
                    break;
                case -21:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo21");
                    break;
                case -22:
                    CheckErrorOriginal =ResourceDictionaryManager.GetResource("PlayErrorInfo22");
                    break;
                case -23:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo23");
                    break;
                case -24:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo24");
                    break;
                case -25:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo25");
                    break;
                case -26:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo26");
                    break;
                case 512:
                    CheckErrorOriginal = ResourceDictionaryManager.GetResource("PlayErrorInfo512");
                    break;
                default:
                    CheckErrorOriginal = "无效的错误码";
                    break;
            }
            return CheckErrorOriginal;
        }
        /// <summary>
        /// 变换语言格式
        /// </summary>
        public static string getLanuageConversion(string lanuage)
        {
            // Only lowercase culture names match, so "zh-CN" falls to the default. The default is
            // a fixed Chinese message rather than a code, which callers have to tell apart from
            // the two-letter results.
            string Lanuage;
            switch (lanuage)
            {
                case "zh-cn":
                    Lanuage = "ZH";
                    break;
                case "en-us":
                    Lanuage = "EN";
                    break;
                case "ja-jp":
                    Lanuage = "JP";
                    break;
                case "pt-br":
                    Lanuage = "ES";
                    break;
                case "fr-fr":
                    Lanuage = "FR";
                    break;
                case "kr-kr":
                    Lanuage = "KR";
                    break;
                default:
                    Lanuage = "语言不正确";
                    break;
            }
            return Lanuage;
        }

        /// <summary>
        /// Base64解码
        /// </summary>
        public static string Base64Decode(string result)
        {
            return Base64Decode(Encoding.UTF8, result);
        }

        /// <summary>
        /// Base64解码
        /// </summary>
        public static string Base64Decode(Encoding encodeType, string result)
        {
            // FromBase64String sits outside the try, so malformed Base64 throws FormatException to
            // the caller. The catch only covers turning bytes into text and then returns the input
            // unchanged. With the default UTF8 instance, invalid bytes become replacement
            // characters rather than throwing.
            var bytes = Convert.FromBase64String(result);
            try
            {
                return encodeType.GetString(bytes);
            }
            catch
            {
                return result;
            }
        }
        /// <summary>
        /// 计算脚本错误条数
        /// </summary>
        public static int FileSize(string result)
        {
            // Counts lines and gives -1 when the path does not exist; the whole file is read into
            // memory.
            if (!File.Exists(result))
            {
                return -1;
            }
            return File.ReadAllLines(result).Length;
        }


        /// <summary>
        /// Expects width x height before a "p", as in "1920x1080p60": splitting on 'p' gives
        /// "1920x1080", and splitting on 'x' gives "1920" and "1080". Text with no "p", such as
        /// "1920x1080", leaves both at "0", and a null argument throws.
        /// </summary>
        public static ResolutionRatio StrToResolutionRatio(string DisplayNow)
        {
            ResolutionRatio resRatio = new ResolutionRatio();
            string[] strWH = DisplayNow.Split('p');
            if (strWH != null && strWH.Count() > 1)
            {
                string[] widthAndheight = strWH[0].Split('x');
                if (widthAndheight != null && widthAndheight.Count() > 1)
                {
                    resRatio.Width = widthAndheight[0];
                    resRatio.Height = widthAndheight[1];
                }
            }
            return resRatio;
        }

        /// <summary>
        /// 获取升级密码
        /// </summary>
        public static string GetFTPPassword(string strSN, string strKey = "<ftp-password-key>")
        {
            // Keeps the last eight characters of the serial or left-pads it with '0', so "12345"
            // becomes "00012345", then appends "@" and the key. A null serial throws.
            if (strSN.Length >= 8)
            {
                strSN = strSN.Substring(strSN.Length - 8, 8);
            }
            else
            {
                strSN = strSN.PadLeft(8, '0');
            }
            return strSN + "@" + strKey;
        }

        #region// 判断网络是否正常

        /// <summary>
        /// 判断网络是否正常
        /// </summary>
        /// <returns>正常true,失败false</returns>
        public static bool IsNetwork()
        {
            // True only if an HTTP GET to a fixed public site opens a response stream. Any
            // failure, such as DNS, proxy or timeout, gives false, and the call can block up to
            // WebClient's default request timeout.
            try
            {
                using (WebClient webClient = new WebClient())
                using (webClient.OpenRead("http://www.baidu.com"))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion

        public static bool PortIsOccupied = true;


        #region -- IP Ping
        /// <summary>
        /// ping ip地址或域名
        /// </summary>
        public static bool checkPingEnable(String _ip, Int32 timeout = 500)
        {
            // timeout is in milliseconds. An exception such as an unresolvable host gives false,
            // and each call logs the host, result and elapsed seconds to the console.
            DateTime dtnow = System.DateTime.Now;
            bool flag = true;
            try
            {
                System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
                if (ping.Send(_ip, timeout).Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            catch
            {
                flag = false;
            }
            Console.WriteLine(String.Format("-------------------{0} checkPingEnable {1},useTime {2}", _ip, flag, System.DateTime.Now.Subtract(dtnow).TotalSeconds));
            return flag;
        }
        #endregion


        /// <summary>
        /// 测试端口是否开启
        /// </summary>
        /// <param name="host">IP地址 </param>
        /// <param name="port">端口 </param>
        /// <param name="timeout">超时时间 </param>
        public static bool checkPortEnable(string host, int port, int timeout)
        {
            // IPv4 TCP only, and IPAddress.Parse throws on host names. The callback records
            // socket.Connected and sets the event. WaitOne then returns on that signal or after
            // timeout milliseconds, whichever comes first.
            System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            System.Net.IPEndPoint endPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(host), port);
            System.Threading.ManualResetEvent signal = new System.Threading.ManualResetEvent(false);
            bool connected = false;
            bool retResult = false;
            socket.BeginConnect(endPoint, new AsyncCallback(ar =>
            {
                connected = socket.Connected;
                signal.Set();
            }), null);
            // WaitOne's return value is ignored and connected alone decides, so a timeout and a
            // refused connection both give false.
            signal.WaitOne(timeout);
            if (connected) retResult = true;

            try
            {
                // Shutdown throws on a socket that never connected; that is caught, and the
                // finally block always closes the socket.
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            }
            catch { } finally { socket.Close(); }

            return retResult;
        }

        public static string sn;


        #region 接入TB的URL地址
        /// <summary>
        /// Process-wide values that stay null until some caller assigns them.
        /// </summary>
        public static string managerUrl;
        public static string domainUrl;
        #endregion
        #region 接入STS的URL地址
        public static string ossUrl;
        #endregion
        #region log存放路径
        /// <summary>
        /// These paths are computed once, when DataUtil's static fields initialize, so a later
        /// change to ConfigFileManager.LogFilePath is not reflected. If reading it throws, every
        /// member of DataUtil fails with TypeInitializationException.
        /// </summary>
        public static string SearchLogPath = Path.Combine(ConfigFileManager.LogFilePath, "SearchLog.txt");
        public static string UpgradeLogPath = Path.Combine(ConfigFileManager.LogFilePath, "UpgradeLog.txt");
        public static string FtpLogPath = Path.Combine(ConfigFileManager.LogFilePath, "FtpLog.txt");
        public static string PublishLogPath = Path.Combine(ConfigFileManager.LogFilePath, "PublishLog.txt");
        public static string DBLogPath = Path.Combine(ConfigFileManager.LogFilePath, "DBLog.txt");
        public static string HttpLogPath = Path.Combine(ConfigFileManager.LogFilePath, "HttpLog.txt");
        public static string FileLogPath = Path.Combine(ConfigFileManager.LogFilePath, "FileLog.txt");
        public static string TransferedLogPath = Path.Combine(ConfigFileManager.LogFilePath, "TransferedLog.txt");
        public static string HttpFailLogPath = Path.Combine(ConfigFileManager.LogFilePath, "HttpFailLog.txt");
        public static string ExeFailLogPath = Path.Combine(ConfigFileManager.LogFilePath, "ExeFailLog.txt");
        #endregion
        #region ssh链接使用
        /// <summary>
        /// 缓存Ssh客户端
        /// </summary>
        public static Dictionary<string, SshClient> sshClients = new Dictionary<string, SshClient>();
        #endregion
        /// <summary>
        /// Plain Dictionary and List instances shared by the whole process; callers on several
        /// threads must coordinate their adds and removes.
        /// </summary>
        public static Dictionary<string, Timer> upgradeTimeoutTimer = new Dictionary<string, Timer>();//缓存升级
        public static List<string> SingleOperationOfEquipment = new List<string>(); //缓存单个设备执行的操作

        /// <summary>
        /// 终端控制项打点 (made on first use, so DataUtil also serves where WPF's types do not load)
        /// </summary>
        public static TerminalControlMenuDisplay terminalControlMenuDisplay
        {
            // The setter can replace the instance, and assigning null makes the next read create a
            // new one.
            get { return _terminalControlMenuDisplay ?? (_terminalControlMenuDisplay = new TerminalControlMenuDisplay()); }
            set { _terminalControlMenuDisplay = value; }
        }
        private static TerminalControlMenuDisplay _terminalControlMenuDisplay;

        /// <summary>
        /// Holds the time DataUtil's statics initialized until a caller sets it; it is not
        /// refreshed on read.
        /// </summary>
        public static DateTime SelectTime { get; set; } = DateTime.Now;

        public static List<string> modelIdList = new List<string>();



    }

    public class ResolutionRatio
    {
        /// <summary>
        /// The "0" defaults stay when StrToResolutionRatio cannot split its input, and parsed parts
        /// are kept as text without numeric checks.
        /// </summary>
        public String Width = "0";
        public String Height = "0";
    }

}
