/*
 * Drives the local player through one shared PlaycorePlaySolution, which a lazily created
 * singleton rebuilds whenever it reports no valid player handle. The start methods read the play
 * rectangle and other settings from the local config before calling the player, and successful
 * starts or closes write play-state flags back to config. A Ctrl-based hotkey registered on a WPF
 * window toggles the player window's visibility, and a failed registration falls back to the
 * previously registered key. The class also posts daemon login and logout messages over the shared
 * websocket client and polls the process list for a running player.
 */
using Microsoft.Win32;
using Evtavo.Play;
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.RelationBLL;
using Evtavo.Platform.BLL.StandAlone;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Public.Net.Tcp;
using Evtavo.Public.Net.WebSock;
using Evtavo.Public.Net.WebSock.Login;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace Evtavo.Platform.BLL.Preview
{
    /// <summary>
    /// 预览
    /// </summary>
    public class PreviewBLL
    {
        /// <summary>
        /// Static and shared by every caller. GetInstance may replace it, and the methods read the
        /// field directly rather than a stored copy.
        /// </summary>
        static PlaycorePlaySolution _playcorePlaySolution;//播放服务中心的SDK
        static PreviewBLL _instance;
        private HotKey hotKey;
       
        /// <summary>
        /// WHAT_LOGOUT and WHAT_ROUTER_LOGIN select the message in LogoutDaemon and LoginDaemon.
        /// FTYPE_MEDIA and ACTION_NOTIFY are cast to byte for both messages.
        /// </summary>
        public const short WHAT_LOGOUT = 13;//退出
        public const short FTYPE_MEDIA = 5;
        public const short ACTION_NOTIFY = 15;//预览进程一次性消息
        public const short WHAT_ROUTER_LOGIN = 5;//预览进程的登录消息
        public const short KILLALL = 1;
        public const short RESTARTALL = 2;
        /// <summary>
        /// Text of the currently registered hotkey, or null when none is registered. SetHotkey
        /// compares against it to skip re-registering the same key.
        /// </summary>
        string hotKeyInUse = null;
        private PreviewBLL()
        {
            _playcorePlaySolution = new PlaycorePlaySolution(EnPlayType.PlayLocal,false);
        }
        
        public static PreviewBLL GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PreviewBLL();
            }
            // Checked on every call, not only at first creation. When the handle is not valid, a
            // fresh PlaycorePlaySolution replaces the static one, so callers going through
            // GetInstance get a usable player object again.
            if (!_playcorePlaySolution.PlaycorePtrIsValued())
            {
                _playcorePlaySolution = new PlaycorePlaySolution(EnPlayType.PlayLocal,false);
            }
            return _instance;
        }

        /// <summary>
        /// Registers hotKeyStr as a Ctrl hotkey on window and reports Success or Failed through the
        /// optional callback.
        /// </summary>
        public void SetHotkey(Window window, string hotKeyStr,Action<EnNovaPlayerResult> setHotkeyAction=null)
        {
            // Asking for the key already in use returns without touching the registration. This
            // also returns early when both values are null.
            if (hotKeyStr == hotKeyInUse)
                return;
            byte[] array = new byte[1];
            // Only the text after the first '+' is used, and only its first ASCII byte becomes the
            // key code, with Ctrl always as the modifier: "Ctrl+H" gives "H", byte 72, Keys.H. A
            // string with no '+' throws here, before the try block.
            var result = hotKeyStr.Split(new char[] { '+' })[1];
            array = ASCIIEncoding.ASCII.GetBytes(result);
            int num = array[0];
            // Captured before UnsetHotkey clears hotKeyInUse, so the catch block can still restore
            // the earlier key.
            string previousHotKey = hotKeyInUse;
      
              try
              {
                  UnsetHotkey();
                  hotKey = new HotKey(window, HotKey.KeyFlags.MOD_CONTROL, (Keys)num);
                  hotKey.Register();
                  // The handler is attached only after Register returns; if Register throws, no
                  // handler is attached.
                  hotKey.OnHotKey += HotKey_OnHotKey;
                  setHotkeyAction?.Invoke(EnNovaPlayerResult.Success);
                  // hotKeyInUse is set only after registration has succeeded.
                  hotKeyInUse = hotKeyStr;
              }
              catch (Exception)
              {
                  setHotkeyAction?.Invoke(EnNovaPlayerResult.Failed);
                  if (!string.IsNullOrWhiteSpace(previousHotKey))
                  {
                      // Falls back to the earlier key once, without a callback. In that nested
                      // call hotKeyInUse has already been cleared, so its own previousHotKey is
                      // null and a second failure does not recurse again.
                      SetHotkey(window, previousHotKey);
                  }
              }
        }



        /// <summary>
        /// Unregisters the current key and detaches the handler, then clears hotKeyInUse even when
        /// no HotKey object exists.
        /// </summary>
        private void UnsetHotkey()
        {
            if (hotKey != null)
            {
                hotKey.Unregister();
                hotKey.OnHotKey -= HotKey_OnHotKey;
            }
            hotKeyInUse = null;
        }


        public void HotKey_OnHotKey()
        {
            // Reads the current visibility and sets its opposite, so each hotkey press flips the
            // player window between shown and hidden.
            SetPlayWindowVisible(!GetPlayWindowVisible());
        }

        /// <summary>
        /// 停止监控
        /// </summary>
        public void StopMonitor()
        {
            PlayFactory.getAgent(EnPlayType.PlayLocal).StopMonitor();
        }
        /// <summary>
        /// 通过预览算法监控
        /// </summary>
        public void StartMonitor(string jsonFilePath,string jsonKey,int w,int h,commonDelegate closeDel)
        {
        
            h = 400;
            w = 400;
            VplayerMultilingualHelper.GetInstance().UpdateVplayerMultilingual();
            PlayFactory.getAgent(EnPlayType.PlayLocal).StartMonitor(jsonFilePath, jsonKey, w, h, closeDel);
        }

        private string string2UTF8(string defStr, Encoding srcEncoding, Encoding dstEncoding)
        {
            if (string.IsNullOrEmpty(defStr))
            {
                return defStr;
            }

            byte[] defBytes = srcEncoding.GetBytes(defStr);
            byte[] dstBytes = Encoding.Convert(srcEncoding, dstEncoding, defBytes);

            return dstEncoding.GetString(dstBytes);
        }
        /// <summary>
        /// 开始播放
        /// </summary>
        /// <param name="programPath">路径</param>
        /// <returns></returns>
        public bool StartPlay(string programPath,Action action=null)
        {
            bool result = true;
            try
            {
                bool sameAsWindow = false;
                // A missing or unparsable value leaves sameAsWindow false, so the explicit x, y, w
                // and h keys are used.
                bool.TryParse(ConfigFileManager.GetValueByKey("SameAsWindow", ConfigFileType.Local), out sameAsWindow);
                int x = 0, y = 0, w = 0, h = 0;
                if (sameAsWindow)
                {
                    // Full screen at the origin: with a 1920 by 1080 screen the rect becomes (0,
                    // 0, 1920, 1080).
                    Tuple<int, int> t = ScreenResolutionHelper.GetScreenResolution();
                    w = t.Item1;
                    h = t.Item2;
                }
                else
                {
                    // int.TryParse stores 0 on failure, so each missing or invalid key becomes 0.
                    int.TryParse(ConfigFileManager.GetValueByKey("x", ConfigFileType.Local), out x);
                    int.TryParse(ConfigFileManager.GetValueByKey("y", ConfigFileType.Local), out y);
                    int.TryParse(ConfigFileManager.GetValueByKey("w", ConfigFileType.Local), out w);
                    int.TryParse(ConfigFileManager.GetValueByKey("h", ConfigFileType.Local), out h);
                }

                int TopMode = 2;
                int.TryParse(ConfigFileManager.GetValueByKey("TopMode", ConfigFileType.Local), out TopMode);
                // The rectangle is applied before playback starts.
                _playcorePlaySolution.SetPlaycoreRect(x, y, w, h);
                PlayCoreJsonPath playcorePath = new PlayCoreJsonPath();
                // For example, programPath C:\Prog gives C:\Prog\planlist.json.
                playcorePath.PlanlistPath = programPath + "\\planlist.json";
                playcorePath.MediaPath = new List<string>();

                // The player gets one media folder: the Media subfolder of PersonalFolder from the
                // personal config.
                playcorePath.MediaPath.Add(ConfigFileManager.GetValueByKey("PersonalFolder", ConfigFileType.Personal) + "\\Media");
                var path = Evtavo.Platform.JsonConvert.iJsonConvert.SerializeObject(playcorePath);
                // StartPlaycorePlay receives the serialized JSON text, not a file path.
                _playcorePlaySolution.StartPlaycorePlay(path);
                _playcorePlaySolution.SetRightMenuPlaycore(ResourceDictionaryManager.GetResource("Vplayer_HideWindow").ToString());
                // The play-state flags and the callback are written only if the player handle is
                // valid after start. If it is not, the start has failed and false is returned.
                result = _playcorePlaySolution.PlaycorePtrIsValued();
                if (result)
                {
                    ConfigFileManager.SetKeyAndValue("IsOnPlay", "true", ConfigFileType.Local);
                    ConfigFileManager.SetKeyAndValue("IsPlayDark", "false", ConfigFileType.Local);
                    ConfigFileManager.SetKeyAndValue("PlayPath", programPath, ConfigFileType.Local);
                    // A null action leaves any callback set by an earlier call in place.
                    if (action != null)
                        _playcorePlaySolution.CallbackAction = action;
                }

            }
            catch (Exception e)
            {
                Trace.WriteLine("Start Play met bug {0}", e.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// dark start
        /// </summary>
        /// <returns></returns>
        public bool StartPlayDark(Window window)
        {
            bool result = true;
            try
            {
                bool sameAsWindow = false;
                bool.TryParse(ConfigFileManager.GetValueByKey("SameAsWindow", ConfigFileType.Local), out sameAsWindow);
                int x = 0, y = 0, w = 0, h = 0;
                if (sameAsWindow)
                {
                    Tuple<int, int> t = ScreenResolutionHelper.GetScreenResolution();
                    w = t.Item1;
                    h = t.Item2;
                }
                else
                {
                    int.TryParse(ConfigFileManager.GetValueByKey("x", ConfigFileType.Local), out x);
                    int.TryParse(ConfigFileManager.GetValueByKey("y", ConfigFileType.Local), out y);
                    int.TryParse(ConfigFileManager.GetValueByKey("w", ConfigFileType.Local), out w);
                    int.TryParse(ConfigFileManager.GetValueByKey("h", ConfigFileType.Local), out h);
                }
                int TopMode = 2;
                int.TryParse(ConfigFileManager.GetValueByKey("TopMode", ConfigFileType.Local), out TopMode);
                _playcorePlaySolution.SetPlaycoreRect(x, y, w, h);
                string newHotKeyStr = ConfigFileManager.GetValueByKey("DefaultHotKey", ConfigFileType.Local);
                // No plan is loaded here. The existing player window is shown, and the hotkey is
                // armed below so the user can hide and reshow it.
                SetPlayWindowVisible(true);
                _playcorePlaySolution.SetRightMenuPlaycore(ResourceDictionaryManager.GetResource("Vplayer_HideWindow").ToString());
                result = _playcorePlaySolution.PlaycorePtrIsValued();
                if (result)
                {
                    // A DefaultHotKey without '+', or a null one, throws from SetHotkey into the
                    // catch below and the method returns false. The exception is a key equal to
                    // the one already in use, including both being null, which returns early
                    // instead.
                    SetHotkey(window, newHotKeyStr);
                    ConfigFileManager.SetKeyAndValue("IsOnPlay", "false", ConfigFileType.Personal);
                    ConfigFileManager.SetKeyAndValue("IsPlayDark", "true", ConfigFileType.Personal);
                    string topmode = ConfigFileManager.GetValueByKey("TopMode", ConfigFileType.Local);
                    // The top mode is applied only when the TopMode key exists.
                    if (topmode != null)
                        GetInstance().SetTopMode(topmode.ToInt());
                }

            }
            catch (Exception e)
            {
                Trace.WriteLine("Start Play met bug {0}", e.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        /// <returns></returns>
        public bool StopPlay()
        {
            bool result = true;
            try
            {
                // The monitor is stopped before playback. If StopMonitor throws, StopPlaycorePlay
                // is skipped and false is returned.
                PlayFactory.getAgent(EnPlayType.PlayLocal).StopMonitor();
                _playcorePlaySolution.StopPlaycorePlay();

            }
            catch (Exception e)
            {
                Trace.WriteLine("Stop Play met bug {0}", e.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 关闭播放器
        /// </summary>
        /// <returns></returns>
        public bool CLosePlay()
        {
            bool result = true;
            try
            {
                // These three flags are written before the player is destroyed, so they are saved
                // even if DestroyPlaycorePlayer throws.
                ConfigFileManager.SetKeyAndValue("IsOnPlay", "true", ConfigFileType.Local);
                ConfigFileManager.SetKeyAndValue("IsPlayDark", "true", ConfigFileType.Local);
                ConfigFileManager.SetKeyAndValue("IsAutoPlay", "true", ConfigFileType.Local);
                _playcorePlaySolution.DestroyPlaycorePlayer();

            }
            catch (Exception e)
            {
                Trace.WriteLine("Close Play met bug {0}", e.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 销毁播放器
        /// </summary>
        /// <returns></returns>
        public bool NewLosePlay()
        {
            bool result = true;
            try
            {
                // Destroys the player like CLosePlay but writes no config flags.
                _playcorePlaySolution.DestroyPlaycorePlayer(); ;

            }
            catch (Exception e)
            {
                Trace.WriteLine("Close Play met bug {0}", e.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 设置playcore的焦点模式
        /// </summary>
        /// <param name="topmode"></param>
        public int SetTopMode(int topmode)
        {
            return _playcorePlaySolution.SetTopPlaycore(topmode);
        }
        /// <summary>
        /// 控制是否显示playcore的窗口
        /// </summary>
        /// <param name="visible"></param>
        /// <returns></returns>
        public int SetPlayWindowVisible(bool visible)
        {
           // Returns the player call's integer result unchanged; SetTopMode does the same.
           return _playcorePlaySolution.SetVisiblePlaycore(visible);
        }
        /// <summary>
        /// 获取playcore窗口是否显示
        /// </summary>
        /// <returns></returns>
        public bool GetPlayWindowVisible()
        {
            return _playcorePlaySolution.GetVisiblePlaycore();
        }
        /// <summary>
        /// 继续播放
        /// </summary>
        public void ResumePlay()
        {
            _playcorePlaySolution.ResumePlaycore();
          
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        public void PausePlay()
        {
            _playcorePlaySolution.PausePlaycore();
        }

        /// <summary>
        /// 登录统一服务
        /// </summary>
        public void LoginDaemon()
        {
            int dtype = 2;//守护进程的类型是2 
            AppInfo appInfo = GetCurrentAppInfo();
            // LoginDaemon and LogoutDaemon send the same AppInfo and differ only in the WHAT code:
            // 5 for login and 13 for logout.
            ObjectPost<AppInfo> op = new ObjectPost<AppInfo>(dtype, WHAT_ROUTER_LOGIN, (byte)FTYPE_MEDIA, (byte)ACTION_NOTIFY, appInfo,null);
            SimpleWebsocketClient.getClient().Post(op);
        }
        /// <summary>
        /// 退出统一服务
        /// </summary>
        public void LogoutDaemon()
        {
            int dtype = 2;//守护进程的类型是2 
            AppInfo appInfo = GetCurrentAppInfo();
            ObjectPost<AppInfo> op = new ObjectPost<AppInfo>(dtype, WHAT_LOGOUT, (byte)FTYPE_MEDIA, (byte)ACTION_NOTIFY, appInfo,null);
            SimpleWebsocketClient.getClient().Post(op);
        }

        /// <summary>
        /// The install folder is read once from the registry and kept for later calls. It stays
        /// empty if the lookup fails, so the next call tries again.
        /// </summary>
        string ExecutablePath = "";
        string Arguments="";
        string LocalSn = "root";
        /// <summary>
        /// 推送预览进程的信息
        /// </summary>
        /// <returns></returns>
        AppInfo GetCurrentAppInfo()
        {

                AppInfo appInfo = new AppInfo();
            try
            {
                
                if (string.IsNullOrWhiteSpace(ExecutablePath))
                {
                    RegistryKey local = Registry.LocalMachine;
                    // OpenSubKey returns null when the key is absent. The following GetValue then
                    // throws, and the catch returns appInfo with nothing filled in.
                    RegistryKey key3 = local.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{80fa3b8f-305e-4ad4-bf74-5804c1a1c27b}_is1");
                    ExecutablePath = key3.GetValue("InstallLocation")?.ToString();
                    key3.Close();
                }
                if (!string.IsNullOrWhiteSpace(Arguments))
                {
                    appInfo.arguments = Arguments.Replace("\"", "\\\"");
                }
                // The two parts are joined without a separator, so the InstallLocation value must
                // end with a backslash for this to name a file inside the install folder.
                appInfo.path = ExecutablePath + "Bin\\VPlayer.exe";
                appInfo.pid = 0;
                appInfo.name = "VPlayer.exe";
                return appInfo;
            }
            catch (Exception)
            {
                return appInfo;
            }
        }

        /// <summary>
        /// 是否启动统一服务
        /// </summary>
        /// <returns></returns>
        public bool IsStartDeamonService()
        {
            ServiceController[] services = ServiceController.GetServices();
            ServiceController[] devices = ServiceController.GetDevices();
            var ss = services.Where(x => x.ServiceName.StartsWith("Dea"));
            var to = services.Where(x => x.DisplayName.StartsWith("Dea"));
            var sd = devices.Where(x => x.ServiceName.StartsWith("Dea"));
            var td = devices.Where(x => x.DisplayName.StartsWith("Dea"));

            return false;
        }
        /// <summary>
        /// 等待 vplay.exe开启
        /// </summary>
        /// <returns></returns>
        public async Task<bool> WaitForRunVPlayerExe()
        {

            // The polling runs on a thread-pool thread, so awaiting it does not block the caller's
            // thread.
            return await Task.Run(() =>
            {
                int j = 0;
                bool ij = false;
                while (true)
                {
                    j++;

                    var processes = Process.GetProcesses();
                    var vplay = processes.FirstOrDefault(xx => xx.ProcessName.ToLower().Contains("vplayer"));
                    if (vplay != null)
                    {
                        ij = true;
                        break;
                    }
                    // Makes at most ten checks, with a 100 ms sleep after each of the first nine,
                    // about 0.9 s of waiting in all. When no process name contains vplayer
                    // (compared case-insensitively), the result is false.
                    if (j == 10)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(100);
                }
                if (j == 10)
                {
                    return false;
                }
                return ij;
            });

        }

        /// <summary>
        /// 等待 Processe开启
        /// </summary>
        /// <returns></returns>
        public async Task<bool> WaitForRunProcesse()
        {
            return await Task.Run(() =>
            {
                return true;
            });
        }

        /// <summary>
        /// 关闭预览
        /// </summary>
        /// <returns></returns>
        public bool ClosePreView()
        {
            return false;
        }
        /// <summary>
        /// 刷新预览
        /// </summary>
        /// <returns></returns>
        public bool RefreshPreView()
        {
            return false;
        }


    }
}
