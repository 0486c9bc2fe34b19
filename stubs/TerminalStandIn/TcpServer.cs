// Plain stand-in for the LED terminal: 001's packet framing, its TCP sessions (login, heartbeat, requests) and discovery (UDP).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TerminalStandIn
{
    /// <summary>
    /// 001's 24-byte little-endian header: flag @0, sequence @4, type @8, what @10, arg @12, body length @16,
    /// body checksum @20 (UDP only), header checksum @22 (sum of bytes 0-21, low 16 bits).
    /// </summary>
    internal static class Packet
    {
        public const int Flag = 0x4E4F5641;
        public const short RQ = 0x5251, PO = 0x504F, RP = 0x5250;

        public static short CheckSum(byte[] buffer, int offset, int count)
        {
            int sum = 0;
            for (int i = offset; i < offset + count; i++) sum += buffer[i];
            return unchecked((short)sum);
        }

        public static byte[] Frame(int sequence, short type, short what, int arg, byte[] body, bool bodySum)
        {
            int length = body == null ? 0 : body.Length;
            var frame = new byte[24 + length];
            BitConverter.GetBytes(Flag).CopyTo(frame, 0);
            BitConverter.GetBytes(sequence).CopyTo(frame, 4);
            BitConverter.GetBytes(type).CopyTo(frame, 8);
            BitConverter.GetBytes(what).CopyTo(frame, 10);
            BitConverter.GetBytes(arg).CopyTo(frame, 12);
            BitConverter.GetBytes(length).CopyTo(frame, 16);
            if (length > 0) body.CopyTo(frame, 24);
            if (bodySum) BitConverter.GetBytes(CheckSum(frame, 24, length)).CopyTo(frame, 20);
            BitConverter.GetBytes(CheckSum(frame, 0, 22)).CopyTo(frame, 22);
            return frame;
        }

        public static bool IsValid(byte[] header)
        {
            return BitConverter.ToInt32(header, 0) == Flag && BitConverter.ToInt16(header, 22) == CheckSum(header, 0, 22);
        }
    }

    /// <summary>
    /// One session per connection. A request's arg holds action (bits 0-7), type (8-15) and arg (16-31); the reply
    /// echoes sequence and what, its arg holds result type (24-31: 0 success, 2 error), action (16-23) and code (0-15).
    /// what 0 is the login (action 6 open, 7 close, 4 with type 5 the password); every other request needs a login.
    /// A GET (5) or READ (22) returns what was last set under its what/type; any other action keeps its body there.
    /// The heartbeat (post, sequence 0, what 3) is posted back. What 21 type 4 is the user info, as the gateway's (read; a set renames).
    /// What 153 is the task array (Terminal.Tasks). The apps (what 4, the install 12/8/1) are the gateway's (Terminal.App, by AppOps),
    /// and starting (9) or stopping (11) the play service (22/11) sets its state in the list a read of 22/11 returns.
    /// </summary>
    internal class TcpServer
    {
        private const byte OK = 0, ERROR = 2;
        private const short ERR_PERMISSION_DENIED = 11, ERR_NOT_EXISTED = 19;

        /// <summary>
        /// what/action/type of 004's AppManager (installed, running, run, stop, uninstall) and UpgradeManger's install → Terminal.App.
        /// </summary>
        private static readonly Dictionary<string, string> AppOps = new Dictionary<string, string>
        {
            ["4/5/1"] = "sys/advance/app/all", ["4/5/6"] = "running/app", ["4/4/9"] = "start/app", ["4/4/5"] = "stop/app",
            ["4/4/4"] = "uninstallApp/app", ["12/8/1"] = "upgrade"
        };
        private readonly Terminal terminal;

        public TcpServer(Terminal terminal)
        {
            this.terminal = terminal;
        }

        public void Start(IPAddress address, int port)
        {
            Listen(address, port, Serve);
        }

        /// <summary>
        /// Accepts on address:port, each client served on its own thread.
        /// </summary>
        internal static void Listen(IPAddress address, int port, Action<TcpClient> serve)
        {
            var listener = new TcpListener(address, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client)
        {
            string user = null;
            var stream = client.GetStream();
            try
            {
                while (true)
                {
                    var header = ReadExactly(stream, 24);
                    var body = ReadExactly(stream, BitConverter.ToInt32(header, 16));
                    if (!Packet.IsValid(header)) break;
                    int sequence = BitConverter.ToInt32(header, 4);
                    short type = BitConverter.ToInt16(header, 8), what = BitConverter.ToInt16(header, 10);
                    int arg = BitConverter.ToInt32(header, 12);
                    if (type == Packet.PO && sequence == 0 && what == 3)
                    {
                        Send(stream, Packet.Frame(0, Packet.PO, 3, 0, null, false));
                    }
                    else if (type == Packet.RQ)
                    {
                        byte action = (byte)arg, kind = (byte)(arg >> 8);
                        var reply = Answer(what, action, kind, Encoding.UTF8.GetString(body), ref user);
                        var bytes = reply.Item3 == null ? null : Encoding.UTF8.GetBytes(reply.Item3);
                        Send(stream, Packet.Frame(sequence, Packet.RP, what, reply.Item1 << 24 | action << 16 | (ushort)reply.Item2, bytes, false));
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (user != null) terminal.Logout(user);
                client.Close();
            }
        }

        private Tuple<byte, short, string> Answer(short what, byte action, byte kind, string body, ref string user)
        {
            if (what == 0 && action == 6)
            {
                var login = terminal.Login(body, false);
                if ((bool)login["validition"]) user = (string)login["username"];
                return Tuple.Create(OK, (short)0, login.ToString(Newtonsoft.Json.Formatting.None));
            }
            if (what == 0 && action == 7)
            {
                if (user != null) terminal.Logout(user);
                user = null;
                return Tuple.Create(OK, (short)0, (string)null);
            }
            if (user == null)
            {
                return Tuple.Create(ERROR, ERR_PERMISSION_DENIED, "{\"errorDiscription\":\"not logged in\"}");
            }
            if (what == 0 && action == 4 && kind == 5)
            {
                return terminal.ChangePassword(body) ? Tuple.Create(OK, (short)0, (string)null)
                    : Tuple.Create(ERROR, ERR_PERMISSION_DENIED, "{\"errorDiscription\":\"wrong password\"}");
            }
            if (what == 53 && action == 5 && kind == 1)
            {
                return Tuple.Create(OK, (short)0, terminal.PlayLogPath());
            }
            if (what == 21 && kind == 4)
            {
                return Tuple.Create(OK, (short)0, terminal.UserInfo(action == 5 ? null : body)?.ToString(Newtonsoft.Json.Formatting.None));
            }
            if (what == 153)
            {
                return Tuple.Create(OK, (short)0, terminal.Tasks(body));
            }
            if (AppOps.TryGetValue(what + "/" + action + "/" + kind, out var op))
            {
                var app = terminal.App(op, body, out _);
                return app == null ? Tuple.Create(ERROR, ERR_NOT_EXISTED, "{\"errorDiscription\":\"no such app or file\"}")
                    : Tuple.Create(OK, (short)0, app.ToString(Newtonsoft.Json.Formatting.None));
            }
            if (what == 22 && kind == 11 && (action == 9 || action == 11))
            {
                return terminal.PlayService("tcp/22/11", body, action == 9) ? Tuple.Create(OK, (short)0, (string)null)
                    : Tuple.Create(ERROR, ERR_NOT_EXISTED, "{\"errorDiscription\":\"no such service\"}");
            }
            if (terminal.Programs.Answer(what + "/" + action + "/" + kind, body, out var program, out int failure))
            {
                return failure == 0 ? Tuple.Create(OK, (short)0, program?.ToString(Newtonsoft.Json.Formatting.None))
                    : Tuple.Create(ERROR, (short)failure, "{\"errorDiscription\":\"refused\"}");
            }
            string key = "tcp/" + what + "/" + kind;
            if (action == 5 || action == 22)
            {
                return Tuple.Create(OK, (short)0, terminal.Read(key));
            }
            if (body.Length > 0) terminal.Write(key, body);
            return Tuple.Create(OK, (short)0, (string)null);
        }

        private static void Send(Stream stream, byte[] frame)
        {
            lock (stream) stream.Write(frame, 0, frame.Length);
        }

        internal static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int done = 0; done < count;)
            {
                int read = stream.Read(buffer, done, count - done);
                if (read == 0) throw new IOException("closed");
                done += read;
            }
            return buffer;
        }
    }

    /// <summary>
    /// 004's UdpScreenSearcher: a request (type 1, what 1 all services / 2 system settings only, arg = the port to
    /// answer to) on the search port gets the discovery reply (type 2, same sequence and what) from this address.
    /// The search port is shared (address reuse), so every stand-in on the machine hears one broadcast.
    /// </summary>
    internal class Discovery
    {
        private readonly Terminal terminal;

        public Discovery(Terminal terminal)
        {
            this.terminal = terminal;
        }

        public void Start(IPAddress address, int port)
        {
            var listener = new UdpClient();
            listener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Client.Bind(new IPEndPoint(IPAddress.Any, port));
            var sender = new UdpClient(new IPEndPoint(address, 0));
            new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint from = null;
                    var request = listener.Receive(ref from);
                    if (request.Length < 24 || !Packet.IsValid(request) || BitConverter.ToInt16(request, 8) != 1) continue;
                    short what = BitConverter.ToInt16(request, 10);
                    if (what != 1 && what != 2) continue;
                    var reply = Packet.Frame(BitConverter.ToInt32(request, 4), 2, what, 0, Encoding.UTF8.GetBytes(terminal.SearchReply(what == 2)), true);
                    try
                    {
                        sender.Send(reply, reply.Length, new IPEndPoint(from.Address, BitConverter.ToInt32(request, 12)));
                    }
                    catch (SocketException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }
    }
}
