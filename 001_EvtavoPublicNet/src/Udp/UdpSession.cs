/*
 * Listens for and sends framed UDP datagrams on each local IPv4 address. Start binds one UdpClient
 * per address to the listening port and runs a background thread per socket that polls for data,
 * checks the 24-byte header and its checksums, and passes valid packets to the virtual
 * OnPacketReceived, with DidQuitReceiving and DidQuitAllReceiving raised as threads end. packData
 * frames outgoing packets for SendPacket, BroadcastPacket and BroadcastPacketToSingleIP. The ips
 * and DicThread maps record the bound ports and endpoints so repeated starts skip what is already
 * bound; Close disposes the sockets and clears them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Evtavo.Public.Util;
using Evtavo.Public.Net.Common;
using Evtavo.Public.Diagnostic;

using Nova.LCT.GigabitSystem.Log;

namespace Evtavo.Public.Net.Udp
{
    public class UdpSession
    {
        protected static readonly string TAG = "UdpSession";

        /// <summary>
        /// Both locks are static, so Close calls from all instances are serialized against each
        /// other, as are BroadcastPacket calls.
        /// </summary>
        private static readonly object objUdpCLose = new object();

        private static readonly object bplock = new object();

        /// <summary>
        /// Ties one bound socket to its receive thread and local address; run uses IsWaiting and
        /// WaitEvent to wake anyone waiting on the socket when its thread ends.
        /// </summary>
        private class SessionWrapper
        {
            public readonly UdpClient UdpClient;

            public readonly Thread RecvThread;

            //监听的IP
            public readonly string IpAddress;
            private int _port;
            public int Port
            {
                get
                {
                    lock (lockPort)
                    {
                        return _port;
                    }
                }
                set
                {
                    lock (lockPort)
                    {
                        _port = value;
                    }
                }
            }

            private readonly object lockPort = new object();

            /// <summary>
            /// Control flag: if socket has opened at now, and is waiting for data, then mIsWaiting = true, else mIsWaiting = false.
            /// </summary>
            private bool mIsWaiting;
            public bool IsWaiting
            {
                get
                {
                    lock (lockIsWaiting)
                    {
                        return mIsWaiting;
                    }
                }

                set
                {
                    lock (lockIsWaiting)
                    {
                        mIsWaiting = value;
                    }
                }
            }

            private readonly object lockIsWaiting = new object();

            public readonly AutoResetEvent WaitEvent = new AutoResetEvent(false);

            /// <summary>
            /// The listener creates wrappers without a port, so Port keeps this default.
            /// </summary>
            public SessionWrapper(Thread recvThread, UdpClient client, string ipAddress, int Port=16600)
            {
                this.RecvThread = recvThread;
                this.UdpClient = client;
                this.IpAddress = ipAddress;

                this._port = Port;
            }

            /// <summary>
            /// Waits 30 ms, then closes the socket; a SocketException on close is logged at Info
            /// level and swallowed.
            /// </summary>
            public void _sessionDispose()
            {
                if (RecvThread != null)
                {
                    RecvThread.DisableComObjectEagerCleanup();
                }

                if (UdpClient != null)
                {
                    try
                    {
                        Thread.Sleep(30);

                        UdpClient.Close();
                    }
                    catch (SocketException ex)
                    {
                        SystemLogCtrl.Info("close:" + ex.ToString());
                    }
                }
            }

        }

        /// <summary>
        /// Replaced with a new list each time AddUDPListenerServer binds, and shrunk by run as
        /// receive threads end; Send and Close work on whatever it holds.
        /// </summary>
        private List<SessionWrapper> sessionWrappers;
        /// <summary>
        /// 发送用的udp
        /// </summary>
        private static List<UdpClient> _udpCList { get; set; } = new List<UdpClient>();

        public int ReceivingInterfaceCount
        {
            get
            {
                return receivingInterfaceCount;
            }
        }
        /// <summary>
        /// 监听的端口
        /// </summary>
        private int listenPort { get; set; } 
        private bool isStarted { get; set; } = false ;
        /// <summary>
        /// Set to the number of local addresses on each bind and decremented as each receive thread
        /// finishes its cleanup; reaching 0 raises DidQuitAllReceiving.
        /// </summary>
        private int receivingInterfaceCount;
        private readonly object lockRun = new object();

        /// <summary>
        /// 端口 绑定 ip 列表
        /// </summary>
        private Dictionary<int, List<string>> ips = new Dictionary<int, List<string>>();
        /// <summary>
        /// Keyed by "address:port". An entry stops a second socket from being bound to the same
        /// endpoint. Close removes the entries of the sockets it disposes.
        /// </summary>
        private Dictionary<string, Thread> DicThread { get; set; } = new Dictionary<string, Thread>();

        private readonly object lockStart = new object();

        public UdpSession(int port)
        {
            listenPort = port;
        }

        private void run(object obj)
        {
            SessionWrapper sw = obj as SessionWrapper;
            sw.UdpClient.Client.ReceiveBufferSize = 150000;
            while (true)
            {
                try
                {
                    IPEndPoint iep = new IPEndPoint(System.Net.IPAddress.Any, 0);

                    // Polls every 100 ms, so Receive is only called when data is waiting. A null
                    // socket ends the thread at once, skipping the cleanup after the loop.
                    if (sw.UdpClient.Client != null && sw.UdpClient.Available <= 0)
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    if (sw.UdpClient.Client == null)
                    {
                        return;
                    }

                    byte[] buffer = sw.UdpClient.Receive(ref iep);

                    // A datagram shorter than the 24-byte header is skipped. A null buffer ends this
                    // thread's loop and runs the cleanup below.
                    if (buffer != null && buffer.Length >= 24)
                    {
                        // lockRun is shared by all receive threads of this instance, so
                        // OnDataReceived and OnPacketReceived never run for two datagrams at once.
                        lock (lockRun)
                        {
                            var hostName = iep.Address.ToString();
                            var port = iep.Port;
                            OnDataReceived(buffer, hostName, port);
                        }
                    }
                    else if (buffer != null)
                    {
                        continue;
                    }
                    else
                    {
                        SystemLogCtrl.Error("receive data packet null.");
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including a failed Receive, is logged and the loop keeps
                    // polling.
                    SystemLogCtrl.Error(ex.ToString());
                }
            }

            // Cleanup for a thread that left the loop: wake a waiter, lower the interface count,
            // report the address, close and forget the socket. ips is cleared so the next Start
            // does not return early, but the DicThread key stays, so that endpoint is still
            // skipped.
            lock (lockRun)
            {
                if (sw == null) return;

                if (sw.IsWaiting)
                {
                    sw.WaitEvent.Set();
                    sw.IsWaiting = false;
                }
                receivingInterfaceCount--;
                DidQuitReceiving(sw.IpAddress);
                sw._sessionDispose();
                sessionWrappers.Remove(sw);
                if (receivingInterfaceCount == 0)
                {
                    DidQuitAllReceiving();
                }
                ips.Clear();
            }
        }

        public bool Start()
        {
            lock (lockStart)
            {
                AddUDPListenerServer(listenPort);
            }
            // Returns true whenever binding does not throw; a failed bind reaches the caller as an
            // exception.
            return true;
        }

        /// <summary>
        /// 添加监听端口
        /// </summary>
        /// <param name="port"></param>
        private void AddUDPListenerServer(int port)
        {
            var ipList = new List<string>();
            // The current list of local IPv4 addresses is compared with the list stored for this
            // port.
            int ipCount = Misc.GetAvaliableIPv4Address(ipList);
            if (ips.Count > 0)
            {
                var ipss = new List<string>();
                if (ips.TryGetValue(port, out ipss))
                {
                    // Same count and none missing means the port is already bound to these
                    // addresses, so nothing is done. Example: stored {A,B}, now {B,A} returns; now
                    // {A,C} drops the entry and rebinds.
                    if (ipss.Count == ipList.Count && (ipss.Count(t => !ipList.Contains(t))) == 0)
                    {
                        return;
                    }
                    ips.Remove(port);
                }
            }
            ips.Add(port, ipList);
            if (ipCount > 0)
            {
                receivingInterfaceCount = ipCount;
                // A fresh list replaces the previous wrappers, including those of addresses
                // skipped below because DicThread already holds their endpoint.
                sessionWrappers = new List<SessionWrapper>();

                foreach (string ipAddress in ipList)
                {
                    UdpClient udpClient = null;
                    try
                    {
                        string key = ipAddress + ":" + port;
                        Thread tmp;
                        // An endpoint already in DicThread keeps its existing thread and socket
                        // and is not bound again.
                        if (DicThread.TryGetValue(key, out tmp))
                        {
                            continue;
                        }
                        Thread t = new Thread(new ParameterizedThreadStart(this.run));
                        t.IsBackground = true;
                        // Bound to the specific address and port; the client also joins the static
                        // _udpCList used by BroadcastPacketToSingleIP.
                        udpClient = new UdpClient(new IPEndPoint(System.Net.IPAddress.Parse(ipAddress), port));
                        _udpCList.Add(udpClient);
                        SessionWrapper sw = new SessionWrapper(t, udpClient, ipAddress);
                        sessionWrappers.Add(sw);
                        t.Start(sw);
                        SystemLogCtrl.Info("Search Started!");
                        if (!DicThread.Keys.Contains(key))
                        {
                            DicThread.Add(key, t);
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure the port's entry in ips is removed and the exception is
                        // rethrown; sockets and threads already started for earlier addresses keep
                        // running.
                        ex.ToString();
                        ips.Remove(port);
                        throw;
                    }
                }
            }
        }

        public void Close()
        {
            lock (objUdpCLose)
            {
                // Each wrapper is closed and its endpoint key removed, with a 2 s pause after
                // each, so closing three addresses takes about 6 s.
                if (sessionWrappers != null && sessionWrappers.Count > 0)
                {
                    foreach (var v in sessionWrappers)
                    {
                        v._sessionDispose();
                        DicThread.Remove(v.IpAddress + ":" + listenPort);
                        Thread.Sleep(2000);
                    }
                    ips.Clear();
                }
            }
            SystemLogCtrl.Error("Udp Closed!");
        }

        private void OnDataReceived(byte[] buffer, string hostName, int port)
        {
            // Checks run in order: the flag at the start, then the 16-bit checksum at offset 22
            // over bytes 0–21; a header checksum mismatch drops the datagram without logging.
            if (Misc.IsFlagValid(buffer))
            {
                int totalBytes = buffer.Length;
                short shecksum = BitConverter.ToInt16(buffer, 22);
                short actual = Misc.CheckSum(buffer, 0, 22);
                if (shecksum == actual)
                {
                    // Header layout: sequence at 4, type at 8, what at 10, arg at 12, payload
                    // length at 16, payload checksum at 20.
                    int sequence = BitConverter.ToInt32(buffer, 4);
                    short type = BitConverter.ToInt16(buffer, 8);
                    short what = BitConverter.ToInt16(buffer, 10);
                    int arg = BitConverter.ToInt32(buffer, 12);
                    int dataLen = BitConverter.ToInt32(buffer, 16);
                    // A payload is checked and delivered only when its declared length exactly
                    // fills the rest of the datagram, e.g. length 10 in a 34-byte datagram; a zero
                    // or mismatching length delivers the header alone with a null buffer.
                    if (dataLen > 0 && dataLen + 24 == totalBytes)
                    {
                        //data
                        short datasum = BitConverter.ToInt16(buffer, 20);
                        actual = Misc.CheckSum(buffer, 24, dataLen);
                        if (datasum == actual)
                        {
                            // The payload is passed in place: the received buffer with offset 24
                            // and count dataLen.
                            OnPacketReceived(sequence, type, what, arg, buffer, 24, dataLen, hostName, port);
                        }
                        else
                        {
                            SystemLogCtrl.Error("onReceived data shecksum failed.");
                        }
                    }
                    else
                    {
                        OnPacketReceived(sequence, type, what, arg, null, 0, 0, hostName, port);
                    }
                }
            }
            else
            {
                SystemLogCtrl.Info("invalid header.");

                Logger.outputHexString(TAG, buffer);
            }
        }
        /// <summary>
        /// Hooks for subclasses, called on a receive thread while lockRun is held;
        /// DidQuitAllReceiving runs once the last receive thread has finished.
        /// </summary>
        protected virtual void OnPacketReceived(int sequence, short type, short what, int arg, byte[] buffer, int offset, int count, string hostName, int port)
        {

        }
        protected virtual void DidQuitReceiving(string hostname)
        {

        }
        protected virtual void DidQuitAllReceiving()
        {

        }

        private static readonly object lockBroadcastPacketToSingleIP=new object();

        /// <summary>
        /// 将数据包广播到所有指定端口的UDP服务端
        /// </summary>
        /// <param name="port">要广播到的目的UDP服务端的端口</param>
        /// <param name="sequence">数据包序列号</param>
        /// <param name="type">数据类型</param>
        /// <param name="what">指令常量</param>
        /// <param name="arg">参数常量</param>
        /// <param name="buffer">自定义数据数组</param>
        /// <param name="count">要操作的字节总数</param>
        /// <returns></returns>
        public static int BroadcastPacket(int port, int sequence, short type, short what, int arg, byte[] buffer, int count)
        {
            // Broadcasts from all instances go out one at a time under the static lock.
            lock (bplock)
            {
                int retVal = -1;
                byte[] datas = packData(sequence, type, what, arg, buffer, 0, count);
                string avalidateStar = Encoding.Default.GetString(datas);
                if (datas != null)
                {
                    var ipList = new List<string>();
                    if (Misc.GetAvaliableIPv4Address(ipList) > 0)
                    {
                        // One temporary socket per local IPv4 address, bound to an ephemeral port,
                        // sends the packet to the limited broadcast address on the given port.
                        foreach (string ipAddr in ipList)
                        {
                            UdpClient udpClient = null;
                            try
                            {
                                udpClient = new UdpClient(new IPEndPoint(System.Net.IPAddress.Parse(ipAddr), 0));
                                //开启端口广播功能
                                udpClient.EnableBroadcast = true;
                                IPEndPoint iep = new IPEndPoint(System.Net.IPAddress.Broadcast, port);
                                // retVal ends as the byte count of the last send that succeeded;
                                // it stays -1 when there are no local addresses or every send
                                // fails.
                                retVal = udpClient.Send(datas, datas.Length, iep);
                                udpClient.Close();
                                udpClient = null;
                            }
                            catch (Exception e)
                            {
                                Nova.LCT.GigabitSystem.Log.SystemLogCtrl.Error("BroadcastPacket:" + e.ToString());
                            }
                            finally
                            {
                                if (udpClient != null)
                                {
                                    udpClient.Close();
                                }
                            }
                        }
                    }
                }
                else
                {
                    SystemLogCtrl.Error("BroadcastPacket pack result null.");
                }

                return retVal;
            }
        }

        public static int BroadcastPacketToSingleIP(int port, int sequence, short type, short what, int arg, byte[] buffer, 
            int count,string ip)
        {
            lock (lockBroadcastPacketToSingleIP)
            {
                int retVal = -1;
                byte[] datas = packData(sequence, type, what, arg, buffer, 0, count);
                string avalidateStar = Encoding.Default.GetString(datas);
                if (datas != null)
                {
                    if (_udpCList != null && (_udpCList.Count() > 0))
                    {
                        // The target is one unicast endpoint, but the packet is sent once through
                        // each socket in _udpCList, so it goes out as many times as sockets have
                        // been bound; send errors are ignored.
                        IPEndPoint iep = new IPEndPoint(System.Net.IPAddress.Parse(ip), port);
                        foreach (var item in _udpCList)
                        {
                            try
                            {
                                item.Send(datas, datas.Length, iep);
                            }
                            catch (Exception ex )
                            {
                                ex.ToString();
                            }
                        }
                    }
                }
                else
                {
                    SystemLogCtrl.Error("BroadcastPacket pack result null.");
                }

                return retVal;
            }
        }


        public int Send(byte[] buffer, int count, string remoteIP, int remotePort)
        {
            // Sends the raw buffer through each bound socket in turn; the result is the byte count
            // from the last socket that succeeded, or -1 if there is none or all fail.
            int ret = -1;
            if (sessionWrappers != null && sessionWrappers.Count > 0)
            {
                foreach (var info in sessionWrappers)
                {
                    try
                    {
                        ret = info.UdpClient.Send(buffer, count, remoteIP, remotePort);
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Error((ex.ToString()));
                        continue;
                    }
                }
            }
            return ret;
        }

        public int SendPacket(int sequence, short type, short what, Int32 arg, byte[] buffer, int count, string ipAddress, int remotePort)
        {
            // Frames the payload with the 24-byte header before Send.
            byte[] datas = packData(sequence, type, what, arg, buffer, 0, count);

            return Send(datas, datas.Length, ipAddress, remotePort);
        }

        private static byte[] packData(int sequence, short type, short what, Int32 param2, byte[] buffer, int offset, int count)
        {
            // Builds 24 header bytes plus count payload bytes copied from buffer at offset; count
            // 0 or less gives a 24-byte header only.
            byte[] datas = null;
            if (count > 0)
            {
                datas = new byte[count + 24];
                Array.Copy(buffer, offset, datas, 24, count);
            }
            else
            {
                datas = new byte[24];
            }

            // Fixed value at offset 0, which the receiver validates with Misc.IsFlagValid.
            XBitConverter.IntToBytes(datas, 0, 1313822273);
            XBitConverter.IntToBytes(datas, 4, sequence);
            XBitConverter.ShortToBytes(datas, 8, type);
            XBitConverter.ShortToBytes(datas, 10, what);
            XBitConverter.IntToBytes(datas, 12, param2);
            // The length field holds count, so a receiver accepts the payload only when count + 24
            // equals the datagram size.
            XBitConverter.IntToBytes(datas, 16, count);
            // With no payload, the checksum at offset 20 stays zero.
            if (count > 0)
            {
                var sum = Misc.CheckSum(datas, 24, count);
                XBitConverter.ShortToBytes(datas, 20, sum);
            }
            // The header checksum is computed last so that it also covers the payload checksum at
            // offset 20.
            var sheckSum = Misc.CheckSum(datas, 0, 22);
            XBitConverter.ShortToBytes(datas, 22, sheckSum);

            return datas;
        }
     }
}
