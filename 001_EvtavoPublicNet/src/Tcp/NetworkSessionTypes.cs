/*
 * Plain data holders for the TCP session layer: remote endpoints, session-with-endpoint and
 * serial-with-endpoint pairs, server-posted payloads, and an exception for a missing sequence. The
 * connection types come in two forms, one with public fields for NetworkSession and a "2" form for
 * NetworkSession2, whose ConnectionInfo2 uses properties instead. None of the constructors
 * validate their input.
 */
using System;
using System.Net.Sockets;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;


namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// 网络会话中需要保存的连接参数。
    /// </summary>
    public class ConnectionInfo
    {
    #region 被连接的远程端口(服务器端);
        /// <summary>
        /// Remote host and port stored exactly as given, with no format or range check.
        /// </summary>
        public string IpAddress;
        public int Port;
    #endregion

        /// <summary>
        /// Opaque caller data carried along with the endpoint and never read by these types.
        /// </summary>
        public object Tag;
    
        /// <summary>
        /// The two-argument form leaves Tag null.
        /// </summary>
        public ConnectionInfo(string ip, int port) : this(ip, port, null)
        {
        }

        public ConnectionInfo(string ip, int port,object tag)
        {
            this.Port = port;
            this.IpAddress = ip;
            this.Tag = tag;
        }

    }

    /// <summary>
    /// NetworkSession会话类。
    /// </summary>
    internal class SessionWrapper
    {
        /// <summary>
        /// Pairs a live session with the endpoint it was created for.
        /// </summary>
        public NetworkSession Session;
        public ConnectionInfo ConnectionInfo;
        public SessionWrapper(NetworkSession session,ConnectionInfo info)
        {
            Session = session;
            this.ConnectionInfo = info;
        }
    }

    /// <summary>
    /// NetworkSession链接的包装类
    /// </summary>
    internal class ConnectionWrapper
    {
        /// <summary>
        /// 唯一的标志号
        /// </summary>
        public string Sn;
        /// <summary>
        /// Pairs a serial with an endpoint, without holding a session.
        /// </summary>
        public ConnectionInfo ConnectionInfo;

        public ConnectionWrapper(string sn, ConnectionInfo info)
        {
            Sn = sn;
            this.ConnectionInfo = info;
        }
    }
    
    /// <summary>
    /// 从服务器Post到客户端的数据。一般为一个传入参数。
    /// </summary>
    public class PostedInfo
    {
        /// <summary>
        /// Built by PostUpMessageByType with the argument part of param. Data is the receive buffer
        /// as passed in and DataLength is its count; no offset is stored.
        /// </summary>
        public readonly Int16 What;
        public readonly Int32 Arg;
        public readonly Byte[] Data;
        public readonly Int32 DataLength;
        public PostedInfo(Int16 what, Int32 arg, Byte[] buffer, Int32 dataLength)
        {
            this.What = what;
            this.Arg = arg;
            this.Data = buffer;
            this.DataLength = dataLength;
        }
    }

    /// <summary>
    /// 找不到序列号时的异常。
    /// </summary>
    public class NoSequenceException : Exception
    {
        /// <summary>
        /// Carries only a message, with no sequence field.
        /// </summary>
        public NoSequenceException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// NetworkSession2中需要保存的连接参数。
    /// </summary>
    public class ConnectionInfo2
    {
        /// <summary>
        /// Unlike ConnectionInfo, these are properties with public setters, so the endpoint can be
        /// changed after construction.
        /// </summary>
        public string IpAddress { get; set; }
        public int Port { get; set; }
        public object Tag { get; set; }

        public ConnectionInfo2(string ip, int port) : this(ip, port, null)
        {
        }

        public ConnectionInfo2(string ip, int port, object tag)
        {
            this.Port = port;
            this.IpAddress = ip;
            this.Tag = tag;
        }
    }

    /// <summary>
    /// NetworkSession2会话类。
    /// </summary>
    internal class SessionWrapper2
    {
        /// <summary>
        /// The NetworkSession2 counterpart of SessionWrapper, with the same pairing of session and
        /// endpoint.
        /// </summary>
        public NetworkSession2 Session;
        public ConnectionInfo2 ConnectionInfo;
        public SessionWrapper2(NetworkSession2 session, ConnectionInfo2 info)
        {
            Session = session;
            this.ConnectionInfo = info;
        }
    }

    /// <summary>
    /// NetworkSession2链接的包装类
    /// </summary>
    internal class ConnectionWrapper2
    {
        /// <summary>
        /// 唯一的标志号
        /// </summary>
        public string Sn;
        /// <summary>
        /// The NetworkSession2 counterpart of ConnectionWrapper, pairing a serial with a
        /// ConnectionInfo2.
        /// </summary>
        public ConnectionInfo2 ConnectionInfo;

        public ConnectionWrapper2(string sn, ConnectionInfo2 info)
        {
            Sn = sn;
            this.ConnectionInfo = info;
        }
    }
}
