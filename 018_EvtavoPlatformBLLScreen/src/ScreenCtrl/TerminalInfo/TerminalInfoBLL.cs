/*
 * Gathers terminal details through DAL classes that answer by callback. The calling thread then
 * blocks, checking completion flags once a second for up to ten seconds per phase. Connection
 * details (IP, HTTPS port, token) come from ScreenProtoStore by serial number. Callbacks write
 * into model objects held in fields and set the flags, so all state is per instance and a second
 * call on the same instance reuses it. GetTerminalInfoExt runs in two phases: first it waits for
 * receive-card region info, then for card versions and the network type together.
 */
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.Model;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.DAL.Player.Access.ReceiveCard;
using Evtavo.Platform.DAL.Player.Access.Version;
using System;
using System.Collections.Generic;
using System.Threading;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo
{
    public class TerminalInfoBLL
    {
        private TerminalBLLInfo _model;
        private TerminalInfoExtr _modelExtr;

        /// <summary>
        /// GetSoftwareVersionOnSuccess matches reply entries against these exact package names.
        /// </summary>
        private const string SCREENPKGNAME = "nova.priv.terminal.screen";
        private const string HARDWAREPKGNAME = "nova.priv.terminal.hw";
        private const string PLAYERPKGNAME = "nova.priv.terminal.player";
        private const string TRACEPKGNAME = "nova.priv.terminal.trace";

        /// <summary>
        /// Success and error callbacks both set these flags, so the wait loop ends early either
        /// way.
        /// </summary>
        private bool _isSoftwareReadComplete = false;
        private bool _isFirmwareReadComplete = false;
        /// <summary>
        /// These are invoked only from the error callbacks, with false. The success paths never
        /// call them.
        /// </summary>
        private Action<bool> _onGetSVResult;
        private Action<bool> _onGetFVResult;

        private bool _isReceiveCardRegionInfoComplete = false;
        private bool _isReceivescreenMonitorDataComplete = false;
        private bool _isGetNetworkTypeComplete = false;
        /// <summary>
        /// This starts at -1 and is kept between calls. If GetDeviceModelId gets no value, it
        /// returns the last stored one, or -1 the first time.
        /// </summary>
        private int _modelId = -1;

        //获取终端的基本属性：包含设备固件版本，软件版本等
        public void GetTerminalInfo(TerminalBLLInfo model, Action<bool> onSVResult, Action<bool> onFVResult)
        {

            // The callbacks and target model are stored before the requests start, because the
            // success and error handlers read these fields.
            _onGetSVResult = onSVResult;
            _onGetFVResult = onFVResult;
            _model = model;
            _isFirmwareReadComplete = false;
            _isSoftwareReadComplete = false;
            List<string> PkgList = new List<string>();
            PkgList.Add(SCREENPKGNAME);
            PkgList.Add(HARDWAREPKGNAME);
            PkgList.Add(PLAYERPKGNAME);
            PkgList.Add(TRACEPKGNAME);

            VersionManager vm = new VersionManager();
            // GetScreen must find a record for model.Sn. A null result throws on proto.Ip in the
            // next line.
            Evtavo.Platform.BLL.Screen.ScreenProtoModel proto = Evtavo.Platform.BLL.Screen.ScreenProtoStore.GetInstance().GetScreen(model.Sn);

            // Both requests are issued before the wait loop, so their replies are awaited
            // together.
            vm.GetFirmwareVersion(model.Sn, GetFirmwareVersiOnonSuccess, GetFirmwareVersionOnError,null,proto.Ip, proto.TerminalEntrancePortHttps, proto.token);
            vm.GetSoftwareVersion(model.Sn, PkgList, GetSoftwareVersionOnSuccess, GetSoftwareVersionOnError,null, proto.Ip, proto.TerminalEntrancePortHttps, proto.token);

            //这里需要等待这两个接口的返回结果
            for (int i = 0; i < 10; i++)
            {
                // The sleep comes before the check, so even an instant reply costs at least one
                // second. The worst case is about ten seconds, after which the method returns with
                // no sign of whether data arrived.
                Thread.Sleep(1000);
                if (_isFirmwareReadComplete && _isSoftwareReadComplete)
                {
                    break;
                }
            }
        }

        //获取终端的基本属性：包含设备固件版本，软件版本等
        public void GetTerminalInfoExt(TerminalInfoExtr modelExtr, Action<bool> onSVResult, Action<bool> onFVResult)
        {

            _modelExtr = modelExtr;

            //获取详细的监控信息
            //查询终端的每张卡的fpga，mcu版本信息
            MonitorInfoDAL _monitorInfoDAL = new MonitorInfoDAL();
            // The flag is reset before the request so that a previous call's completion cannot end
            // this wait.
            _isReceiveCardRegionInfoComplete = false;
            Evtavo.Platform.BLL.Screen.ScreenProtoModel proto = Evtavo.Platform.BLL.Screen.ScreenProtoStore.GetInstance().GetScreen(_modelExtr.Sn);

            _monitorInfoDAL.GetReceiveCardRegionInfo(proto.Sn, GetReceiveCardRegionInfoOnSuccess, GetReceiveCardRegionInfoOnError,
                 proto.Ip, proto.TerminalEntrancePortHttps, proto.token);

            int i = 0;
            for (; i < 10; i++)
            {
                Thread.Sleep(1000);
                if (_isReceiveCardRegionInfoComplete)
                {
                    break;
                }
            }

            _isGetNetworkTypeComplete = false;
            _isReceivescreenMonitorDataComplete = false;

            // Card versions are queried only when region info exists with at least one region.
            // Otherwise the flag is preset to true, so the second wait depends only on the network
            // type.
            if (_receiveCardRegionInfo != null && _receiveCardRegionInfo.ReceiveCardRegion.Count != 0)
            {
                _monitorInfoDAL.GetInfo(_modelExtr.Sn, _receiveCardRegionInfo, GetCardInfoOnSuccess, GetCardInfoOnError);
            }
            else
            {
                //没有接收卡信息
                _isReceivescreenMonitorDataComplete = true;
            }

            //获取手机网络链接方式
            Ethernet eth = new Ethernet();
            // The network type is requested after the card query and is awaited in the same loop
            // below.
            eth.GetNetworkTcpType(_modelExtr.Sn, GetNetworkTypeOnSuccess, GetNetworkTypeOnError, proto.Ip, proto.TerminalEntrancePortHttps, proto.token);

            // This second wait can also take up to ten seconds, so the method may block for about
            // twenty seconds in total.
            i = 0;
            for (; i < 10; i++)
            {
                Thread.Sleep(1000);
                if (_isReceivescreenMonitorDataComplete && _isGetNetworkTypeComplete)
                {
                    break;
                }
            }
        }

        public void GetDeviceModelId(Evtavo.Platform.BLL.Screen.ScreenProtoModel model,out int modleId)
        {
            int Flag = 0;
            VersionManager vm = new VersionManager();
            // Both callbacks increment Flag, and WaitForFlag.WaitForSomeFlag waits on it. If
            // Convert.ToInt32 throws, Flag is not incremented, so the wait ends only by its own
            // limit.
            vm.GetDeviceInfo(model.Sn, (obj =>
            {
                try
                {
                    _modelId = Convert.ToInt32(obj.t.Productinfo.modelId);
                    Flag++;
                }
                catch (Exception exception)
                {
                    // A failed conversion is only logged, and _modelId keeps its previous value.
                    FileManager.WriteToFileAppend(DataUtil.SearchLogPath, model.Sn +
                        " GetDeviceModelId Exception " + exception.Message + "\n" + exception.StackTrace);
                }
            }), (obj =>
            {
                Flag++;
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("{0} GetDeviceModelId error {1} {2}", model.Sn, obj.ErrorCode, obj.Description));
            }), model.Ip, model.TerminalEntrancePortHttps, model.token);
            WaitForFlag.WaitForSomeFlag(1, ref Flag, 100, 100);
            // This may be a value from an earlier call, or -1, when no model id arrived this time.
            modleId = _modelId;
        }

        private ReceiveCardRegionInfo _receiveCardRegionInfo;
        private void GetReceiveCardRegionInfoOnSuccess(ResultInfo<ReceiveCardRegionInfo> obj)
        {
            _receiveCardRegionInfo = obj.t;
            _isReceiveCardRegionInfoComplete = true;
        }



        /// <summary>
        /// An error only ends the wait. _receiveCardRegionInfo keeps whatever it held before.
        /// </summary>
        private void GetReceiveCardRegionInfoOnError(ResultInfo<dynamic> obj)
        {
            _isReceiveCardRegionInfoComplete = true;
        }


        private void GetCardInfoOnSuccess(ResultInfo<MonitorInfo> obj)
        {
            MonitorInfo monitorInfo = obj.t;
            // The lists are replaced, not appended to. Entries follow the order of
            // ScreenMonitorData, so index i of both lists describes the same card.
            _modelExtr.RcFpgaVersion = new List<string>();
            _modelExtr.RcMcuVersion = new List<string>();
            foreach (var item in monitorInfo.ScreenMonitorData)
            {
                _modelExtr.RcFpgaVersion.Add(item.ReceiveCardMonitorInfo.fpgaVersion);
                _modelExtr.RcMcuVersion.Add(item.ReceiveCardMonitorInfo.mcuVersion);
            }
            _isReceivescreenMonitorDataComplete = true;

        }

        private void GetCardInfoOnError(ResultInfo<dynamic> obj)
        {
            _isReceivescreenMonitorDataComplete = true;
           
        }

        private void GetNetworkTypeOnSuccess(ResultInfo<NetworkType> obj)
        {
            NetworkType networkType = obj.t;
            // Codes 1 to 4 and -1 map to fixed labels, for example 4 to the wired label. Any other
            // code leaves networkType unchanged.
            if (networkType.Type == 1)
            {
                _modelExtr.networkType = "AP连接";
            }
            if (networkType.Type == 2)
            {
                _modelExtr.networkType = "STA连接";
            }
            if (networkType.Type == 3)
            {
                _modelExtr.networkType = "USB直连";
            }
            if (networkType.Type == 4)
            {
                _modelExtr.networkType = "有线";
            }
            if (networkType.Type == -1)
            {
                _modelExtr.networkType = "未知";
            }
            _isGetNetworkTypeComplete = true;
        }


        private void GetNetworkTypeOnError(ResultInfo<dynamic> obj)
        {
            _isGetNetworkTypeComplete = true;
        }

        /// <summary>
        /// Entries with other package names are ignored. Listed packages absent from the reply keep
        /// their earlier values in the model.
        /// </summary>
        private void GetSoftwareVersionOnSuccess(ResultInfo<List<SoftwareVersionInfo>> obj)
        {
            List<SoftwareVersionInfo> pkginfoList = obj.t;
            foreach (SoftwareVersionInfo item in pkginfoList)
            {
                string version = item.Version;


                switch (item.PackageName)
                {
                    case SCREENPKGNAME:
                        _model.ScreenMgmtSoftwareVersion = version;
                        break;
                    case HARDWAREPKGNAME:
                        _model.HardwareMgmtSoftwareVersion = version;
                        break;
                    case PLAYERPKGNAME:
                        _model.PlayMgmtSoftwareVersion = version;
                        break;
                    case TRACEPKGNAME:
                        _model.LogMgmtSoftwareVersion = version;
                        break;
                    default:
                        break;
                }
            }

            _isSoftwareReadComplete = true;
        }

        private void GetSoftwareVersionOnError(ResultInfo<dynamic> obj)
        {
            // The flag is set before the callback, so the wait loop can end even if the callback
            // throws.
            _isSoftwareReadComplete = true;
            if (_onGetSVResult != null)
            {
                _onGetSVResult(false);
            }
        }

        private void GetFirmwareVersiOnonSuccess(ResultInfo<FirmwareVersionInfo> obj)
        {
            FirmwareVersionInfo info = obj.t;
       
            // ProductName must not be null here, because CompareTo below would throw before
            // _isFirmwareReadComplete is set, and the caller would then wait the full ten seconds.
            _model.ProductName = info.ProductName;
            _model.RegistAddress = info.RegisterAddress;
            _model.SoftwareVersion = info.TerminalMainVersion;
            _model.SystemVersion = info.SystemVersion;
            _model.AndroidVersion = info.AndroidVersion;
            _model.McuVersion = info.McuVersion;

            _model.WlanMac = info.WlanMac;

            // An exact comparison against four names decides IsNS2KDevice. Any other name,
            // including a differently cased one, gives false.
            if ((_model.ProductName.CompareTo("NS2K-40H") == 0) || (_model.ProductName.CompareTo("NS2K-40M") == 0)
                || (_model.ProductName.CompareTo("EMP200-40H") == 0) || (_model.ProductName.CompareTo("EMP200-40M") == 0))
            {
                _model.IsNS2KDevice = true;
            }
            else
            {
                _model.IsNS2KDevice = false;
            }

            // A null MAC disables the MAC display and leaves Mac and WiredMac untouched. Otherwise
            // both receive the same value.
            if (info.Mac == null)
            {
                _model.IsMacEnabled = false;
            }
            else
            {
                _model.IsMacEnabled = true;
                _model.Mac = info.Mac;
                _model.WiredMac = info.Mac;
            }

            // Both null and "" hide the FPGA row. The FpgaVersion property is updated only when a
            // value is present.
            if (info.FpgaVersion == null || info.FpgaVersion == "")
            {
                _model.IsFpgaDisplay = false;
            }
            else
            {
                _model.IsFpgaDisplay = true;
                _model.FpgaVersion = info.FpgaVersion;
            }

            _isFirmwareReadComplete = true;
        }

        private void GetFirmwareVersionOnError(ResultInfo<dynamic> obj)
        {
            // As with software errors, the flag comes first and the failure callback second.
            _isFirmwareReadComplete = true;
            if (_onGetFVResult != null)
            {
                _onGetFVResult(false);
            }
        }

        private void GetFirmwareMenoryOnSuccess(ResultInfo<dynamic> obj)
        {
            var menory = obj.t;

        }

        private void GetFirmwareMenoryOnError(ResultInfo<dynamic> obj)
        {

        }
    }
}
