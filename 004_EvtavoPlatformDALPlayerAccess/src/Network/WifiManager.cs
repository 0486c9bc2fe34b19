using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.DAL.Player.Access.PickerReceiver;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.DAL.Player.Access.Model;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    /// <summary>
    /// Wifi管理
    /// </summary>
    public class WifiManager : IWifiManager
    {
        #region data

        /// <summary>
        /// Wire form of the Wi-Fi switch: "state" carries 1 for on and 0 for off.
        /// </summary>
        [DataContract]
        private class WifiStateData
        {
            [DataMember(Name = "state")]
            public int State { get; set; }
            public WifiStateData(int nEnable)
            {
                State = nEnable;
            }
        }

        /// <summary>
        /// A scan reply nests its access points under "result"; the list starts empty, so a missing
        /// field still yields an empty list.
        /// </summary>
        [DataContract]
        private class WifiDescriptionList
        {
            List<WifiDescription> _wifiList = new List<WifiDescription>();
            /// <summary>
            /// The property is get-only, so filling it depends on the serializer reusing the
            /// pre-built list.
            /// </summary>
            [DataMember(Name = "result")]
            public List<WifiDescription> WifiList => _wifiList;
        }

        /// <summary>
        /// Connect payload; the password goes out exactly as given.
        /// </summary>
        [DataContract]
        private class ConnWifiData
        {
            [DataMember(Name = "ssid")]
            public string Ssid { get; set; }
            [DataMember(Name = "password")]
            public string Password { get; set; }

            public ConnWifiData(string ssid, string password)
            {
                Ssid = ssid;
                Password = password;
            }
        }

        /// <summary>
        /// Payload carrying only an SSID, shared by Disconnect and Forget.
        /// </summary>
        [DataContract]
        private class WifissidData
        {
            [DataMember(Name = "ssid")]
            public string Ssid { get; set; }

            public WifissidData(string ssid)
            {
                Ssid = ssid;
            }
        }
        #endregion

        /// <summary>
        /// The sn most recently seen by AddSuccess, which monitor updates report; a later monitor
        /// on another device replaces it.
        /// </summary>
        string _sn;
        /// <summary>
        /// 获取wifi开关状态
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetWifiEnabled(string sn, Action<ResultInfo<WifiState>> onSuccess,
                                       Action<ResultInfo<Object>> onError, object obj=null)
        {
            // Each error path builds its own error object, so async and no-session failures never
            // share state.
            ResultInfo<object> error = null;

            ObjectRequest<object, WifiStateData> newTodoRequest = new ObjectRequest<object, WifiStateData>
                (
                    RequestObject.Wifi, RequestCommand.Get, WifiAction.WIFI_STATE, 0, null,
                    (WifiStateData o, int c) =>
                    {
                        WifiStateData rules = o;

                        if (rules != null)
                        {
                            // Only the value 1 counts as open; any other state maps to OpenState =
                            // false.
                            bool ret = rules.State == 1;
                            ResultInfo<WifiState> result = new ResultInfo<WifiState>()
                            {
                                t = new WifiState() { OpenState = ret },
                                obj = obj,
                                Sn = sn
                            };
                            // onSuccess is called without a null check here, so callers must pass
                            // one. A null reply calls neither callback.
                            onSuccess(result);
                        }
                    },
                    (ErrorResult description, int errorCode) =>
                    {
                        error = new ResultInfo<object>()
                        {
                            t = null,
                            obj = obj,
                            Sn = sn,
                            ErrorCode = errorCode
                        };

                        if (description != null)
                        {
                            error.Description = description.errorDiscription;//异常信息

                        }
                        if (onError != null)
                        {
                            onError(error);
                        }
                    }
                );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                error = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "GetWifiEnabled() no session.",
                };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
        /// <summary>
        /// 设置wifi开关状态
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="enable"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest SetWifiEnabled(string sn, bool enable, Action<ResultInfo<Object>> onSuccess,
                           Action<ResultInfo<Object>> onError, object obj = null)
        {
            // The bool is turned into the 1/0 form that GetWifiEnabled reads back.
            int nEnable = enable ? 1 : 0;
            WifiStateData data = new WifiStateData(nEnable);
            ResultInfo<Object> result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            ObjectRequest<WifiStateData, object> newTodoRequest = new ObjectRequest<WifiStateData, object>
                (
                    RequestObject.Wifi, RequestCommand.Set, WifiAction.WIFI_STATE, 0, data,
                    (object o, int c) =>
                    {
                        if (onSuccess != null)
                        {
                            onSuccess(result);
                        }
                    },
                    (ErrorResult description, int errorCode) =>
                    {
                        result.ErrorCode = errorCode;

                        if (description != null)
                        {
                            result.Description = description.errorDiscription;//异常信息

                        }
                        if (onError != null)
                        {
                            onError(result);
                        }
                    }
                );

            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "SetWifiEnabled() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }

        }
        /// <summary>
        /// 搜索WiFi
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetWifiList(string sn, Action<ResultInfo<List<WifiDescription>>> onSuccess,
               Action<ResultInfo<Object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            ObjectRequest<object, WifiDescriptionList> newTodoRequest = new ObjectRequest<object, WifiDescriptionList>
                (
                RequestObject.Wifi, RequestCommand.Get, WifiAction.WIFI_SCANRESULT, 0, null,
                (WifiDescriptionList o, int c) =>
                {
                    WifiDescriptionList rules = o;
                    // A null reply is dropped without any callback. A present reply with an empty
                    // list still reaches onSuccess.
                    if (rules == null)
                    {
                        return;
                    }

                    // The list is handed over by reference, not copied.
                    ResultInfo<List<WifiDescription>> result = new ResultInfo<List<WifiDescription>>()
                    {
                        t = rules.WifiList,
                        obj = obj,
                        Sn = sn

                    };
                    if (onSuccess != null)
                    {
                        onSuccess(result);
                    }
                },
                (ErrorResult description, int errorCode) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                }
                );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                error = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "GetWifiList() no session.",
                };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
        /// <summary>
        /// 连接WiFi接入点
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="ssid"></param>
        /// <param name="password"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest TryConnect(string sn, string ssid, string password, Action<ResultInfo<Object>> onSuccess,
              Action<ResultInfo<Object>> onError, object obj = null)
        {
            // Set, not Get, with WIFI_CONNECT; success here only means the request was answered.
            ConnWifiData connWifiData = new ConnWifiData(ssid, password);
            ResultInfo<Object> result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            ObjectRequest<ConnWifiData, object> newTodoRequest = new ObjectRequest<ConnWifiData, object>
                (
                RequestObject.Wifi, RequestCommand.Set, WifiAction.WIFI_CONNECT, 0, connWifiData,
                (object o, int c) =>
                {
                    if (onSuccess != null)
                    {
                        onSuccess(result);
                    }
                },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(result);
                    }
                }
            );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "TryConnect() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }
        /// <summary>
        /// 断开wifi连接
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="ssid"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest Disconnect(string sn, string ssid, Action<ResultInfo<Object>> onSuccess,
                  Action<ResultInfo<Object>> onError, object obj = null)
        {
            WifissidData wifisidData = new WifissidData(ssid);
            ResultInfo<Object> result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            ObjectRequest<WifissidData, object> newTodoRequest = new ObjectRequest<WifissidData, object>
                (
                RequestObject.Wifi, RequestCommand.Set, WifiAction.WIFI_DISCONNECT, 0, wifisidData,
                (object o, int c) =>
                {
                    if (onSuccess != null)
                    {
                        onSuccess(result);
                    }
                },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(result);
                    }
                }
            );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "Disconnect() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }
        /// <summary>
        /// 忘记WiFi接入点
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="ssid"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest Forget(string sn, string ssid, Action<ResultInfo<Object>> onSuccess,
                           Action<ResultInfo<Object>> onError, object obj = null)
        {
            WifissidData wifisidData = new WifissidData(ssid);
            ResultInfo<Object> result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            ObjectRequest<WifissidData, object> newTodoRequest = new ObjectRequest<WifissidData, object>
                (
                RequestObject.Wifi, RequestCommand.Set, WifiAction.WIFI_FORGET_NETWORK, 0, wifisidData,
                (object o, int c) =>
                {
                    if (onSuccess != null)
                    {
                        onSuccess(result);
                    }
                },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(result);
                    }
                }
            );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "Forget() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }
        /// <summary>
        /// 修改AP实例
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="account"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest ModifyWifiApAccount(string sn, WifiApDescription account, Action<ResultInfo<Object>> onSuccess,
                  Action<ResultInfo<Object>> onError, object obj = null)
        {
            ResultInfo<Object> result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };
            // The hotspot is written with RequestCommand.Add on the same WIFIAP_ACCOUNT action
            // that GetWifiApAccount reads.
            ObjectRequest<WifiApDescription, object> newTodoRequest = new ObjectRequest<WifiApDescription, object>
                (
                RequestObject.WifiAp, RequestCommand.Add, WifiApAction.WIFIAP_ACCOUNT, 0, account,
                (object o, int c) =>
                {
                    if (onSuccess != null)
                    {
                        onSuccess(result);
                    }
                },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(result);
                    }
                }
            );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "ModifyWifiApAccount() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }
        /// <summary>
        /// 获取AP实例
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest GetWifiApAccount(string sn, Action<ResultInfo<WifiApDescription>> onSuccess,
                   Action<ResultInfo<Object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            ObjectRequest<object, WifiApDescription> newTodoRequest = new ObjectRequest<object, WifiApDescription>
                (
                RequestObject.WifiAp, RequestCommand.Get, WifiApAction.WIFIAP_ACCOUNT, 0, null,
                (WifiApDescription o, int c) =>
                {
                    WifiApDescription rules = o;
                    // As with the other getters, a null hotspot reply calls no callback.
                    if (rules == null)
                    {
                        return;
                    }

                    ResultInfo<WifiApDescription> result = new ResultInfo<WifiApDescription>()
                    {
                        t = rules,
                        obj = obj,
                        Sn = sn

                    };
                    if (onSuccess != null)
                    {
                        onSuccess(result);
                    }
                },
                (ErrorResult description, int errorCode) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;//异常信息

                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                }
                );
            RequestQueue operateQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (operateQueue != null)
            {
                operateQueue.Add(newTodoRequest);
                return newTodoRequest;
            }
            else
            {
                error = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "GetWifiApAccount() no session."
                };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
        /// <summary>
        /// Monitor state lives on the instance, so one WifiManager watches one device at a time; a
        /// new call replaces the callbacks.
        /// </summary>
        Pickerreceiver _picker = null;
        /// <summary>
        /// The list is reused: it is cleared each call, so only the newest picker description is
        /// sent.
        /// </summary>
        List<PickerDiscription> pickerList = new List<PickerDiscription>();
        Action<ResultInfo<List<WifiDescription>>> _monitorSuccess = null;
        Action<ResultInfo<Object>> _monitorError = null;
        /// <summary>
        /// Registers a persistent WIFI_STATE_CHANGED picker on the device, then, once that
        /// succeeds, opens an auto-post channel for list updates.
        /// </summary>
        public void MonitorWifiList(string sn,  Action<ResultInfo<List<WifiDescription>>> onSuccess, Action<ResultInfo<Object>> onError, object obj)
        {
            _monitorSuccess = onSuccess;
            _monitorError = onError;
            ReceiverDiscription receiverDescription = new ReceiverDiscription()
            {
                Destination = OutputDestination.TCP_NET_WORK,
                IsPersistent = true
            };
            // 1000 is passed as given to the picker; its meaning is set by PickerDiscription.
            PickerDiscription pickerDescription = new PickerDiscription(
            PickerType.WIFI_STATE_CHANGED,
            PickActionType.AUTO,
            1000,
                new List<ReceiverDiscription>() { receiverDescription });
            pickerList.Clear();
            pickerList.Add(pickerDescription);
            // The Pickerreceiver is created once and reused for later monitor calls.
            if (_picker == null)
            {
                _picker = new Pickerreceiver();
            }
            _picker.Add(sn, pickerList, AddSuccess, AddError, obj);
        }
        void AddError(ResultInfo<Object> obj)
        {
            // No null check, so MonitorWifiList must have had a non-null onError.
            _monitorError(obj);//异常回调
        }

        PostChannelCreator _channelCreater = null;
        PostChannel _channel = null;
        Object _obj =null;
        void AddSuccess(ResultInfo<Object> obj)
        {
            // The channel creator is created once; each successful add replaces the previous
            // auto-post channel.
            if (_channelCreater == null)
            {
                _channelCreater = new PostChannelCreator();
            }
            // The caller's obj and sn are stored so later pushed updates can be tagged with them.
            if (_channel != null)
            {
                DestroyMonitor(_sn, _channel);
            }
            _obj = obj.obj;
            _sn = obj.Sn;
            // Pushes on 0x301 for this sn are decoded as a Wi-Fi list and sent to onUpDate.
            _channel = _channelCreater.CreateAutoPost<ResultInfo<WifiDescriptionList>>(obj.Sn, LoginType.BizLogic, 0x301, onUpDate);
        }

        void onUpDate(ResultInfo<WifiDescriptionList> obj)
        {
            // Assumes every push carries a body; a null t would throw here, and onSuccess must be
            // non-null.
            _monitorSuccess(new ResultInfo<List<WifiDescription>>() { t = obj.t.WifiList, obj = _obj, Sn = _sn });
        }
        /// <summary>
        /// A null channel means the current monitor channel. Returns false when there is no channel
        /// or no post queue exists for this sn; otherwise it returns what DestroyChannel reports.
        /// </summary>
        public bool DestroyMonitor(string sn, PostChannel channel)
        {
            if (channel == null)
            {
                channel = _channel;
            }
            if (channel != null)
            {
                PostQueue queue = CommonUtils.FetchPostQueueBy(sn, LoginType.BizLogic);
                if (queue != null)
                {
                    if (channel == _channel)
                    {
                        _channel = null;
                    }
                    return queue.DestroyChannel(channel);
                }
            }

            return false;
        }

        #region 网关形式（16674 走网关 /terminal/core/v1/wifi/*，其他端口走上面的 TCP 19/17 命令）
        private class WifiConnectData
        {
            public string ssid;
            public string password;
            public bool hiddenSSID;
            public string security;
        }

        public IRequest GetWifiEnabled(string sn, Action<ResultInfo<WifiState>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetWifiEnabled(sn, onSuccess, onError, obj);
            return TerminalRequest.Send<object, WifiStateData>(sn, RequestObject.Wifi, RequestCommand.Get, WifiAction.WIFI_STATE, "GET", Gateway.Url.nvGetWifiEnabled, null,
                r => onSuccess?.Invoke(new ResultInfo<WifiState>() { t = new WifiState() { OpenState = r.t != null && r.t.State == 1 }, obj = obj, Sn = sn }), onError, obj, ip, port, token);
        }

        public IRequest SetWifiEnabled(string sn, bool enable, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetWifiEnabled(sn, enable, onSuccess, onError, obj);
            return TerminalRequest.Send<WifiStateData, object>(sn, RequestObject.Wifi, RequestCommand.Set, WifiAction.WIFI_STATE, "PUT", Gateway.Url.nvSetWifiEnabled, new WifiStateData(enable ? 1 : 0), onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetWifiList(string sn, Action<ResultInfo<List<WifiDescription>>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetWifiList(sn, onSuccess, onError, obj);
            return TerminalRequest.Send<object, WifiDescriptionList>(sn, RequestObject.Wifi, RequestCommand.Get, WifiAction.WIFI_SCANRESULT, "GET", Gateway.Url.nvGetWifiList, null,
                r => onSuccess?.Invoke(new ResultInfo<List<WifiDescription>>() { t = r.t?.WifiList, obj = obj, Sn = sn }), onError, obj, ip, port, token);
        }

        public IRequest GetWifiApAccount(string sn, Action<ResultInfo<WifiApDescription>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetWifiApAccount(sn, onSuccess, onError, obj);
            return TerminalRequest.Send<object, WifiApDescription>(sn, RequestObject.WifiAp, RequestCommand.Get, WifiApAction.WIFIAP_ACCOUNT, "GET", Gateway.Url.nvGetAPNetwork, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest ModifyWifiApAccount(string sn, WifiApDescription account, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return ModifyWifiApAccount(sn, account, onSuccess, onError, obj);
            return TerminalRequest.Send<WifiApDescription, object>(sn, RequestObject.WifiAp, RequestCommand.Add, WifiApAction.WIFIAP_ACCOUNT, "PUT", Gateway.Url.nvSetAPNetwork, account, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 连接 WiFi（含隐藏 SSID 与加密方式）：TCP 19/4/3，网关 POST /terminal/core/v1/wifi/station/connect
        /// </summary>
        public IRequest TryConnect(string sn, string ssid, string password, bool hiddenSSID, string security, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            var data = new WifiConnectData() { ssid = ssid, password = password, hiddenSSID = hiddenSSID, security = security };
            return TerminalRequest.Send<WifiConnectData, object>(sn, RequestObject.Wifi, RequestCommand.Set, WifiAction.WIFI_CONNECT, "POST", Gateway.Url.nvConnectWifiNetwork, data, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest Disconnect(string sn, string ssid, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return Disconnect(sn, ssid, onSuccess, onError, obj);
            return TerminalRequest.Send<WifissidData, object>(sn, RequestObject.Wifi, RequestCommand.Set, WifiAction.WIFI_DISCONNECT, "POST", Gateway.Url.nvDisconnectWifiNetwork, new WifissidData(ssid), onSuccess, onError, obj, ip, port, token);
        }

        public IRequest Forget(string sn, string ssid, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return Forget(sn, ssid, onSuccess, onError, obj);
            return TerminalRequest.Send<WifissidData, object>(sn, RequestObject.Wifi, RequestCommand.Set, WifiAction.WIFI_FORGET_NETWORK, "POST", Gateway.Url.nvSendForgetWifiCommand, new WifissidData(ssid), onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 监视 WiFi 列表：登记采集器后在 0x301 开推送通道，每次推送以（列表, 通道, sn）回调；通道交给 DestroyMonitor 关闭。
        /// </summary>
        public void MonitorWifiList(string sn, Action<List<WifiDescription>, PostChannel, string> onUpdate)
        {
            ReceiverDiscription receiverDescription = new ReceiverDiscription() { Destination = OutputDestination.TCP_NET_WORK, IsPersistent = true };
            PickerDiscription pickerDescription = new PickerDiscription(PickerType.WIFI_STATE_CHANGED, PickActionType.AUTO, 1000, new List<ReceiverDiscription>() { receiverDescription });
            new Pickerreceiver().Add(sn, new List<PickerDiscription>() { pickerDescription }, added =>
            {
                PostChannel channel = null;
                channel = new PostChannelCreator().CreateAutoPost<ResultInfo<WifiDescriptionList>>(sn, LoginType.BizLogic, Contract.WHAT_WIFI_STATE_CHANGE,
                    r => onUpdate?.Invoke(r.t?.WifiList, channel, sn));
            }, null);
        }

        /// <summary>
        /// 添加（保存）WiFi 账户：TCP 19/2/7
        /// </summary>
        public IRequest AddWifiAccount(string sn, WifiAccountInfo account, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, object obj = null)
        {
            return TerminalRequest.Send<WifiAccountInfo, object>(sn, RequestObject.Wifi, RequestCommand.Add, 7, "POST", "", account, onSuccess, onError, obj, "", -1, "");
        }

        /// <summary>
        /// WiFi 的 IP 配置：TCP 19/5/8 读、19/4/8 设
        /// </summary>
        public IRequest GetWifiIPConfig(string sn, Action<ResultInfo<WifiIPConfigInfo>> onSuccess, Action<ResultInfo<Object>> onError, object obj = null)
        {
            return TerminalRequest.Send<object, WifiIPConfigInfo>(sn, RequestObject.Wifi, RequestCommand.Get, 8, "GET", "", null, onSuccess, onError, obj, "", -1, "");
        }

        public IRequest SetWifiIPConfig(string sn, WifiIPConfigInfo config, Action<ResultInfo<Object>> onSuccess, Action<ResultInfo<Object>> onError, object obj = null)
        {
            return TerminalRequest.Send<WifiIPConfigInfo, object>(sn, RequestObject.Wifi, RequestCommand.Set, 8, "PUT", "", config, onSuccess, onError, obj, "", -1, "");
        }
        #endregion
    }
}
