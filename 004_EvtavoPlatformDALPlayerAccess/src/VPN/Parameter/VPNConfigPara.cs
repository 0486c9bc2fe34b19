/*
 * Serialization models for a terminal's VPN settings, read and written by VPNManager. Under
 * DataContract only DataMember-marked members are serialized, each under its given Name. Renaming
 * a property therefore keeps the JSON keys, while changing a Name changes the wire format.
 */
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.VPN.Parameter

{
    /// <summary>
    /// 终端VPN登录信息
    /// </summary>
    [DataContract]
    public class VPNConfigPara
    {
        [DataMember(Name = "guid")]
        public string GUID { get; set; } //UUID
        [DataMember(Name = "taskAction")]
        public string TaskAction { get; set; } //设备登录，断开连接1 设备登录 2 断开连接

        [DataMember(Name = "source")]
        public Source source { get; set; }
       
        //VPN登录信息
        [DataMember(Name = "vpnInfo")]
        public VpnInfo vpnInfo { get; set; }

        [DataMember(Name = "connectInfo")]
        public ConnectInfo connectInfo { get; set; }
    }

    /// <summary>
    /// 平台类型
    /// </summary>
    [DataContract]
    public class Source
    {
        /// <summary>
        /// Type and Platform are plain ints; the trailing comments list the codes, and nothing in
        /// these models checks them.
        /// </summary>
        [DataMember(Name = "type")] public int Type { get; set; } //0 NOVCBD 1终端

        [DataMember(Name = "platform")]
        public int Platform { get; set; } //0.PC 1. Android 2.linux 3.Windows 4.ios
    }

    [DataContract]
    public class VpnInfo
    {
        [DataMember(Name = "name")] 
        public string Name { get; set; }

        [DataMember(Name = "address")]
        public string Address { get; set; }

        [DataMember(Name = "protocolType")]
        public int ProtocolType { get; set; }

        [DataMember(Name = "username")]
        public string UserName { get; set; }

        [DataMember(Name = "password")]
        public string Password { get; set; }

        [DataMember(Name = "sharedSecretKey")]
        public string SharedSecretKey { get; set; }

        [DataMember(Name = "redialNumber")]
        public int RedialNumber { get; set; }

        [DataMember(Name = "redialInterval")]
        public int RedialInterval { get; set; }

        [DataMember(Name = "sessionTimeout")]
        public int SessionTimeout { get; set; }

        /// <summary>
        /// Serialized as JSON true or false, unlike the int and string flags elsewhere in these
        /// models.
        /// </summary>
        [DataMember(Name = "isReconnect")]
        public bool IsReconnect { get; set; }
    }
    /// <summary>
    /// 规则信息
    /// </summary>
    [DataContract]
    public class ConnectInfo
    {
        [DataMember(Name = "connectStatus")]
        public int ConnectStatus { get; set; }

        [DataMember(Name = "failReasonCode")]
        public int FailReasonCode { get; set; }
    }
}
