/*
 * Acts as a per-screen front end for network settings and module updates on a remote terminal.
 * Most public methods look up the screen by serial number in ScreenProtoStore and pass its IP,
 * HTTPS entrance port and token either to a command helper or to one of three manager objects
 * (Wi-Fi, mobile network, Ethernet), each created on first use. The Wi-Fi, mobile and Ethernet
 * calls answer only through the caller's success and error callbacks. The module queries block and
 * return a value, or null or -1 when there is no usable reply. A module update runs GetUpLoadPath,
 * then UpLoadZip, which reports a percentage through fields shared by every upload on the
 * instance, then SetUpLoadOver; GetUpdateState or GetModeDesc then reads the outcome.
 */
using System.IO;
using System.Linq;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.DAL.Player.Access.TaskArray;
using TaskItem = Evtavo.Platform.DAL.Player.Access.Session.TaskItem;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.JsonConvert;
using Evtavo.Public.Net.Ftp;
using System;
using System.Collections.Generic;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage
{
    public class NetWorkConfigBLL
    {
        #region Private Field Zone
        /// <summary>
        /// Each manager starts null, is created by the first method that needs it, and is then
        /// reused for every later call on this instance, whatever serial is passed.
        /// </summary>
        private WifiManager _wifiManage;
        private MobileNetwork _mobileNetwork;
        private Ethernet _ethernet;
        /// <summary>
        /// Replaced by every GetGps_Mode and SetGps_Mode call, so it holds only the one-task
        /// request built most recently.
        /// </summary>
        RequestData _requestData;
        private Action<bool, ResultInfo<RequestData>> _onSetResult;
        /// <summary>
        /// User name given to CurlHelper on the FTP upload route; GetFTPPassword supplies the
        /// matching password.
        /// </summary>
        const string SystemSetName = "admin";
        #endregion

        #region Public Functions
        /// <summary>获取硬件型号及版本
        /// </summary>
        public ModeCurttenState Get4GModeVersion(string sn)
        {
            // Counter handed to WaitForFlag below. It is incremented once a reply has been taken
            // and set to 100 by the HTTP error callback, so its value records how the request
            // ended.
            int Flag = 0;
            ModeCurttenState result = new ModeCurttenState();
            ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Screens whose HTTPS entrance port equals 16674 are queried through CommandHttp with
            // callbacks. Any other port uses the task-list request, which returns its reply
            // directly.
            if (screen.TerminalEntrancePortHttps == 16674)
            {
                CommandHttp.Get4GModeVersion(screen.Sn, r =>
                {
                    // A null payload leaves result as the empty ModeCurttenState created above,
                    // but the reply is still counted.
                    if (r.t != null)
                        result = iJsonConvert.DeserializeObject<ModeCurttenState>(r.t.ToString());
                    Flag++;
                },
                  r =>
                  {
                      // On error the counter is set to 100 instead of being incremented, and the
                      // wait below sees that value.
                      Flag = 100;
                  },
                 screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            }
            else
            {
                // Sends a GET_MODULE_INFO task with action 5 to the module status path. The reply
                // comes back here, so Flag changes only when that reply is successful.
                var modeCurttenStates =
                    CommandT<ModeCurttenState>.TaskListExecute(screen.Sn, 5, "GET_MODULE_INFO",
                        "/terminal/core/v1/update/module/status",
                        screen.Ip, screen.TerminalEntrancePortHttps, screen.token, null);

                if (modeCurttenStates != null && modeCurttenStates.IsSuccess)
                {
                    // The reply is a list of tasks, so the one whose type and action match the
                    // request is picked out.
                    var theResultArray =
                        modeCurttenStates.TaskArray.FirstOrDefault(x => x.Type == "GET_MODULE_INFO" && x.Action == 5);
                    Flag++;
                    result = theResultArray.Data;
                }
            }

            // Flag is passed by reference, so WaitForFlag sees changes made by the callbacks after
            // this point. Its boolean result alone decides between returning result and returning
            // null.
            if (WaitForFlag.WaitForSomeFlag(1, ref Flag) == true)
            {
                return result;
            }
            else
            {
                return null;
            }
        }

        public void GetGps_Mode(string sn,
            Action<ResultInfo<RequestData>> onGetSuccess,
            Action<ResultInfo<RequestData>> onGetError)
        {
            // Builds a one-task request of type GPS_LOCATION_CONFIG with action 5 and no data. The
            // reply reaches the caller only through onGetSuccess or onGetError.
            _requestData = new RequestData();
            _requestData.TaskArray.Add(new TaskItem
            {
                Type = "GPS_LOCATION_CONFIG",
                Action = 5,
                Data = null
            });

            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            CommandHttp.SendCommonPack_Get(screen.Sn, _requestData, onGetSuccess, onGetError
                , "/terminal/core/v1/gps/location",
                screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        private void onSetError(ResultInfo<RequestData> obj)
        {
            if (_onSetResult != null)
            {
                _onSetResult(false, obj);
            }
        }

        private void onSetSuccess(ResultInfo<RequestData> obj)
        {
            if (_onSetResult != null)
            {
                _onSetResult(true, obj);
            }
        }

        public void SetGps_Mode(string sn, GPSLocationInfo gPSLocationInfo,
            Action<ResultInfo<RequestData>> onSuccess,
            Action<ResultInfo<RequestData>> onError)
        {
            // Uses the same task type and GPS location path as GetGps_Mode, but with action 4, the
            // supplied GPSLocationInfo as data and the SET helper.
            _requestData = new RequestData();
            _requestData.TaskArray.Add(new TaskItem
            {
                Type = "GPS_LOCATION_CONFIG",
                Action = 4,
                Data = gPSLocationInfo
            });

            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            CommandHttp.SendCommonPack_Set(screen.Sn, _requestData, onSuccess, onError
                , "/terminal/core/v1/gps/location",
                screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 获取存放模块的文件路径
        /// </summary>
        /// <returns></returns>
        public ModeFtp GetUpLoadPath(string sn)
        {
            // Blocks on a CHECK_MODULE_UPDATE_INFO query with action 5 and returns the ModeFtp
            // data of the matching task. A null or unsuccessful reply yields null.
            var type = "CHECK_MODULE_UPDATE_INFO";
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            var modeCurttenStates = CommandT<ModeFtp>.TaskListExecute(screen.Sn, 5, type,
               "/terminal/core/v1/update/check/module/info",
               screen.Ip, screen.TerminalEntrancePortHttps, screen.token, null);
            if (modeCurttenStates != null && modeCurttenStates.IsSuccess)
            {
                var theResultArray =
                    modeCurttenStates.TaskArray.FirstOrDefault(x => x.Type == type && x.Action == 5);
                return theResultArray.Data;
            }
            return null;
        }

        /// <summary>
        /// Progress callback of the current upload. It is kept in a field so that the shared
        /// transfer handlers can reach it.
        /// </summary>
        Action<int> _percentAction { get; set; }
        /// <summary>
        /// Divisor of the progress percentage. It is replaced by the zip file's length before each
        /// upload starts.
        /// </summary>
        private long zipFileSize { get; set; } = 1;
        /// <summary>
        /// 模块升级zip包上传
        /// </summary>
        public void UpLoadZip(string sn, string zipPath, Action<int> percentAction)
        {
            // The upload goes ahead only when the device answered the path query. Otherwise the
            // method returns without ever calling percentAction.
            var ModeFtp = GetUpLoadPath(sn);
            if (ModeFtp != null)
            {
                var uploadPath = ModeFtp.updateFilePath;
                // Unlike the other methods, this one takes the screen only from screens whose
                // state is LOGIN.
                var screen = ScreenProtoStore.GetInstance().Screenlist.Where(x => x.State == ScreenStateEnum.LOGIN).ToList().FirstOrDefault(x => x.Sn == sn);
                _percentAction = percentAction;
                // FileInfo.Length throws if the zip path does not exist, and that happens before
                // any transfer begins.
                var fileInfo = new FileInfo(zipPath);
                zipFileSize = fileInfo.Length;

                // The remote target is rebuilt from the fixed module_update directory plus the
                // local file name. The curl route writes there, and the HTTP route below names the
                // same directory and file.
                uploadPath = "/sdcard/nova/viplex_terminal/module_update/" + Path.GetFileName(zipPath);
                // Resets the byte count so that this upload's percentage starts from zero.
                totalLength = 0;
                if (screen.TerminalEntrancePortHttps == 16674)
                {
                    // Uploads the file in binary over HTTPS under its own name. Completion,
                    // failure and each progress report all go to the shared handlers, with the
                    // failure object turned into text.
                    HttpClientHelper.UploadOneFile2("/terminal/tools/v1/file/uploadUseBinary",
                       screen.Ip,
                       screen.TerminalEntrancePortHttps,
                       screen.token,
                       zipPath,
                       "/sdcard/nova/viplex_terminal/module_update",
                       Path.GetFileName(zipPath),
                       OnCompleted,
                       (o, d) =>
                       {
                           OnFailed(o?.ToString(), d);
                       },
                       false,
                       (length, total) =>
                       {
                           OnTransferTransferred(length);
                       });
                }
                else
                {
                    // Opens a curl session to the screen's FTP port, logging in as the admin user
                    // with the password built from the serial and key. The session is initialised
                    // and connected before the upload is started.
                    var curlHelper = new CurlHelper(screen.Ip, screen.FtpPort, SystemSetName, GetFTPPassword(screen));
                    curlHelper.InitCurl();
                    curlHelper.ConnectCurl();

                    // Curl reports a running byte count, so the previous count is kept here and
                    // only the difference is passed on. For example, reports of 300 and then 700
                    // add 300 and then 400 to totalLength.
                    var lenTemp = 0L;
                    curlHelper.UploadFileForCurl(zipPath, uploadPath,
                        (len, total) =>
                        {
                            OnTransferTransferred(len - lenTemp);
                            lenTemp = len;
                        },
                        (code, data) =>
                        {
                            // Code 0 counts as success and reports 100. Any other code reports -1
                            // through the progress callback.
                            if (code == 0)
                            {
                                OnCompleted();
                            }
                            else
                            {
                                OnFailed(data.ToString(), code);
                            }

                            // The session is closed inside the completion callback, after the
                            // outcome has been reported, for both success and failure.
                            curlHelper.CloseCurl();
                            curlHelper = null;
                        });
                }

            }
        }

        /// <summary>
        /// The percentage is computed before the new chunk is added, so each report trails by one
        /// chunk. For example, with a 1000-byte file and 400-byte chunks, the calls report 0, 40
        /// and 80. The total then reaches 1200, later calls do nothing, and OnCompleted reports
        /// 100.
        /// </summary>
        private void OnTransferTransferred(long length)
        {
            // Once the counted bytes reach the file size, no more percentages are sent. For a
            // zero-byte file this test is already false, so no division by zero takes place.
            if (totalLength < zipFileSize)
            {
                var percent = (double)totalLength / zipFileSize * 100;
                _percentAction?.Invoke((int)percent);
                totalLength += length;
            }
        }
        private void OnAborted()
        {

        }
        private void OnStarted()
        {
        }
        /// <summary>
        /// Running byte count of the current upload. UpLoadZip resets it and OnTransferTransferred
        /// compares it with zipFileSize.
        /// </summary>
        private long totalLength;
        private void OnCompleted()
        {
            // Reports 100 regardless of the last percentage sent by the transfer handler.
            _percentAction?.Invoke(100);
        }
        /// <summary>
        /// A failed upload reports -1 to the caller's progress action.
        /// </summary>
        private void OnFailed(string error, int code)
        {
            // The error text and code are not passed on, so the caller learns only that the upload
            // failed.
            _percentAction?.Invoke(-1);
        }

        /// <summary>
        /// FTP默认密码
        /// </summary>
        /// <param name="sc"></param>
        /// <returns></returns>
        string GetFTPPassword(ScreenProtoModel sc)
        {
            string ret;

            // Takes the last eight characters of the serial, or left-pads a shorter serial with
            // '0' to eight characters, then appends '@' and the screen key. For example, serial
            // 12345 becomes 00012345 and serial AB12345678 becomes 12345678, each followed by '@'
            // and the key.
            if (sc.Sn.Length >= 8)
            {
                ret = sc.Sn.Substring(sc.Sn.Length - 8, 8);
            }
            else
            {
                ret = sc.Sn.PadLeft(8, '0');
            }

            ret = ret + "@" + sc.Key;
            return ret;
        }

        /// <summary>
        /// 获取模块升级状态
        /// </summary>
        /// <returns></returns>
        public UpdateResult GetUpdateState(string sn)
        {
            // Queries UPDATE_MODULE_STATUS with action 5 on the same status path that
            // Get4GModeVersion uses. It returns the matching task's data, or null when the reply
            // is missing or unsuccessful.
            var type = "UPDATE_MODULE_STATUS";
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            var modeCurttenStates = CommandT<UpdateResult>.TaskListExecute(screen.Sn, 5, type, "/terminal/core/v1/update/module/status",
                screen.Ip, screen.TerminalEntrancePortHttps, screen.token, null);
            if (modeCurttenStates != null && modeCurttenStates.IsSuccess)
            {
                var theResultArray =
                    modeCurttenStates.TaskArray.FirstOrDefault(x => x.Type == type && x.Action == 5);
                return theResultArray.Data;
            }

            return null;
        }

        public string GetErrorDesc(int errorCodeIn)
        {
            try
            {
                // Builds a resource key from the code; for example, code 3 looks up SimError3. If
                // the lookup throws, the method falls through to a generic message.
                return ResourceDictionaryManager.GetResource(string.Format("SimError{0}", errorCodeIn));
            }
            catch (Exception)
            {
                ResourceDictionaryManager.GetResource("ErrorCodeInfo1");
                ResourceDictionaryManager.GetResource("UG_Info_Error");
                // The fallback joins two generic resource strings with a comma and appends a colon
                // and the raw code, so code 3 ends in ":3".
                return ResourceDictionaryManager.GetResource("ErrorCodeInfo1")
                       + "," + ResourceDictionaryManager.GetResource("UG_Info_Error") + ":"
                       + errorCodeIn;
            }
        }

        /// <summary>获取模块升级读取现象
        /// </summary>
        public string GetModeDesc(string sn)
        {
            // Runs the blocking status query and feeds its updateResult to GetErrorDesc. Null
            // means no status could be read.
            var result = GetUpdateState(sn);
            if (result != null)
            {
                return GetErrorDesc(result.updateResult);
            }

            return null;
        }
        /// <summary>
        /// 模块升级上传结束
        /// </summary>
        /// <param name="updateFileNameIn">升级包名称</param>
        /// <param name="updateFileMD5In">升级包MD5码</param>
        /// <param name="updateFileSizeIn">升级包文件大小</param>
        /// <returns></returns>
        public int SetUpLoadOver(string sn, string updateFileNameIn, string updateFileMD5In, string updateFileSizeIn)
        {
            var type = "UPDATE_MODULE_TRANSPORT_END";
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Sends UPDATE_MODULE_TRANSPORT_END with action 8, passing the package name, MD5 and
            // size as an anonymous data object, through the set variant of the task-list request.
            var modeCurttenStates = CommandT<UpdateResult>.TaskListExecuteSet(screen.Sn, 8, type,
                "/terminal/core/v1/update/start/module/info", screen.Ip, screen.TerminalEntrancePortHttps,
                screen.token, new
                {
                    updateFileName = updateFileNameIn,
                    updateFileMD5 = updateFileMD5In,
                    updateFileSize = updateFileSizeIn
                });
            // Needs a successful reply with at least one task, and reads the code from the task
            // that matches this type and action 8. Any other reply returns -1, so -1 stands for no
            // usable answer.
            if (modeCurttenStates != null && modeCurttenStates.IsSuccess &&
                modeCurttenStates.TaskArray.Any())
            {
                var theResultArray =
                    modeCurttenStates.TaskArray.FirstOrDefault(x => x.Type == type && x.Action == 8);
                return theResultArray.Data.updateResult;
            }

            return -1;
        }

        /// <summary>获取是否启用Wifi
        /// </summary>
        public void GetIsWifiEnable(string sn,
            Action<ResultInfo<WifiState>> OnGetIsWifiEnableSuccess,
            Action<ResultInfo<object>> OnError)
        {
            // Each Wi-Fi method follows this pattern: create the manager if needed, look up the
            // screen by serial, then pass the serial, IP, port, token and the caller's callbacks.
            // Results arrive only through those callbacks.
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            _wifiManage.GetWifiEnabled(screen.Sn, OnGetIsWifiEnableSuccess, OnError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }
        /// <summary>
        /// 设置Wifi可用性
        /// </summary>       
        public void SetWifiEnabledValue(string sn, bool enableValue, Action<ResultInfo<object>> OnSetWifiEnableValueSuccess,
            Action<ResultInfo<object>> OnError)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }

            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The enable flag is passed unchanged, so the same call turns Wi-Fi on or off.
            _wifiManage.SetWifiEnabled(screen.Sn, enableValue, OnSetWifiEnableValueSuccess, OnError,
                screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }
        /// <summary>
        /// 获取Wif列表
        /// </summary>      
        public void GetWifiListInfo(string sn, Action<ResultInfo<List<WifiDescription>>> OnGetWifiListInfoSuccess,
            Action<ResultInfo<object>> OnError)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The scanned list reaches the caller only through the success callback, as a list of
            // WifiDescription entries.
            _wifiManage.GetWifiList(screen.Sn, OnGetWifiListInfoSuccess, OnError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 获取Wifi账户信息
        /// </summary>   
        public void GetAPInfo(string sn, Action<ResultInfo<WifiApDescription>> OnGetAPInfoSuccess,
            Action<ResultInfo<object>> OnError)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            _wifiManage.GetWifiApAccount(screen.Sn, OnGetAPInfoSuccess, OnError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 创建修改wifi账户请求
        /// </summary>  
        public void ModifyAPInfo(string sn, WifiApDescription apInfo, Action<ResultInfo<object>> OnModifyAPInfoSuccess,
            Action<ResultInfo<object>> OnError)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The supplied WifiApDescription is sent as given; it is not checked here.
            _wifiManage.ModifyWifiApAccount(screen.Sn, apInfo, OnModifyAPInfoSuccess, OnError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 获取是否安装4G模块
        /// </summary>   
        public void GetHardwareExisted(string sn,
            Action<ResultInfo<HardwareExisted>> OnGet4GExistedSuccess,
            Action<ResultInfo<object>> On4GError)
        {
            // Mobile-network methods create their manager here on first use and follow the same
            // lookup-and-forward pattern as the Wi-Fi methods.
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            _mobileNetwork.GetHardwareExisted(screen.Sn, OnGet4GExistedSuccess, On4GError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            // This line is printed right after the request is handed off, not when the reply
            // arrives.
            Console.WriteLine("*****1*****:GetHardwareExisted begin");
        }


        /// <summary>
        /// 获取4G网络配置信息
        /// </summary>  
        public void GetHardwareConfiguration(string sn,
            Action<ResultInfo<MobileNetworkConfiguration>> OnGet4GInfoSuccess,
            Action<ResultInfo<object>> On4GError)
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            _mobileNetwork.GetConfiguration(screen.Sn, OnGet4GInfoSuccess, On4GError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }


        /// <summary>
        /// 设置4G配置信息
        /// </summary>  
        public void SetHardwareConfiguration(string sn,
            MobileNetworkConfiguration Configuration,
            Action<ResultInfo<object>> OnSet4GInfoSuccess,
            Action<ResultInfo<object>> On4GError)
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The configuration object is forwarded unchanged, and the outcome reaches only the
            // two callbacks.
            _mobileNetwork.SetConfiguration(screen.Sn, Configuration, OnSet4GInfoSuccess, On4GError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);

        }

        /// <summary>
        /// 设置APN
        /// </summary>  
        public void SetAPNInfo(string sn, APNs APNList, Action<ResultInfo<MobileNetworkConfiguration>> OnSetAPNInfoSuccess,
            Action<ResultInfo<object>> OnSetAPNInfoError)
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Unlike the Wi-Fi calls, the APN, flight-mode, hardware-state, restart and status
            // calls pass the caller's sn instead of screen.Sn, and add a null argument before the
            // connection details.
            _mobileNetwork.SetAPNInfo(sn, APNList, OnSetAPNInfoSuccess, OnSetAPNInfoError, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 获取APN
        /// </summary>   
        public void GetAPNInfo(string sn, Action<ResultInfo<APNs>> OnGetAPNInfoSuccess, Action<ResultInfo<object>> OnGetAPNInfoError)
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            _mobileNetwork.GetAPNInfo(sn, OnGetAPNInfoSuccess, OnGetAPNInfoError, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }
        /// <summary>
        /// 获取以太网状态信息，Ip，默认网关等
        /// </summary>    
        public void GetEthernetInfo(string sn,
            Action<ResultInfo<List<EthernetConfiguration>>> OnGetEthernetInfoSuccess,
            Action<ResultInfo<object>> OnEthernetError)
        {
            // The Ethernet manager is created on first use and shared by the network-type query
            // and the configuration get and set calls.
            if (_ethernet == null)
            {
                _ethernet = new Ethernet();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            _ethernet.GetNetworkConfiguration(screen.Sn, OnGetEthernetInfoSuccess, OnEthernetError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>获取网络类型
        /// </summary>
        public void GetNetworkType(string sn, Action<ResultInfo<NetworkType>> OnGetNetworkTypeSuccess,
            Action<ResultInfo<object>> OnGetNetworkTypeError)
        {
            if (_ethernet == null)
            {
                _ethernet = new Ethernet();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            _ethernet.GetNetworkType(screen.Sn, OnGetNetworkTypeSuccess, OnGetNetworkTypeError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 设置以太网配置信息
        /// </summary>        
        public void SetEthernetInfo(string sn,
            List<EthernetConfiguration> ethernetCfgList, Action<ResultInfo<object>> OnSetEthernetInfoSuccess,
            Action<ResultInfo<object>> OnEthernetError)
        {
            if (_ethernet == null)
            {
                _ethernet = new Ethernet();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The whole list of Ethernet configurations is sent in one call.
            _ethernet.SetNetworkConfiguration(screen.Sn, ethernetCfgList, OnSetEthernetInfoSuccess, OnEthernetError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        } /// <summary>
          /// wifi连接请求
          /// </summary>        
        public void WifiConnect(string sn, string ssid, string password, Action<ResultInfo<object>> OnWifiConnectSuccess,
            Action<ResultInfo<object>> OnWifiConnectError, bool hiddenSSID = false, string security = null)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // hiddenSSID defaults to false and security to null when omitted, and both are
            // forwarded unchanged with the SSID and password.
            _wifiManage.TryConnect(screen.Sn, ssid, password, hiddenSSID, security, OnWifiConnectSuccess, OnWifiConnectError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }




        /// <summary>
        /// 创建自动获取请求wifi列表信息
        /// </summary>
        public void CreateAutoPost(string sn, Action<List<WifiDescription>, PostChannel, string> onUpdate)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            // Only the serial and the update callback are passed; no screen lookup happens here.
            // The PostChannel given to onUpdate is the kind of value DestroyAutoPost takes.
            _wifiManage.MonitorWifiList(sn, onUpdate);
        }


        /// <summary>
        /// 销毁自动获取Wifi的Post通道
        /// </summary>   
        public void DestroyAutoPost(string sn, PostChannel channel)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            // Works through the same shared manager that CreateAutoPost used on this instance,
            // passing the serial and channel as given.
            _wifiManage.DestroyMonitor(sn, channel);
        }


        /// <summary>
        /// 断开连接
        /// </summary>
        public void Disconnect(string sn, string ssid, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The SSID names which network to drop. The outcome arrives through the callbacks
            // only.
            _wifiManage.Disconnect(screen.Sn, ssid, onSuccess, onError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>    ///忘记密码
        /// </summary>
        public void ForgetPassword(string sn, string ssid, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Passes the serial, SSID and connection details to the manager's Forget call; the
            // outcome arrives only through the callbacks.
            _wifiManage.Forget(screen.Sn, ssid, onSuccess, onError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 获取飞行模式
        /// </summary>    
        public void GetFlightMode(string sn, Action<ResultInfo<FlightMode>> OnGetSuccess, Action<ResultInfo<object>> OnError)
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }

            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The mobile manager is used here as well, so the flight-mode calls share the instance
            // created by any earlier 4G call.
            _mobileNetwork.GetFlightMode(sn, OnGetSuccess, OnError, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }
        /// <summary>
        /// 设置飞行模式
        /// </summary>    
        public void SetFlightMode(string sn, FlightMode flightMode, Action<ResultInfo<object>> OnSetSuccess, Action<ResultInfo<object>> OnError)
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }

            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The FlightMode value is forwarded as given, with the same null argument as the other
            // calls that take sn.
            _mobileNetwork.SetFlightMode(sn, flightMode, OnSetSuccess, OnError, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 获取4G模块加载阶段
        /// </summary>   
        public void GetHardwareState(string sn, Action<ResultInfo<HardwareState>> OnGetSuccess, Action<ResultInfo<object>> OnError
            )
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }

            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Reads the loading stage of the 4G module, and the result arrives only through
            // OnGetSuccess.
            _mobileNetwork.GetHardwareState(sn, OnGetSuccess, OnError, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 重启4G模块
        /// </summary>  
        public void RestartHardware(string sn, Action<ResultInfo<object>> OnSetSuccess, Action<ResultInfo<object>> OnError
            )
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }

            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Only the request is sent here; whether the module restarted is reported through the
            // callbacks.
            _mobileNetwork.RestartHardware(sn, OnSetSuccess, OnError, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);

        }

        /// <summary>
        /// 得到4G流量使用
        /// </summary>  
        public void GetMobileNetStatus(string sn, Action<ResultInfo<MobileNetStatus>> OnSetSuccess, Action<ResultInfo<object>> OnError
            )
        {
            if (_mobileNetwork == null)
            {
                _mobileNetwork = new MobileNetwork();
            }

            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Although the success callback is named OnSetSuccess, it receives a MobileNetStatus
            // read from the device.
            _mobileNetwork.GetMobileNetStatus(sn, OnSetSuccess, OnError, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);

        }

        /// <summary>
        /// 增加可用Wifi账户
        /// </summary>    
        public void AddWifiAccount(string sn, WifiAccountInfo account,
            Action<ResultInfo<object>> OnAddAccountSuccess,
            Action<ResultInfo<object>> OnError)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }

            // AddWifiAccount, GetWifiIPConfig and SetWifiIPConfig pass only the serial and
            // callbacks, with no screen lookup or connection details.
            _wifiManage.AddWifiAccount(sn, account, OnAddAccountSuccess, OnError);

        }

        /// <summary>
        /// 获取Wif网络配置信息Ip，掩码，默认网关
        /// </summary>   
        public void GetWifiIPConfig(string sn, Action<ResultInfo<WifiIPConfigInfo>> OnSetSuccess, Action<ResultInfo<object>> OnError
            )
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            _wifiManage.GetWifiIPConfig(sn, OnSetSuccess, OnError);
        }

        /// <summary>
        /// 设置Wif网络配置信息Ip，掩码，默认网关
        /// </summary>    
        public void SetWifiIPConfig(string sn, WifiIPConfigInfo wifiConfigInfo, Action<ResultInfo<object>> OnSetSuccess, Action<ResultInfo<object>> OnError)
        {
            if (_wifiManage == null)
            {
                _wifiManage = new WifiManager();
            }
            // The IP, mask and gateway settings are passed as one WifiIPConfigInfo object.
            _wifiManage.SetWifiIPConfig(sn, wifiConfigInfo, OnSetSuccess, OnError);
        }
        #endregion
    }
}
