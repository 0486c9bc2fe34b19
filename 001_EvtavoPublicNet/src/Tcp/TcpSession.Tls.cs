/*
 * Runs a length-prefixed packet protocol over one TcpClient, optionally wrapped in TLS. ConnectTo
 * opens the socket and, for a private session, authenticates an SslStream that then carries all
 * traffic; StartReceiving must follow to start the reading thread. Each outgoing packet gets a
 * 24-byte header with a checksum over its first 22 bytes. Incoming bytes feed a two-state parser
 * that rebuilds header and body across arbitrary read boundaries and hands each complete packet to
 * OnPacketReceived. WiseTcpSession sorts packets by the header's type field into request, post and
 * response hooks, and offers matching send helpers.
 */
namespace Evtavo.Public.Net.Tcp
{
    using System;
    using System.IO;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Security.Authentication;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using Evtavo.Public.Net.Common;
    using Evtavo.Public.Util;
    using Nova.LCT.GigabitSystem.Log;

    /// <summary>
    /// The parser fields below are written by recvProc, which runs on the receiving thread started
    /// by StartReceiving; sending happens on whichever thread calls SendPacket.
    /// </summary>
    public class TcpSession
    {
        /// <summary>
        /// The parser first fills the 24-byte header. If the header announces a positive length, it
        /// then fills a body of that many bytes before returning to the header state.
        /// </summary>
        public enum RecvState
        {
            RecvHeader = 1,
            RecvData = 2
        };

        protected const string TAG = "TcpSession";

        /// <summary>
        /// Upper bound for each Read from the session stream; a read may return fewer bytes and may
        /// stop in the middle of a header or body.
        /// </summary>
        private readonly int _recvBufferSize = 4096;

        /// <summary>
        /// The server certificate is accepted only when the platform reports no policy errors, so a
        /// name mismatch, an untrusted chain or a missing certificate all make AuthenticateAsClient
        /// fail.
        /// </summary>
        public bool ValidateServerCertificate(
        object sender,
        X509Certificate certificate,
        X509Chain chain,
        SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        private TcpClient _tcpClient;

        /// <summary>
        /// Set only after the socket and, for private sessions, the TLS handshake have succeeded;
        /// send and StartReceiving do nothing unless it is set.
        /// </summary>
        private bool _isConnected;

        private Thread _recvThread;

        private RecvState _recvState = RecvState.RecvHeader;

        // waiting for 24Bytes header
        private int _needSize = 24;

        /// <summary>
        /// Next write position in _recvBuffer; reset to 0 whenever a header or body completes or a
        /// header is rejected.
        /// </summary>
        private int _wrOffset;

        /// <summary>
        /// Header fields kept from the last valid header until its body completes, so they can be
        /// passed along with the body.
        /// </summary>
        private int _sequence;

        private short _type;

        private short _what;

        private int _arg;

        /// <summary>
        /// Points at _recvHeadBuffer while a header is being read and at a fresh body array while
        /// data is being read.
        /// </summary>
        private byte[] _recvBuffer;

        private byte[] _recvHeadBuffer;

        /// <summary>
        /// Body length from the last valid header; a value of 0 or below means the packet has no
        /// body.
        /// </summary>
        private int _dataLen = 0;

        private bool _isPrivate;

        /// <summary>
        /// Null for plain sessions; once it is set, GetSessionStream returns it instead of the raw
        /// network stream.
        /// </summary>
        private SslStream _sslStream;

        public TcpSession(bool isPrivate)
        {
            // The client is created here but not connected; a session connects once, because a
            // second ConnectTo call throws.
            _tcpClient = new TcpClient();
            _isPrivate = isPrivate;
        }

        /// <summary>
        /// Performs a blocking connect and, for private sessions, a blocking TLS handshake. Any
        /// failure reaches the caller and leaves _isConnected false, so OnConnected is raised only
        /// after full success.
        /// </summary>
        public void ConnectTo(string hostname, int port)
        {
            try
            {
                SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _isConnected" + _isConnected.ToString());
                if (!_isConnected)
                {
                    SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _tcpClient.Connect(hostname, port)" + hostname + port.ToString());
                    _tcpClient.Connect(hostname, port);

                    SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _isPrivate"+ _isPrivate.ToString());
                    if (_isPrivate)
                    {
                        SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    new SslStream start");
                        // Passing false for leaveInnerStreamOpen means disposing the SslStream
                        // also closes the network stream. Certificates are checked by
                        // ValidateServerCertificate, and no client certificate selector is given.
                        _sslStream = new SslStream(_tcpClient.GetStream(), false, ValidateServerCertificate, null);
                        SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    new SslStream end");

                        try
                        {
                            SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _sslStream.AuthenticateAsClient start");
                            // The hostname is also the server name expected in the certificate, so
                            // connecting by IP address needs a certificate that names that
                            // address.
                            _sslStream.AuthenticateAsClient(hostname);
                            SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _sslStream.AuthenticateAsClient end");
                        }
                        catch (AuthenticationException e)
                        {
                            SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _isPrivate e" + e?.ToString());
                            throw e;
                        }
                        catch (Exception ex)
                        {
                            SystemLogCtrl.Debug("++++++++++++++++++++++++++++++++++++++++++++++++    _isPrivate ex" + ex?.ToString());
                            throw ex;
                        }
                    }

                    _isConnected = true;
                    this.OnConnected();
                }
                else
                {
                    // A second call on the same session ends up here, whether or not the first
                    // connection is still alive.
                    throw new AlreadyDoneException("already connected to remote: hostname:" + hostname + ":" + port);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                // A bare throw rethrows without resetting the stack trace.
                throw;
            }
            
        }

        private Stream GetSessionStream()
        {
            if (_sslStream != null)
            {
                return _sslStream;
            }

            return _tcpClient.GetStream();
        }

        /// <summary>
        /// Returns count when the whole buffer was written. Returns -1 when the session is not
        /// connected or the write throws; the exception is logged, not passed on.
        /// </summary>
        private int send(byte[] buffer, int offset, int count)
        {
            var wrLen = -1;
            if (_isConnected)
            {
                try
                {
                    GetSessionStream().Write(buffer, offset, count);
                    wrLen = count;
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error("send io:" + ex);
                }
            }
            return wrLen;
        }

        /// <summary>
        /// Builds one frame with the header in bytes 0–23 and the payload copied from 24 onward.
        /// For count 100 the array is 124 bytes and the length field holds 100; for count 0 only
        /// the 24-byte header is built and buffer is ignored.
        /// </summary>
        public int SendPacket(int sequence, short what, short param1, int param2, byte[] buffer, int offset, int count)
        {
            byte[] sendBuffer = null;
            if (count > 0)
            {
                sendBuffer = new byte[count + 24];
                Array.Copy(buffer, offset, sendBuffer, 24, count);
            }
            else
            {
                sendBuffer = new byte[24];
            }

            // Offset 0 carries a fixed marker; the receiving parser here does not check it and
            // relies on the checksum alone.
            XBitConverter.IntToBytes(sendBuffer, 0, 1313822273);
            XBitConverter.IntToBytes(sendBuffer, 4, sequence);
            // The receiver reads offset 8 as type and offset 10 as what, so this what argument is
            // where WiseTcpSession's packet kind travels.
            XBitConverter.ShortToBytes(sendBuffer, 8, what);
            XBitConverter.ShortToBytes(sendBuffer, 10, param1);
            XBitConverter.IntToBytes(sendBuffer, 12, param2);
            XBitConverter.IntToBytes(sendBuffer, 16, count);
            // Bytes 20–21 are never written and stay zero but fall inside the 22 checksummed
            // bytes. The checksum goes at offset 22 so the receiver can recompute it over the same
            // span.
            var checksum = Misc.CheckSum(sendBuffer, 0, 22);
            XBitConverter.ShortToBytes(sendBuffer, 22, checksum);
            return this.send(sendBuffer, 0, count + 24);
        }

        /// <summary>
        /// Runs on the receiving thread once per complete packet, after the parser has already
        /// reset for the next header. buffer is a fresh array the override may keep, or null when
        /// the packet has no body.
        /// </summary>
        protected virtual void OnPacketReceived(int sequence, short type, short what, int arg, byte[] buffer, int offset, int count)
        {

        }

        /// <summary>
        /// Must follow a successful ConnectTo, or nothing starts. Each call starts a new thread.
        /// That thread is not a background thread, so it can keep the process alive until the
        /// connection ends.
        /// </summary>
        public void StartReceiving()
        {
            if (this._isConnected)
            {
                _recvHeadBuffer = new byte[24];
                // hold on receiving 24 bytes length header
                this._recvBuffer = _recvHeadBuffer;
                // One read buffer serves every read, because recvProc copies the bytes out before
                // the next Read.
                var iBuffer = new byte[_recvBufferSize];

                this._recvThread = new Thread(() =>
                {
                    while (true)
                    {
                        try
                        {
                            // Blocks until data arrives, the peer closes (0 is returned) or the
                            // stream fails; Close on another thread ends a pending Read with an
                            // exception.
                            var readLen = this.GetSessionStream().Read(iBuffer, 0, _recvBufferSize);
                            if (readLen > 0)
                            {
                                this.OnReceived(iBuffer, 0, readLen);
                            }
                            else
                            {
                                if (readLen == 0)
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
                        catch (Exception ex)
                        {
                            SystemLogCtrl.Error("TcpSession io:" + ex);
                            break;
                        }
                    }
                    // Raised once when the loop ends, whether the peer closed or an exception
                    // stopped it.
                    OnDisconnected();
                    SystemLogCtrl.Info("TcpSession quit receiving.");
                });
                this._recvThread.Start();
            }
        }

        protected void OnReceived(byte[] buffer, int offset, int count)
        {
            recvProc(buffer, offset, count);
        }

        /// <summary>
        /// Each pass copies the smaller of count and _needSize into _recvBuffer and advances the
        /// state. Example: a 30-byte chunk whose header announces 10 body bytes first copies 24
        /// bytes and switches to data with _needSize 10. It then copies the remaining 6, leaving
        /// _needSize 4, and the next chunk's first 4 bytes complete the body. Returns the number of
        /// bytes consumed.
        /// </summary>
        private int recvProc(byte[] buffer, int offset, int count)
        {
            var retval = 0;
            var wantLen = 0;
            var deltaLen = 0;
            var totalLen = count;
            try
            {
                while (count > 0)
                {
                    // count always equals totalLen - retval here, because both change by readSize
                    // on every pass, so deltaLen and readSize always match.
                    wantLen = totalLen - retval;
                    if (_needSize > wantLen)
                    {
                        deltaLen = wantLen; // all data is less than expected
                    }
                    else
                    {
                        deltaLen = _needSize; // all data is equal or more than expected
                    }

                    Array.Copy(buffer, offset + retval, _recvBuffer, _wrOffset, deltaLen);
                    int readSize;
                    if (count <= _needSize)
                    {
                        readSize = count;
                    }
                    else
                    {
                        readSize = _needSize;
                    }

                    retval += readSize;
                    _wrOffset += readSize;

                    switch (this._recvState)
                    {
                        case RecvState.RecvHeader:
                            _needSize -= readSize;
                            if (_needSize == 0)
                            {
                                // pkt recv over
                                var csum = Misc.CheckSum(_recvBuffer, 0, 22);
                                var pkt_csum = BitConverter.ToInt16(_recvBuffer, 22);
                                if (csum == pkt_csum)
                                {
                                    _sequence = BitConverter.ToInt32(_recvBuffer, 4);
                                    _type = BitConverter.ToInt16(_recvBuffer, 8);
                                    _what = BitConverter.ToInt16(_recvBuffer, 10);
                                    _arg = BitConverter.ToInt32(_recvBuffer, 12);
                                    _dataLen = BitConverter.ToInt32(_recvBuffer, 16);
                                    if (_dataLen > 0)
                                    {
                                        // Lengths above 10 MiB (10,485,760 bytes) close the
                                        // connection. break leaves only the switch, so any
                                        // remaining bytes of this chunk are still parsed as a new
                                        // header.
                                        if (_dataLen > (1024*1024*10)) // 10M
                                        {
                                            SystemLogCtrl.Info("UDSProtocol::rcvProc() _dataLen bugs:" + _dataLen);
                                            Close();
                                            _needSize = 24;
                                            _wrOffset = 0;
                                            break;
                                        }

                                        _wrOffset = 0;
                                        _needSize = _dataLen;
                                        _recvState = RecvState.RecvData;
                                        // Each body gets a fresh array, so a handler may keep the
                                        // buffer it is given.
                                        _recvBuffer = new byte[_dataLen];
                                    }
                                    else // data length == 0,no data content
                                    {
                                        // A zero or negative length means a header-only packet,
                                        // delivered at once with a null buffer. This call has no
                                        // try of its own, so an exception from it ends work on the
                                        // current chunk through the outer catch.
                                        _needSize = 24;
                                        _wrOffset = 0;
                                        _recvBuffer = _recvHeadBuffer;
                                        this.OnPacketReceived(_sequence, _type, _what, _arg, null, 0, 0);
                                    }
                                }
                                else
                                {
                                    // Only the checksum decides validity. On a mismatch the 24
                                    // bytes are dropped and header collection restarts at the next
                                    // byte of the stream.
                                    SystemLogCtrl.Error("header check failed：" + csum + ":" + pkt_csum + ":" + _tcpClient);
                                    _needSize = 24;
                                    _wrOffset = 0;
                                }
                            }

                            break;
                        case RecvState.RecvData:
                            _needSize -= readSize;
                            if (_needSize == 0)
                            {
                                // State is reset before the handler runs, so the next header is
                                // parsed correctly even if the handler throws.
                                var body = _recvBuffer;
                                _recvBuffer = _recvHeadBuffer;
                                _needSize = 24;
                                _wrOffset = 0;
                                _recvState = RecvState.RecvHeader;
                                try
                                {
                                    this.OnPacketReceived(_sequence, _type, _what, _arg, body, 0, _dataLen);
                                }
                                catch (Exception ex)
                                {
                                    SystemLogCtrl.Error("OnPacketReceived:" + ex);
                                }
                            }

                            break;
                        default:
                            SystemLogCtrl.Info("UDSProtocol::rcvProc() default case shouldn't happened.\n");
                            break;
                    }

                    // retval has already advanced by readSize, so the next pass copies from where
                    // this one stopped.
                    count -= readSize;
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("recvProc:" + ex + " should never happened.");
            }

            return retval;
        }

        /// <summary>
        /// Closing the client makes a pending or later Read on the receiving thread fail, which
        /// ends its loop and raises OnDisconnected.
        /// </summary>
        public void Close()
        {
            if (_tcpClient != null)
            {
                Thread.Sleep(30);
                _tcpClient.Close();
            }
        }

        protected virtual void OnDisconnected()
        {

        }

        protected virtual void OnConnected()
        {

        }
    }

    /// <summary>
    /// Request, Post and Response put their constant at offset 8, where the receiver reads it as
    /// type, and put the caller's what at offset 10 and arg1 at offset 12.
    /// </summary>
    public class WiseTcpSession : TcpSession
    {
        private const short WHAT_REQUEST = 0x5251; //'RQ'
        private const short WHAT_POST = 0x504F; //'PO'
        private const short WHAT_REPONSE = 0x5250; //'RP'

        public WiseTcpSession(bool isPrivate)
            : base(isPrivate)
        {


        }

        /// <summary>
        /// Sealed, so subclasses override OnPost, OnResponse or OnRequest instead; a type that
        /// matches none of the three constants is dropped without notice.
        /// </summary>
        protected sealed override void OnPacketReceived(int sequence, short type, short what, int arg, byte[] buffer, int offset, int count)
        {
            switch (type)
            {
                case WHAT_POST:
                    OnPost(sequence, what, arg, buffer, offset, count);
                    break;
                case WHAT_REPONSE:
                    OnResponse(sequence, what, arg, buffer, offset, count);
                    break;
                case WHAT_REQUEST:
                    OnRequest(sequence, what, arg, buffer, offset, count);
                    break;
            }
        }

        protected virtual void OnResponse(int sequence, short what, int param, byte[] buffer, int offset, int count)
        {
        }

        protected virtual void OnPost(int sequence, short what, int param, byte[] buffer, int offset, int count)
        {
        }

        protected virtual void OnRequest(int sequence, short what, int param, byte[] buffer, int offset, int count)
        {
        }

        /// <summary>
        /// Each helper returns SendPacket's result: the frame length on success or -1 on failure.
        /// Overloads without a buffer send a header-only packet.
        /// </summary>
        public int Request(int sequence, short what, int arg1)
        {
            return SendPacket(sequence, WHAT_REQUEST, what, arg1, null, 0, 0);
        }

        public int Request(int sequence, short what, int arg1, byte[] buffer, int offset, int count)
        {
            return SendPacket(sequence, WHAT_REQUEST, what, arg1, buffer, offset, count);
        }

        public int Post(int sequence, short what, int arg1)
        {
            return SendPacket(sequence, WHAT_POST, what, arg1, null, 0, 0);
        }

        public int Post(int sequence, short what, int arg1, byte[] buffer, int offset, int count)
        {
            return SendPacket(sequence, WHAT_POST, what, arg1, buffer, offset, count);
        }

        public int Response(int sequence, short what, int arg1)
        {
            return SendPacket(sequence, WHAT_REPONSE, what, arg1, null, 0, 0);
        }

        public int Response(int sequence, short what, int arg1, byte[] buffer, int offset, int count)
        {
            return SendPacket(sequence, WHAT_REPONSE, what, arg1, buffer, offset, count);
        }
    }


}
