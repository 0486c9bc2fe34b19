/*
 * Exchanges framed packets over one TCP connection, optionally wrapped in TLS; each frame is a
 * 24-byte header followed by a payload whose length the header carries. ConnectTo must succeed
 * first: it connects, authenticates TLS for a private session, marks the session connected and
 * calls OnConnected, and before that SendPacket returns -1 and StartReceiving does nothing.
 * StartReceiving runs a dedicated thread whose reads feed recvProc, a state machine that rebuilds
 * headers and payloads across read boundaries and hands each complete packet to the overridable
 * OnPacketReceived. When reading ends, OnDisconnected runs on that thread.
 */
using Nova.LCT.GigabitSystem.Log;
using Evtavo.Public.Net.Common;
using Evtavo.Public.Util;
using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Evtavo.Public.Net.Tcp
{
    public class TcpSession
    {     
        /// <summary>
        /// Accepts the server certificate only when there are no policy errors, so a name mismatch,
        /// a chain error or a missing certificate makes AuthenticateAsClient throw
        /// AuthenticationException.
        /// </summary>
        public bool ValidateServerCertificate( object sender,  X509Certificate  certificate, X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private TcpClient _tcpClient;
        private bool _isConnected;
        private Thread _recvThread;
        private readonly int _recvBufferSize = 4096;

        /// <summary>
        /// Receive state carried between reads: _wrOffset is where the next bytes go in
        /// _recvBuffer, and the header fields below hold the last valid header until its payload is
        /// complete.
        /// </summary>
        private int _wrOffset = 0;
        private int _sequence = 0;
        private short _type = 0;
        private short _what = 0;
        private int _arg = 0;
        private byte[] _recvBuffer = null;
        private byte[] _recvHeadBuffer = null;
        private int _dataLen = 0;

        private bool _isPrivate = false;
        private SslStream _sslStream = null;
        
        public enum RecvState
        {
            RecvHeader = 1,
            RecvData = 2
        };

        // 接收缓冲
        private RecvState _recvState = RecvState.RecvHeader;
        /// <summary>
        /// Bytes still missing for the current header or payload; starts at the 24-byte header
        /// size.
        /// </summary>
        private int _needSize = 24;

        protected const string TAG = "TcpSession";

        public TcpSession(bool isPrivate)
        {
            _tcpClient = new TcpClient();
            _isPrivate = isPrivate;
        }

        public void ConnectTo(string hostname, int port)
        {
            try
            {
                SystemLogCtrl.Error("++++++++++++++++++++++++++++++++++++++++++++++++    _isConnected" + _isConnected.ToString());
                // A second call on a connected session throws AlreadyDoneException instead of
                // reconnecting.
                if (!_isConnected)
                {
                    SystemLogCtrl.Error("++++++++++++++++++++++++++++++++++++++++++++++++    _tcpClient.Connect(hostname, port)" + hostname+port.ToString());
                    // Connect blocks until the TCP connection is made or fails; any failure is
                    // logged and rethrown by the outer catch.
                    _tcpClient.Connect(hostname, port);
                    SystemLogCtrl.Error("++++++++++++++++++++++++++++++++++++++++++++++++    _isPrivate" + _isPrivate.ToString());
                    if (_isPrivate)
                    {
                        SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    new SslStream start");
                        // Passing false lets disposing the SslStream close the underlying network
                        // stream as well; all later reads and writes go through this stream.
                        _sslStream = new SslStream(
                       _tcpClient.GetStream(),
                       false,
                       new RemoteCertificateValidationCallback(ValidateServerCertificate),
                       null
                       );
                        SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    new SslStream end");
                        try
                        {
                            SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _sslStream.AuthenticateAsClient start");
                            // The host name given to ConnectTo is the name the server certificate
                            // must match.
                            _sslStream.AuthenticateAsClient(hostname);
                            SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _sslStream.AuthenticateAsClient end");
                        }
                        catch (AuthenticationException e)
                        {
                            SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _isPrivate e" + e);
                            throw;
                        }
                        catch (Exception e)
                        {
                            SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _isPrivate ex" + e);
                            throw;
                        }
                    }
                    // Only set after the handshake succeeds, so a failed TLS setup leaves the
                    // session unconnected.
                    _isConnected = true;
                    OnConnected();
                }
                else
                {
                    SystemLogCtrl.Error("already connected to remote: hostname:" + hostname+ port.ToString());
                    throw new AlreadyDoneException("already connected to remote: hostname:" + hostname + ":" + port.ToString());
                }
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error("hostname:" + e.ToString());
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Returns count after a full write, or -1 when not connected or when the write throws;
        /// errors are logged, not rethrown.
        /// </summary>
        private Int32 send(byte[] buffer, int offset, int count)
        {
            Int32 ret = -1;
            SystemLogCtrl.Error("下发数据是否连接"+ _isConnected.ToString());
            if (_isConnected)
            {
                try
                {
                    GetDataStream().Write(buffer, offset, count);
                    ret = count;
                }
                catch (System.Exception e)
                {
                    SystemLogCtrl.Error("send io:" + e);
                }
            }

            return ret;
        }

        private System.IO.Stream GetDataStream()
        {
            return _sslStream != null ? _sslStream : _tcpClient.GetStream();
        }

        #region 发送请求
        /// <summary>
        /// Frame layout: a fixed constant at offset 0, sequence at 4, what at 8, param1 at 10,
        /// param2 at 12, payload length at 16, bytes 20 and 21 left zero, checksum at 22. The
        /// receiver reads what back as the type and param1 as what. For count 10 the frame is 34
        /// bytes with the payload at 24 to 33; for count 0 it is 24 bytes and buffer is not
        /// touched, so it may be null.
        /// </summary>
        public int SendPacket(int sequence, short what, short param1, int param2,
            byte[] buffer, int offset, int count)
        {
            byte[] newBuffer = null;

            if (count > 0)
            {
                newBuffer = new byte[count + 24];
                Array.Copy(buffer, offset, newBuffer, 24, count);
            }
            else{
                newBuffer = new byte[24];
            }
            
            // write packet header to newBuffer
            XBitConverter.IntToBytes(newBuffer, 0, 0x4E4F5641);
            XBitConverter.IntToBytes(newBuffer, 4, sequence);
            XBitConverter.ShortToBytes(newBuffer, 8, what);
            XBitConverter.ShortToBytes(newBuffer, 10, param1);
            XBitConverter.IntToBytes(newBuffer, 12, param2);
            XBitConverter.IntToBytes(newBuffer, 16, count);

            // The checksum covers the first 22 bytes, so it is written last, after every other
            // header field.
            short checksum = Misc.CheckSum(newBuffer, 0, 22);
            XBitConverter.ShortToBytes(newBuffer, 22, checksum);

            return send(newBuffer, 0, count + 24);
        }
        #endregion

        #region recv
        /// <summary>
        /// Called on the receiving thread once per complete packet; payload-less packets arrive
        /// with a null buffer and zero count.
        /// </summary>
        protected virtual void OnPacketReceived(int sequence, short type, short what, int arg, byte[] buffer, int offset, int count)
        {
        }

        public void StartReceiving()
        {
            // Does nothing unless ConnectTo has succeeded; the same header buffer is reused for
            // every header.
            if (_isConnected)
            {
                _recvHeadBuffer = new byte[24];   //报头缓冲
                _recvBuffer = _recvHeadBuffer;      // 默认接收包头

                byte[] recvBuffer = new byte[_recvBufferSize];

                // A new Thread is a foreground thread by default, so it keeps the process alive
                // until the stream ends or fails.
                _recvThread = new Thread(() =>
                {
                    while (true)
                    {
                        try
                        {
                            int ret = GetDataStream().Read(recvBuffer, 0, _recvBufferSize);

                            if (ret > 0)
                            {
                                this.OnReceived(recvBuffer, 0, ret);
                            }

                            else
                            {
                                if (ret == 0)
                                {
                                    SystemLogCtrl.Warn("the session elegently quit.");
                                }
                                else
                                {
                                    SystemLogCtrl.Warn("the session crudely quit.");
                                }
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            SystemLogCtrl.Error("TcpSession io:" + e);
                            break;
                        }
                    }
                    // Reached after a peer close, a read failure or a local Close, so
                    // OnDisconnected runs once per StartReceiving, on this thread.
                    this.OnDisconnected();
                    SystemLogCtrl.Info("TcpSession quit receiving.");
                });
                _recvThread.Start();
            }
        }

        protected void OnReceived(byte[] buffer, int offset, int count)
        {
            recvProc(buffer, offset, count);
        }

        /// <summary>
        /// Consumes the chunk in steps of at most _needSize bytes, finishing a header or payload
        /// whenever _needSize reaches zero. Example: a 30-byte chunk whose header announces 10
        /// payload bytes fills the header (24), switches to payload mode and copies 6 bytes; a
        /// following 4-byte chunk completes the payload and OnPacketReceived gets all 10 bytes.
        /// Returns the number of bytes consumed.
        /// </summary>
        private int recvProc(byte[] buffer, int offset, int count)
        {
            int rdOffset = 0;
            int nAvailable = 0;
            int nLen = 0;
            int packetRecved = 0;
            int nTotal = count;

            try
            {
                while (count > 0)
                {
                    nAvailable = nTotal - rdOffset;

                    if (_needSize > nAvailable)
                    {
                        nLen = nAvailable;
                    }
                    else
                    {
                        nLen = _needSize;
                    }

                    // nLen and packetRecved both come out as the smaller of the bytes left in the
                    // chunk and _needSize, since count always equals nTotal minus rdOffset.
                    Array.Copy(buffer, offset + rdOffset, _recvBuffer, _wrOffset, nLen);


                    // 足够需要的数据
                    if (count <= _needSize)
                    {
                        packetRecved = count;
                    }
                    else
                    {
                        packetRecved = _needSize;
                    }

                    rdOffset += packetRecved;
                    _wrOffset += packetRecved;
                    count -= packetRecved;

                    switch (_recvState)
                    {
                        case RecvState.RecvHeader:
                            _needSize -= packetRecved;
                            if (_needSize == 0)
                            {
                                // 校验包头
                                short checkSum = Misc.CheckSum(_recvBuffer, 0, 22);
                                short packetSum = BitConverter.ToInt16(_recvBuffer, 22);
                                // Only the checksum is checked; the constant at offset 0 is not
                                // compared.
                                if (checkSum == packetSum)
                                {
                                    _sequence = BitConverter.ToInt32(_recvBuffer, 4);
                                    _type = BitConverter.ToInt16(_recvBuffer, 8);
                                    _what = BitConverter.ToInt16(_recvBuffer, 10);
                                    _arg = BitConverter.ToInt32(_recvBuffer, 12);
                                    _dataLen = BitConverter.ToInt32(_recvBuffer, 16);

                                    // A zero or negative length counts as a header-only packet,
                                    // delivered at once with a null buffer.
                                    if (_dataLen > 0)
                                    {
                                        // Payloads over 10485760 bytes close the connection and
                                        // the rest of this chunk is dropped; the receive loop's
                                        // next read then fails and ends the session.
                                        if (_dataLen > 10485760)
                                        {
                                            SystemLogCtrl.Info("UDSProtocol::rcvProc() _dataLen bugs:" + _dataLen);
                                            Close();
                                            return rdOffset;
                                        }
                                        else
                                        {
                                            _wrOffset = 0;				// 清理缓冲区
                                            _needSize = _dataLen;
                                            _recvState = RecvState.RecvData;
                                            // A new array per payload, so a handler can keep the
                                            // buffer after it returns without it being
                                            // overwritten.
                                            _recvBuffer = new byte[_dataLen];
                                        }
                                    }
                                    else
                                    {
                                        // 接收下一个 包头
                                        _needSize = 24;	//更正为包头大小（24字节）
                                        _wrOffset = 0;
                                        _recvState = RecvState.RecvHeader;

                                        _recvBuffer = _recvHeadBuffer;

                                        // Handler exceptions are logged and swallowed so one
                                        // failing packet does not stop parsing of the rest of the
                                        // stream.
                                        try
                                        {
                                            OnPacketReceived(_sequence, _type, _what, _arg, null, 0, 0);
                                        }
                                        catch (Exception ex)
                                        {
                                            SystemLogCtrl.Error("OnPacketReceived:" + ex);
                                        }
                                    }
                                }
                                else
                                {
                                    // On a checksum mismatch the 24 bytes are discarded and the
                                    // next 24 received bytes are taken as a new header.
                                    SystemLogCtrl.Error("header check failed：" + checkSum + ":" + packetSum + ":" +_tcpClient.ToString());
                                    _needSize = 24;
                                    _wrOffset = 0;
                                }
                            }
                            break;

                        case RecvState.RecvData:
                            _needSize -= packetRecved;
                            if (_needSize == 0)
                            {
                                try
                                {
                                    OnPacketReceived(_sequence, _type, _what, _arg, _recvBuffer, 0, _dataLen);
                                }
                                catch (Exception ex)
                                {
                                    SystemLogCtrl.Error("OnPacketReceived:" + ex);
                                }

                                // 重新开始新的请求
                                // reset
                                _recvBuffer = _recvHeadBuffer;
                                _needSize = 24;
                                _wrOffset = 0;
                                _recvState = RecvState.RecvHeader;
                            }
                            break;
                        default:
                            SystemLogCtrl.Info("UDSProtocol::rcvProc() default case shouldn't happened.\n");
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error("recvProc:" + e + " should never happened.");
            }
            return rdOffset;
        }
        #endregion

        public void Close()
        {
            if (_tcpClient != null)
            {
                // Waits 30 ms, then closes the client and its stream; _isConnected stays true, so
                // a later ConnectTo still throws AlreadyDoneException and sends return -1 from the
                // failed write.
                Thread.Sleep(30);
                _tcpClient.Close();
            }
        }

        #region 事件
        /// <summary>
        /// 客户端断开后
        /// </summary>
        protected virtual void OnDisconnected()
        {
        }

        /// <summary>
        /// 客户端连接后
        /// </summary>
        protected virtual void OnConnected()
        {
        }
        #endregion
    }
}
