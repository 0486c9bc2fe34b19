/*
 * Defines the serialized shapes of a terminal's Ethernet settings and the Ethernet class that
 * reads and writes them for the terminal identified by sn. Each TCP call builds an ObjectRequest
 * with command 34, using subcommand 5 to read and subcommand 4 to write. The port list is wrapped
 * in the private EthernetListData so it travels under the "ethernets" key, and the request is
 * added to the queue that the main business session manager holds for that sn. Results come back
 * only through the onSuccess or onError callbacks, each carrying sn and the caller's obj. The
 * overloads taking ip, port and token use TerminalRequest.Send when port equals the gateway port
 * constant, and otherwise fall back to the TCP overloads.
 */
using System;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    #region 网口配置

    /// <summary>
    /// Address pair serialized as "ip" then "mask". Both are plain strings, and no address format
    /// is checked here.
    /// </summary>
    [DataContract]
    public class IPAndMask
    {
        [DataMemberAttribute(Name = "ip", Order = 1)]
        public string IP
        {
            get;
            set;
        }

        [DataMemberAttribute(Name = "mask", Order = 2)]
        public string Subnetmask
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 网口的IP与掩码
    /// </summary>
    [DataContract]
    public class EthernetIPAndMask
    {
        [DataMemberAttribute(Name = "enabled", Order = 1)]
        public bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized as "isStatic", not "static". The "static" key belongs to the IPAndMask
        /// property below, so renaming either DataMember name changes which wire field the flag or
        /// the address lands in.
        /// </summary>
        [DataMemberAttribute(Name = "isStatic", Order = 2)]
        public bool Static
        {
            get;
            set;
        }

        /// <summary>
        /// The single fixed address pair, sent under the key "static".
        /// </summary>
        [DataMemberAttribute(Name = "static", Order = 3)]
        public IPAndMask IPAndMask
        {
            get;
            set;
        }

        /// <summary>
        /// A list of address pairs under the key "dynamic", so one port can report several at once.
        /// Because the DataMember Name overrides it, the property name LinkLocal never appears on
        /// the wire.
        /// </summary>
        [DataMemberAttribute(Name = "dynamic", Order = 4)]
        public List<IPAndMask> LinkLocal
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One Ethernet port as sent and received. The Order values fix the serialized sequence id,
    /// name, addressSetting, macAddress, dhcpReady, gateway, dns.
    /// </summary>
    [DataContract]
    public class EthernetConfiguration
    {
        [DataMemberAttribute(Name = "id", Order = 1)]
        public int ID
        {
            get;
            set;
        }

        [DataMemberAttribute(Name = "name", Order = 2)]
        public string Name
        {
            get;
            set;
        }

        [DataMemberAttribute(Name = "addressSetting", Order = 3)]
        public EthernetIPAndMask Address
        {
            get;
            set;
        }

        [DataMemberAttribute(Name = "macAddress", Order = 4)]
        public string AddressMAC
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized as "dhcpReady". The C# name DHCPStatus does not appear on the wire.
        /// </summary>
        [DataMemberAttribute(Name = "dhcpReady", Order=5)]
        public bool DHCPStatus
        {
            get;
            set;
        }

        [DataMemberAttribute(Name = "gateway", Order=6)]
        public string Gateway
        {
            get;
            set;
        }

        [DataMemberAttribute(Name = "dns", Order = 7)]
        public string DNS
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A single flag under "existed". No Order is given, so only the name binds it.
    /// </summary>
    [DataContract]
    public class HardwareExisted
    {
        [DataMemberAttribute(Name = "existed")]
        public bool IsExisted { get; set; }
    }

    /// <summary>
    /// Has no DataContract or DataMember attributes, unlike the other types here, so its wire name
    /// is not pinned to an explicit key.
    /// </summary>
    public class WifiState
    {
        public bool OpenState { get; set; }
    }

    /// <summary>
    /// The TCP overloads go through the main business session's request queue. The gateway
    /// overloads pick between that path and TerminalRequest.Send by comparing the port.
    /// </summary>
    public class Ethernet : IEthernet
    {
        /// <summary>
        /// Private envelope that puts the port list under the "ethernets" key. Every Get and Set
        /// path, TCP and gateway, sends or expects this shape rather than a bare list.
        /// </summary>
        [DataContractAttribute]
        private class EthernetListData
        {
            [DataMemberAttribute(Name = "ethernets")]
            public List<EthernetConfiguration> EthernetList
            {
                get
                {
                    return _ethernetList;
                }
                set
                {
                    _ethernetList = value;
                }
            }
            /// <summary>
            /// Starts as an empty list, but the constructor replaces it with whatever list it is
            /// given, null included.
            /// </summary>
            private List<EthernetConfiguration> _ethernetList = new List<EthernetConfiguration>();
            public EthernetListData(List<EthernetConfiguration> ethernets)
            {
                EthernetList = ethernets;
            }
        }

        /// <summary>
        /// Reads every port's configuration over the main business session. The request is returned
        /// for the caller to hold, or null when no session exists for sn.
        /// </summary>
        public IRequest GetNetworkConfiguration(string sn, Action<ResultInfo<List<EthernetConfiguration>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Captured by the error lambda so the failure result is built there. It is assigned
            // again for the no-session case below.
            ResultInfo<object> error = null;
            // Command 34, subcommand 5, global selection and no payload. The reply is expected to
            // arrive as an EthernetListData envelope.
            var request = new ObjectRequest<object, EthernetListData>(
                                                                34,
                                                                5,
                                                                chkOperType.CHK_OPER_GET,
                                                                chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                null,
                                                                (T, error0) =>
                                                                {
                                                                    var dataList = T as EthernetListData;
                                                                    // Only a reply that casts to EthernetListData
                                                                    // reaches onSuccess. For any other value, neither
                                                                    // callback runs from this lambda.
                                                                    if (dataList != null)
                                                                    {
                                                                        // t takes the list straight out of the envelope, and
                                                                        // obj echoes back whatever state the caller passed
                                                                        // in.
                                                                        ResultInfo<List<EthernetConfiguration>> result = new ResultInfo<List<EthernetConfiguration>>()
                                                                        {
                                                                            t = dataList.EthernetList,
                                                                            obj = obj,
                                                                            Sn = sn
                                                                        };
                                                                        onSuccess?.Invoke(result);
                                                                  }
                                                                },
                                                                (errorDescription, errorCode) =>
                                                                {
                                                                    // Built fresh on each failure, carrying the device's
                                                                    // errorCode. t stays null because a failed read has
                                                                    // no list.
                                                                    error = new ResultInfo<object>()
                                                                    {
                                                                        t = null,
                                                                        obj = obj,
                                                                        Sn = sn,
                                                                        ErrorCode = errorCode
                                                                    };
                                                                    // Both branches invoke onError. The null check only
                                                                    // decides whether a Description is copied from the
                                                                    // device's error.
                                                                    if (errorDescription != null)
                                                                    {
                                                                        error.Description = errorDescription.errorDiscription;
                                                                        onError?.Invoke(error);
                                                                    }
                                                                    else
                                                                    {
                                                                        onError?.Invoke(error);
                                                                    }
                                                                });

            // The queue is looked up per sn on every call. A null result means there is no main
            // business session for that terminal.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);

            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Nothing was queued, so onError fires synchronously before the method returns
                // null. Error code 18 and a description naming this method mark the missing
                // session.
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
                error.ErrorCode = 18;
                error.Description = "GetNetworkConfiguration() no session.";
                onError?.Invoke(error);
                return null;
            }
        }

        /// <summary>
        /// Sends networkList wrapped in EthernetListData with command 34, subcommand 4. One result
        /// object is created up front and is shared by the success, error and no-session paths.
        /// </summary>
        public IRequest SetNetworkConfiguration(string sn, List<EthernetConfiguration> networkList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Shared instance: the error lambda and the no-session branch write ErrorCode and
            // Description into this same object before passing it on.
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            EthernetListData info = new EthernetListData(networkList);

            ObjectRequest<EthernetListData, object> request = new ObjectRequest<EthernetListData, object>(
                                                                34,
                                                                4,
                                                                chkOperType.CHK_OPER_GET,
                                                                chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                info,
                                                                (T, error0) =>
                                                                {
                                                                    // Success carries no data. The shared result, with t
                                                                    // null plus obj and sn, is passed as is, and this
                                                                    // lambda never sets its ErrorCode.
                                                                    onSuccess?.Invoke(result);
                                                                },
                                                                (errorDescription, errorCode) =>
                                                                {
                                                                    // The device's code overwrites the shared result.
                                                                    // onError then fires whether or not a description
                                                                    // came back.
                                                                    result.ErrorCode = errorCode;
                                                                    if (errorDescription != null)
                                                                    {
                                                                        result.Description = errorDescription.errorDiscription;
                                                                    }
                                                                    onError?.Invoke(result);
                                                                });

            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);

            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Reached only when no queue exists for sn. Code 18 and this method's name are
                // written into the shared result, and onError runs before the null return.
                result.ErrorCode = 18;
                result.Description = "SetNetworkConfiguration() no session.";
                onError?.Invoke(result);
                return null;
            }
        }

        #region 网关形式（16674 走网关，其他端口走上面的 TCP 34 命令）
        /// <summary>
        /// Only a port equal to SGPT_PORT_16674 uses the gateway. Any other port ignores ip and
        /// token and runs the TCP overload above. For example, port 16674 sends GET to
        /// nvGetEthernetInfo, while port 5000 queues command 34/5.
        /// </summary>
        public IRequest GetNetworkConfiguration(string sn, Action<ResultInfo<List<EthernetConfiguration>>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetNetworkConfiguration(sn, onSuccess, onError, obj);
            // Unwraps the envelope with r.t?.EthernetList. A gateway reply with no body therefore
            // gives onSuccess a null list, where the TCP path would skip the callback.
            return TerminalRequest.Send<object, EthernetListData>(sn, 34, 5, chkOperType.CHK_OPER_GET, "GET", Gateway.Url.nvGetEthernetInfo, null,
                r => onSuccess?.Invoke(new ResultInfo<List<EthernetConfiguration>>() { t = r.t?.EthernetList, obj = obj, Sn = sn }), onError, obj, ip, port, token);
        }

        /// <summary>
        /// Follows the same port rule as the gateway Get overload. The gateway branch sends PUT to
        /// nvSetEthernetInfo with the list wrapped in EthernetListData, and hands onSuccess
        /// straight to TerminalRequest.Send.
        /// </summary>
        public IRequest SetNetworkConfiguration(string sn, List<EthernetConfiguration> networkList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetNetworkConfiguration(sn, networkList, onSuccess, onError, obj);
            return TerminalRequest.Send<EthernetListData, object>(sn, 34, 4, chkOperType.CHK_OPER_GET, "PUT", Gateway.Url.nvSetEthernetInfo,
                new EthernetListData(networkList), onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 网络类型（1 AP、2 STA …）：TCP 34/5/3，网关 GET /terminal/core/v1/net/type
        /// </summary>
        public IRequest GetNetworkType(string sn, Action<ResultInfo<NetworkType>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Unlike the configuration overloads, this makes no port check. ip, port and token go
            // straight to TerminalRequest.Send, and the reply is read as NetworkType.
            return TerminalRequest.Send<object, NetworkType>(sn, 34, 5, 3, "GET", Gateway.Url.GetNetworkType, null, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// TCP 连接方式：TCP 34/5/4，网关 GET /terminal/core/v1/net/tcp/connection/type
        /// </summary>
        public IRequest GetNetworkTcpType(string sn, Action<ResultInfo<NetworkType>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Shares the NetworkType reply type with GetNetworkType. Only the third number and the
            // gateway URL differ.
            return TerminalRequest.Send<object, NetworkType>(sn, 34, 5, 4, "GET", Gateway.Url.GetNetworkTcpType, null, onSuccess, onError, obj, ip, port, token);
        }
        #endregion
    }
    #endregion
}
