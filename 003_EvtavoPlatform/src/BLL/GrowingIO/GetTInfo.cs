/*
 * Gathers per-screen details for analytics messages by querying a terminal, looked up by serial
 * number in ScreenProtoStore, through the network, Wi-Fi, LoRa, sensor and receive-card accessors,
 * and flattens playlist widgets into media records. Most queries follow one pattern: call an
 * accessor with a success and a failure local function, each of which records a result and
 * increments a captured Flag, then call WaitForFlag.WaitForSomeFlag with a target of 1 and Flag by
 * reference, and read the recorded value only if that wait reports success. GetManyInfo combines
 * these queries with power model counts into one anonymous object. GetMonitorInfo must first call
 * GetReceiveCardRegionInfo, because the monitor query takes the region list it returns. One shared
 * instance from GetInstance holds the accessor objects used by every call.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.DAL.Player.Access.RF;
using Evtavo.Platform.DAL.Player.Access.ReceiveCard;
using Evtavo.Platform.DAL.Player.Access.TaskArray;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Bll.PowerBLL;
using Evtavo.Platform.Model.Data.ScreenContrl;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using System;
using System.Collections.Generic;
using System.Linq;


 
namespace Evtavo.Platform.BLL.GrowingIO
{
    public class GetTInfo
    {

        /// <summary>
        /// Created lazily by GetInstance; the accessor fields below belong to this one instance and
        /// are reused by every query.
        /// </summary>
        private static GetTInfo _instance;


        private MobileNetwork _mobileNetwork = new MobileNetwork();
        private WifiManager _wifiManage = new WifiManager();
        private LoraManager _loraManager = new LoraManager();
        private DAL.Player.Access.ReceiveCard.MonitorInfoDAL _monitorInfoDAL = new DAL.Player.Access.ReceiveCard.MonitorInfoDAL();



        private GetTInfo()
        { 
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static GetTInfo GetInstance()
        { 
            if (_instance == null)
            {
                _instance = new GetTInfo();
            }
            return _instance;
        }


        /// <summary>
        /// 获取各类信息
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public object GetManyInfo(string sn)
        {
            // Any exception from the sensor, LoRa, hardware or monitor queries makes the whole
            // result null, while a failure in the power counts only leaves powerCount at whatever
            // it reached.
            try
            {
                // The queries run one after another and each blocks on its own wait, so the total
                // time is the sum of the individual waits.
                var sensor = GetSensor(sn);
                var loraExsit = GetLoraExisted(sn);
                var hardWareExsit = GetHardwareExisted(sn);
                var monitor = GetMonitorInfo(sn);
                var powerCount = 0;
                try
                {
                    // Example: 2 local models and 3 function models give powerCount 5; if the
                    // second call throws, powerCount stays 2.
                    powerCount = Evtavo.Platform.Model.Bll.PowerBLL.PowerBLL.GetInstance().GetPowerLocalModelCount(sn);
                    powerCount += Evtavo.Platform.Model.Bll.PowerBLL.PowerBLL.GetInstance().GetFunctionModelCount(sn);
                }
                catch (Exception)
                {

                }
                // The booleans go into the object as their ToString text, so hardware, lora and
                // wifiOpen read "True" or "False".
                var wifiOpen = GetWifiEnabled(sn);

                // regionCount and monitorCount come from GetMonitorInfo, which returns at least
                // two elements on every path, so the index order here must match the
                // order used there.
                var obj = new
                {
                    UserKey = Evtavo.Platform.Global.GlobalVariable.UserKey,
                    TimeStamp = Evtavo.Platform.Global.GlobalVariable.TimeStamp,
                    powerCount = powerCount,
                    hardware = hardWareExsit.ToString(),
                    sensor = sensor,
                    lora = loraExsit.ToString(),
                    regionCount = monitor[1],
                    monitorCount = monitor[0],
                    wifiOpen = wifiOpen.ToString(),
                    sn = sn,
                };

                // The object is returned unserialized, and callers pass it on as a message
                // payload.
                return obj;
            }
            catch (Exception e)
            {        
                // A null result still reaches callers; SendTPublishInfoSelf sends it as it is.
                return null;
            }

        }

        /// <summary>
        /// Returns a JSON string holding the vendor of the first connected sensor and the
        /// FunctionId of each connected sensor. It returns null when the task call fails or has no
        /// SUPPORT_SENSOR_INFO entry.
        /// </summary>
        private string GetSensor(string sn)
        {
                var screen1 = ScreenProtoStore.GetInstance().GetScreen(sn);
                // The result is read only when it is non-null and IsSuccess is set, and the task
                // type string passed here must match the one filtered for below.
                var result2 = CommandT<SensorData>.TaskListExecute(screen1.Sn, (byte)28, "SUPPORT_SENSOR_INFO", "/terminal/core/v1/sensor/config", screen1.Ip, screen1.TerminalEntrancePortHttps, screen1.token, null, 100);
                if ((result2 != null) && result2.IsSuccess)
                {
                    var taskT2 = result2.TaskArray.FirstOrDefault(x => x.Type == "SUPPORT_SENSOR_INFO");

                    if (taskT2 != null)
                    {
                        // Where is lazy, so the filter runs again each time the sequence is
                        // enumerated below.
                        IEnumerable<SensorItem> connectedSensors = taskT2.Data.SensorInfos.Where(x=>x.Connected);

                        if (connectedSensors == null) { return null;}

                        // With no connected sensor, vendor is null and funs stays empty.
                        var vendor = connectedSensors.FirstOrDefault()?.Vendor.ToString();
                        string funs = "";
                        // Example: connected sensors with FunctionId 1 and 4 give "1,4,", keeping
                        // the trailing comma.
                        foreach (var sensorItem in connectedSensors)
                        {
                            funs += sensorItem.FunctionId.ToString() + ",";
                        }

                        dynamic reslut = new
                        {
                            sensorVendor=vendor,
                            sensorTypeInfo = funs
                        };

                        return JsonConvert.iJsonConvert.SerializeObject(reslut);
                     }
                }

            return null;
        }

        /// <summary>
        /// Returns true only when the wait succeeds and the success callback saw IsExisted set; a
        /// failed call, a failed wait or a false flag all give false.
        /// </summary>
        public bool GetHardwareExisted(string sn)
        {
            int Flag = 0;
            bool IsExisted = false;
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);

            _mobileNetwork.GetHardwareExisted(screen.Sn, GetHardwareExistedSuccessCall, GetHardwareExistedFailCall, screen.Ip, screen.TerminalEntrancePortHttps, screen.token, null);
            // Flag is captured by the local functions, so passing it by ref lets WaitForSomeFlag
            // see the increment made in whichever callback runs.
            bool success = WaitForFlag.WaitForSomeFlag(1, ref Flag);

            if (success && (IsExisted))
            {
                return IsExisted;

            }
            else
            {
                return false;
            }

            // Local functions declared after the return statements are still in scope for the
            // whole method, which is what lets them be passed as delegates above.
            void GetHardwareExistedSuccessCall(ResultInfo<HardwareExisted> r)
            {
                IsExisted = r.t.IsExisted;
                Flag++;
            }

            void GetHardwareExistedFailCall(ResultInfo<object> r)
            {
                IsExisted = false;
                Flag++;
            }
        }

        /// <summary>
        /// Uses the same call-and-wait pattern as GetHardwareExisted and returns the OpenState
        /// reported by the terminal, or false when the failure callback runs or the wait does not
        /// succeed.
        /// </summary>
        public bool GetWifiEnabled(string sn)
        {
            int Flag = 0;
            bool OpenState = false;
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);

            _wifiManage.GetWifiEnabled(screen.Sn, GetFinish, GetFailed, screen.Ip,
                       screen.TerminalEntrancePortHttps, screen.token, null);
            var success = WaitForFlag.WaitForSomeFlag(1, ref Flag);
            if (success)
            {
                return OpenState;
            }
            return false;

            void GetFinish(ResultInfo<WifiState> info)
            {
                OpenState = info.t.OpenState;
                ++Flag;
            }

            void GetFailed(ResultInfo<dynamic> info)
            {
                OpenState = false;
                ++Flag;
            }
        }

        /// <summary>
        /// LoRa counterpart of GetWifiEnabled: IsExisted becomes true only through the success
        /// callback.
        /// </summary>
        public bool GetLoraExisted(string sn)
        {
            int Flag = 0;
            bool IsExisted = false;
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);

            _loraManager.GetLoraExisted(screen.Sn, GetFinish, GetFailed, screen.Ip,
                       screen.TerminalEntrancePortHttps, screen.token, null);
            var success = WaitForFlag.WaitForSomeFlag(1, ref Flag);

            if (success)
            {
                return IsExisted;
            }
            return false;

            void GetFinish(ResultInfo<LoraInfo> info)
            {
                IsExisted = info.t.IsExisted;
                ++Flag;
            }

            void GetFailed(ResultInfo<dynamic> info)
            {
                IsExisted = false;
                ++Flag;
            }
        }

        /// <summary>
        /// 水晶led卡的信息
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public List<int> GetMonitorInfo(string sn)
        {
            // Returns [region count, monitor count]. When regions cannot be read, the wait fails
            // or anything throws, it returns [0, 0] instead.
            try
            {

                int Flag = 0;
                var res1 = new List<int>();

                var receiveCardRegion = GetReceiveCardRegionInfo(sn);
                if (receiveCardRegion == null)
                {
                    res1.Add(0);
                    return new List<int>() { 0, 0 };
                }
                // Example: 3 regions and a monitor result with 5 entries in ScreenMonitorData give
                // [3, 5].
                res1.Add(receiveCardRegion.ReceiveCardRegion.Count);

                // The region list fetched above is passed to the monitor query, so the two calls
                // must run in this order.
                _monitorInfoDAL.GetInfo(sn, receiveCardRegion, GetMonitorInfoSuccessCall, GetMonitorInfoFailCall, null);

                bool success = WaitForFlag.WaitForSomeFlag(1, ref Flag);

                if (success)
                {
                    // If the failure callback ran, res1 holds the region count followed by a
                    // monitor count of 0.
                    return res1;

                }
                else
                {
                    return new List<int>() { 0, 0 };
                }

                // A missing t or ScreenMonitorData makes Count throw, and the inner catch records
                // 0 so the list keeps two entries.
                void GetMonitorInfoSuccessCall(ResultInfo<Evtavo.Platform.DAL.Player.Access.ReceiveCard.MonitorInfo> r)
                {
                    try
                    {
                        try
                        {
                            res1.Add(r.t.ScreenMonitorData.Count);

                        }
                        catch (Exception)
                        {
                            res1.Add(0);
                        }
                    }
                    catch (Exception)
                    {
                        ;
                    }

                    // Flag is incremented outside the try blocks, so the increment happens even
                    // when reading the count failed.
                    Flag++;
                }

                void GetMonitorInfoFailCall(ResultInfo<object> r)
                {
                    res1.Add(0);

                    Flag++;
                }
            }
            catch (Exception)
            {
                return new List<int>() { 0, 0 };

            }

        }

        /// <summary>
        /// Copies each region's ConnectIndex and PortIndex from the terminal's answer into a
        /// ReceiveCardRegionInfo1. It returns null when the wait does not succeed or anything
        /// throws.
        /// </summary>
        private ReceiveCardRegionInfo1 GetReceiveCardRegionInfo(string sn)
        {
            try
            {

                int Flag = 0;
                var reslut = new ReceiveCardRegionInfo1();
                var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
                _monitorInfoDAL.GetReceiveCardRegionInfo(screen.Sn, GetSuccessCall, GetFailCall,
                       screen.Ip, screen.TerminalEntrancePortHttps,
                       screen.token, null);
                bool success = WaitForFlag.WaitForSomeFlag(1, ref Flag);

                if (success)
                {
                    return reslut;

                }
                else
                {
                    return null;
                }


                void GetSuccessCall(ResultInfo<ReceiveCardRegionInfo> r)
                {
                    try
                    {

                        // An exception while copying is swallowed and Flag is still incremented,
                        // so a successful wait can return a partly filled list.
                        foreach (var item in r.t.ReceiveCardRegion)
                        {
                            reslut.ReceiveCardRegion.Add(new ReceiveCardRegionModel1()
                            {
                                ConnectedIndex = item.ConnectIndex,
                                PortIndex = item.PortIndex
                            });
                        }
                    }
                    catch (Exception)
                    { ; }
                    Flag++;
                }

                void GetFailCall(ResultInfo<dynamic> r)
                {
                    // Clearing reslut here means a successful wait still returns null after a
                    // failed call, which GetMonitorInfo turns into [0, 0].
                    reslut = null;
                    Flag++;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Flattens every widget of each scene, both those placed directly on the page and those
        /// inside widget containers, into one record per widget with its source URL and type.
        /// </summary>
        public List<object> GetPlaylistModel(string sn, PlayListData playListData)
        {
            try
            {
                var reslust = new List<object>();
                var lst = new List<WidgetData>();
                foreach (var sceneItem in playListData.sceneItems)
                {
                    lst.AddRange(sceneItem.page.widgets);
                    foreach (var item in sceneItem.page.widgetContainers)
                    {
                        lst.AddRange(item.contents.Widgets);
                    }
                }

                foreach (var item in lst)
                {
                    // Enum.Parse throws on a type name not in MediaTypeEnum; the catch below then
                    // returns null for the whole playlist, not just for that widget.
                    var mediaType = (MediaTypeEnum)Enum.Parse(typeof(MediaTypeEnum), item.type);
                    var filesize = item.filesize;
                    // Only the five listed media types keep their file size, and any other type is
                    // reported with filesize 0.
                    switch (mediaType)
                    {
                        case MediaTypeEnum.VIDEO:
                        case MediaTypeEnum.PICTURE:
                        case MediaTypeEnum.RICH_TEXT:
                        case MediaTypeEnum.HTML:
                        case MediaTypeEnum.STREAM_VIDEO:

                            break;
                        default:
                            filesize = 0;
                            break;
                    }
                    reslust.Add(new
                    {
                        UserKey = Evtavo.Platform.Global.GlobalVariable.UserKey,
                        TimeStamp = Evtavo.Platform.Global.GlobalVariable.TimeStamp,
                        sn = sn,
                        filesize = filesize,
                        url = item.originalDataSource,
                        type = item.type
                    });
                }

                return reslust;
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
