/*
 * Checks the terminal protocol client against fake terminals on loopback: a UDP socket that
 * answers discovery, a TCP listener standing in for a terminal behind the main business session,
 * and, in two tests, PTerm.StandInTerminal reached over gateway HTTP. Framed builds a frame with
 * both checksums. Terminal accepts the session's connection, reads requests while skipping other
 * frames, and answers each request with a reply that echoes its sequence, what and action. Each
 * test starts a manager call, reads the request the terminal receives, asserts its header fields,
 * replies, and waits on an event that the callback sets, with timeouts so a lost message fails
 * instead of hanging.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.FontManagement;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Network;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Platform.DAL.Player.Access.VideoControl;
using Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter;
using Evtavo.Platform.Hub;
using Evtavo.Public.Net.Tcp;
using Evtavo.Tests.P001;
using Xunit;
using CommandHttp = Evtavo.Platform.DAL.Player.Access.TaskArray.CommandHttp;
using TaskArrayModel = Evtavo.Platform.DAL.Player.Access.TaskArray.TaskArrayModel;
using TaskItem = Evtavo.Platform.DAL.Player.Access.TaskArray.TaskItem;

namespace Evtavo.Tests.P004
{
    /// <summary>
    /// Part 004 against a hand-made terminal on loopback: discovery over UDP, and commands over the
    /// main TCP session of SessionGroupManager.
    /// </summary>
    public class TerminalProtocolTests
    {
        /// <summary>
        /// These are frame type codes, found in the header at offset 8: Read keeps only RQ frames
        /// as requests, Reply sends RP, and the Wi-Fi test pushes unsolicited PO frames.
        /// </summary>
        private const short RQ = 0x5251, PO = 0x504F, RP = 0x5250;

        /// <summary>
        /// Header fields as used here: sequence at offset 4, type at 8, what at 10, a 32-bit
        /// argument at 12 and the body length at 16, with the body from offset 24.
        /// </summary>
        private static byte[] Framed(int sequence, short type, short what, int arg, string json)
        {
            var body = Encoding.UTF8.GetBytes(json);
            var frame = TcpSessionTests.Frame(sequence, type, what, arg, body);
            // The body sum goes in first because the header sum written next covers bytes 0 to 21,
            // which include it; the reverse order would leave a stale header sum.
            BitConverter.GetBytes(TcpSessionTests.Sum(frame, 24, body.Length)).CopyTo(frame, 20);
            BitConverter.GetBytes(TcpSessionTests.Sum(frame, 0, 22)).CopyTo(frame, 22);
            return frame;
        }

        [Fact]
        public void DiscoveryReplyBecomesSearchResult()
        {
            // Binding the terminal side to the search port makes the searcher's probe arrive here;
            // the five-second receive timeout makes a missing probe throw rather than block.
            using (var terminal = new UdpClient(new IPEndPoint(IPAddress.Loopback, UdpScreenSearcher.TerminalSearchPort)))
            {
                terminal.Client.ReceiveTimeout = 5000;
                SearchResult found = null;
                var got = new ManualResetEventSlim();
                // The callback ignores results from other serial numbers, so only the reply built
                // below sets the event.
                var searcher = UdpScreenSearcher.GetInstance(r => { if (r.Sn == "SN-UDP") { found = r; got.Set(); } });
                searcher.Start();
                searcher.SearchSingleIP("127.0.0.1");

                IPEndPoint from = null;
                var request = terminal.Receive(ref from);
                // The probe is a 24-byte header with no body: type 1, the search what, and at
                // offset 12 the port the searcher listens on for replies.
                Assert.Equal(24, request.Length);
                Assert.Equal(1, BitConverter.ToInt16(request, 8));
                Assert.Equal(UdpScreenSearcher.WHAT_SEARCH, BitConverter.ToInt16(request, 10));
                Assert.Equal(UdpScreenSearcher.ListenPort, BitConverter.ToInt32(request, 12));

                // The reply echoes the probe's sequence from offset 4 and uses type 2; its JSON
                // fields are the ones the asserts below read back from SearchResult.
                var reply = Framed(BitConverter.ToInt32(request, 4), 2, UdpScreenSearcher.WHAT_SEARCH, 0,
                    "{\"sn\":\"SN-UDP\",\"productName\":\"T3\",\"platform\":\"android\",\"width\":128,\"height\":64,\"aliasName\":\"door\",\"key\":\"k1\"," +
                    "\"tcpPort\":16603,\"ftpPort\":16604,\"syssetTcpPort\":16605,\"syssetFtpPort\":16606,\"logined\":true,\"loginedUsernames\":[\"bob\"]," +
                    "\"privacy\":true,\"terminalEntrancePortHttps\":16674,\"terminalEntrancePortWebSocket\":16673}");
                // Sent to the probe's source address, but to the listen port carried in the probe
                // rather than the probe's source port.
                terminal.Send(reply, reply.Length, new IPEndPoint(from.Address, BitConverter.ToInt32(request, 12)));

                Assert.True(got.Wait(5000));
                // The result's address is compared with the probe's sender, since the JSON carries
                // no address.
                Assert.Equal(from.Address.ToString(), found.IpAddress);
                Assert.Equal("T3", found.ProductName);
                Assert.Equal("android", found.Platform);
                Assert.Equal(128, found.ScreenWidth);
                Assert.Equal("door", found.ScreenAliasName);
                Assert.Equal(16603, found.TcpPort);
                Assert.Equal(16605, found.SyssetTcpPort);
                Assert.Equal(16606, found.SyssetFtpPort);
                Assert.True(found.HasUserLogined && found.Privacy);
                Assert.Equal(new[] { "bob" }, found.loginedUsernames);
                Assert.Equal(16674, found.TerminalEntrancePortHttps);
                PTerm.Searcher.Close(searcher);
            }
        }

        /// <summary>
        /// A terminal on loopback behind the main business session of SessionGroupManager.
        /// </summary>
        private class Terminal : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            /// when connecting.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Stream stream;
            public readonly string Sn;

            public Terminal(string sn)
            {
                Sn = sn;
                listener.Start();
                var connected = new ManualResetEventSlim();
                var manager = SessionGroupManager.Instance.MainBusinessSessionManager;
                // The handler is assigned before ConnectAsync so that a connection completing at
                // once is not missed, and it reacts only to this terminal's serial number.
                manager.DidConnected = (s, info) => { if (s == sn) connected.Set(); };
                manager.ConnectAsync(sn, new ConnectionInfo("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port), false);
                // Blocks until the session manager connects; the constructor then waits up to five
                // seconds for DidConnected, so a constructed Terminal has a live session.
                stream = listener.AcceptTcpClient().GetStream();
                // A 20-second read timeout makes a request that never comes throw instead of
                // hanging the test.
                stream.ReadTimeout = 20000;
                Assert.True(connected.Wait(5000));
            }

            /// <summary>
            /// The next request (heartbeats skipped): header and body text.
            /// </summary>
            public Tuple<byte[], string> Read()
            {
                // Loops past any frame whose type is not RQ, such as heartbeats, and reads its
                // body too, so the next header starts on a frame boundary.
                while (true)
                {
                    var header = ReadExactly(24);
                    var body = Encoding.UTF8.GetString(ReadExactly(BitConverter.ToInt32(header, 16)));
                    if (BitConverter.ToInt16(header, 8) == RQ) return Tuple.Create(header, body);
                }
            }

            public void Reply(byte[] request, string json)
            {
                // Only the low byte of the argument, the action, is echoed, shifted up to bits 16
                // to 23. Example: the USB state request carries 5 | 6 << 8 = 1541, so request[12]
                // is 5 and the reply argument is 5 << 16 = 327680.
                int action = request[12];
                Write(Framed(BitConverter.ToInt32(request, 4), RP, BitConverter.ToInt16(request, 10), action << 16, json));
            }

            public void Write(byte[] frame)
            {
                stream.Write(frame, 0, frame.Length);
            }

            private byte[] ReadExactly(int count)
            {
                var buffer = new byte[count];
                // Stream.Read may return fewer bytes than asked for, so reading continues until
                // count bytes are in; a return of 0 means the peer closed the connection.
                for (int done = 0; done < count;)
                {
                    int read = stream.Read(buffer, done, count - done);
                    if (read == 0) throw new EndOfStreamException();
                    done += read;
                }
                return buffer;
            }

            public void Dispose()
            {
                // Closes the manager's session for this serial number before the listener stops
                // accepting.
                SessionGroupManager.Instance.MainBusinessSessionManager.Close(Sn);
                listener.Stop();
            }
        }

        [Fact]
        public void CommandsGoOutWithTheirCodesAndRepliesAreRead()
        {
            using (var terminal = new Terminal("SN-TCP"))
            {
                LoginResult login = null;
                var loggedIn = new ManualResetEventSlim();
                // The login request is the first frame the terminal reads; its header packs action
                // 6 into the low byte of the argument and the login type into the next byte.
                new LoginManager().TryLogin("SN-TCP", "admin", "123456", LoginType.BizLogic, r => { login = r.t; loggedIn.Set(); }, null);
                var request = terminal.Read();
                // what 0, action 6 (open), type = LoginType; the body names the user.
                Assert.Equal(0, BitConverter.ToInt16(request.Item1, 10));
                Assert.Equal(6 | (int)LoginType.BizLogic << 8, BitConverter.ToInt32(request.Item1, 12));
                Assert.Contains("\"username\":\"admin\"", request.Item2);
                terminal.Reply(request.Item1, "{\"sn\":\"SN-TCP\",\"validition\":true,\"logined\":true}");
                Assert.True(loggedIn.Wait(5000));
                Assert.True(login.AccountValid && login.TrySuccess);

                USBState usb = null;
                var read = new ManualResetEventSlim();
                // Sent after login on the same session; the asserts expect what 22 with action 5
                // and type 6.
                new AdvanceFeatureManager().GetUSBState("SN-TCP", r => { usb = r.t; read.Set(); }, null);
                request = terminal.Read();
                Assert.Equal(22, BitConverter.ToInt16(request.Item1, 10));
                Assert.Equal(5 | 6 << 8, BitConverter.ToInt32(request.Item1, 12));
                terminal.Reply(request.Item1, "{\"IsEnable\":true}");
                Assert.True(read.Wait(5000));
                Assert.True(usb.IsEnable);
            }

            int code = 0;
            // SN-NONE has no session, and code is checked right after the call, so the failure
            // callback is expected to report error code 18 before GetUSBState returns.
            new AdvanceFeatureManager().GetUSBState("SN-NONE", null, e => code = e.ErrorCode);
            Assert.Equal(18, code);
        }

        [Fact]
        public void WifiMonitorRegistersItsPickerAndGetsPushedLists()
        {
            using (var terminal = new Terminal("SN-WIFI"))
            {
                List<WifiDescription> list = null;
                PostChannel channel = null;
                var pushed = new ManualResetEventSlim();
                // Registering the monitor sends a picker request, what 36 with action 2 and type
                // 1, whose body names the WIFI_STATE_CHANGED event.
                new WifiManager().MonitorWifiList("SN-WIFI", (l, c, sn) => { list = l; channel = c; pushed.Set(); });
                var request = terminal.Read();
                Assert.Equal(36, BitConverter.ToInt16(request.Item1, 10));
                Assert.Equal(2 | 1 << 8, BitConverter.ToInt32(request.Item1, 12));
                Assert.Contains("\"type\":\"WIFI_STATE_CHANGED\"", request.Item2);
                // An empty reply body answers the registration.
                terminal.Reply(request.Item1, "");

                // The channel opens when the picker is answered; push until the list arrives.
                for (int i = 0; i < 25 && !pushed.IsSet; i++)
                {
                    // Each push uses the loop index as its sequence and carries what 0x301, which
                    // the callback's channel must report; 25 tries of 200 ms give the channel
                    // about five seconds to open.
                    terminal.Write(Framed(i, PO, 0x301, 0, "{\"result\":[{\"ssid\":\"net1\"}]}"));
                    pushed.Wait(200);
                }
                Assert.True(pushed.IsSet);
                Assert.Equal("net1", list[0].SSID);
                Assert.Equal(0x301, channel.What);
            }
        }

        [Fact]
        public void PowerModeWrittenAfterAnotherTaskSendsItsOwnData()
        {
            using (new PTerm.StandInTerminal("--sn", "P4-GW", "--password", "pw", "--tcp-port", "16667", "--gateway-port", "16674"))
            {
                var token = PTerm.Answer.Wait<string>(done => Platform.Gateway.GatewayHttpRequest.HttpPostRequestAsync(Platform.Gateway.Url.login_Path, "127.0.0.1", 16674, "",
                    new { sn = "P4-GW", username = "admin", password = "pw", loginType = 0 }, (data, code) => done((string)Newtonsoft.Json.Linq.JObject.Parse(data)["token"]), null));
                // Wraps the given task objects in a taskArray body; the failure callback completes
                // the wait with null, so a failed request gives null.
                Func<string, string> send = tasks => PTerm.Answer.Wait<string>(done => Platform.DAL.Player.Access.TaskArray.CommandHttp.SendCommonPack_GetPower("P4-GW",
                    "{\"taskArray\":[" + tasks + "]}", done, (e, c) => done(null), "", "127.0.0.1", 16674, token));
                // One array reads the relay power state (action 5) and then writes the AUTO power
                // mode (action 4); the next request reads the mode back, to show that the write
                // took effect after the read in front of it.
                send("{\"type\":\"STATUS_RELAYPOWER\",\"action\":5},{\"type\":\"MODE_POWER\",\"action\":4,\"data\":{\"mode\":\"AUTO\"}}");
                Assert.Contains("AUTO", send("{\"type\":\"MODE_POWER\",\"action\":5}"));
            }
        }

        [Fact]
        public void TaskArrayDoneReportsSuccess()
        {
            // Builds a one-task array for the source output mode; action 4 carries the HDMI mode
            // as data, and any other action carries none.
            Func<byte, TaskArrayModel> tasks = action => new TaskArrayModel
            {
                TaskArray = new List<TaskItem> { new TaskItem { Action = action, Type = "POLICY_SOURCE_OUT_MODE", Data = action == 4 ? new { currentSourceOutMode = "HDMI" } : null } }
            };
            const string path = "/terminal/core/v1/video/source/output/mode";
            using (new PTerm.StandInTerminal("--sn", "P4-TA", "--password", "pw", "--tcp-port", "16667", "--gateway-port", "16674"))
            {
                var token = PTerm.Answer.Wait<string>(done => Platform.Gateway.GatewayHttpRequest.HttpPostRequestAsync(Platform.Gateway.Url.login_Path, "127.0.0.1", 16674, "",
                    new { sn = "P4-TA", username = "admin", password = "pw", loginType = 0 }, (data, code) => done((string)Newtonsoft.Json.Linq.JObject.Parse(data)["token"]), null));
                var set = PTerm.Answer.Wait<TaskArrayModel>(done => CommandHttp.TaskArrayExecute_Set("P4-TA", tasks(4), done, path, "127.0.0.1", 16674, token));
                Assert.Equal(1, set.IsSuccess);
                var get = PTerm.Answer.Wait<TaskArrayModel>(done => CommandHttp.TaskArrayExecute_Get("P4-TA", tasks(5), done, path, "127.0.0.1", 16674, token));
                Assert.Equal(1, get.IsSuccess);
                Assert.Contains("HDMI", ((object)get.TaskArray[0].Data).ToString());
            }
            using (var terminal = new Terminal("SN-TASK"))
            {
                TaskArrayModel got = null;
                var done = new ManualResetEventSlim();
                // The same get goes through the main business session instead of HTTP: the
                // terminal sees what 153, and a reply whose task has status 1 is expected to give
                // IsSuccess 1.
                CommandHttp.TaskArrayExecute_Get("SN-TASK", tasks(5), r => { got = r; done.Set(); }, path, "127.0.0.1", 16603, "");
                var request = terminal.Read();
                Assert.Equal(153, BitConverter.ToInt16(request.Item1, 10));
                terminal.Reply(request.Item1, "{\"taskArray\":[{\"type\":\"POLICY_SOURCE_OUT_MODE\",\"action\":5,\"status\":1,\"data\":{\"currentSourceOutMode\":\"HDMI\"}}]}");
                Assert.True(done.Wait(5000));
                Assert.Equal(1, got.IsSuccess);
            }
        }

        [Fact]
        public void SettingsConnectReportsItsOutcome()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Each call uses a new SystemConnecter and returns the success flag from its
            // CompleteEvent, or null if none arrives within five seconds, which the asserts treat
            // as a failure.
            Func<bool?> connect = () =>
            {
                bool? outcome = null;
                var got = new ManualResetEventSlim();
                var connecter = new SystemConnecter();
                connecter.CompleteEvent += (sn, isSuc, description) => { outcome = isSuc; got.Set(); };
                connecter.Connect("SN-SYS", "127.0.0.1", port, false);
                got.Wait(5000);
                return outcome;
            };
            try
            {
                // The first connect reaches the listening port and succeeds; after Stop nothing
                // listens on that port, so the second connect must report failure.
                Assert.True(connect());
                listener.Stop();
                Assert.False(connect());
            }
            finally
            {
                // Closes the settings session left over from the successful connect.
                SessionGroupManager.Instance.SyssetSessionManager.Close("SN-SYS");
                listener.Stop();
            }
        }

        [Fact]
        public void EdidReadGetsTheEdidNotTheVideoControlInfo()
        {
            using (var terminal = new Terminal("SN-EDID"))
            {
                var manager = new VideoManager();
                // Captures the video control request first, so that the EDID request that follows
                // can be compared with it.
                manager.GetVideoControlInfo("SN-EDID", null, null);
                var video = terminal.Read();
                terminal.Reply(video.Item1, "{\"isScale\":true,\"offsetX\":0,\"offsetY\":0}");

                EdidParam edid = null;
                var got = new ManualResetEventSlim();
                manager.GetEdid("SN-EDID", r => { edid = r.t; got.Set(); }, null);
                var request = terminal.Read();
                // The terminal answers the video control command with its video settings, anything else with the EDID.
                bool isVideo = BitConverter.ToInt16(request.Item1, 10) == BitConverter.ToInt16(video.Item1, 10)
                    && BitConverter.ToInt32(request.Item1, 12) == BitConverter.ToInt32(video.Item1, 12);
                terminal.Reply(request.Item1, isVideo ? "{\"isScale\":true,\"offsetX\":0,\"offsetY\":0}" : "{\"EDIDParam\":[0,255,255,0],\"fieldRate\":60}");
                Assert.True(got.Wait(5000));
                // An EDID request answered with video settings would leave Edid unset, so this
                // comparison fails if GetEdid sends the video control command.
                Assert.Equal(new byte[] { 0, 255, 255, 0 }, edid?.Edid);
                Assert.Equal(60, edid.FieldRate);
            }
        }

        [Fact]
        public void HubRequestsKeepTheirKeysAndSendEveryTransaction()
        {
            using (var terminal = new Terminal("SN-HUB"))
            {
                var keys = new Dictionary<int, string>();
                // Three signals are expected, one per transaction across both messages, which
                // means the callback runs once per transaction.
                var got = new CountdownEvent(3);
                var access = new CommonAccess();
                // The callback may run on another thread, hence the lock; it records each reply's
                // key under the what of its first transaction.
                Action<TProtocols> replied = r => { lock (keys) keys[r.TransactionList[0].What] = r.Key; got.Signal(); };
                Func<byte, TProtocol> t = what => new TProtocol { Sn = "SN-HUB", What = what, Action = 5, Type = 1, JsonData = "{}" };
                access.SendMessage(new TProtocols { Key = "a", TransactionList = new List<TProtocol> { t(22) } }, "{\"port\":16603}", replied);
                access.SendMessage(new TProtocols { Key = "b", TransactionList = new List<TProtocol> { t(23), t(24) } }, "{\"port\":16603}", replied);
                // Answers the three requests in the order they arrive, each with an empty object.
                for (int i = 0; i < 3; i++)
                {
                    var request = terminal.Read();
                    terminal.Reply(request.Item1, "{}");
                }
                Assert.True(got.Wait(5000));
                Assert.Equal("a", keys[22]);
                // Key b is found under what 24, the second transaction of its message, so each
                // transaction's reply carries its message's key.
                Assert.Equal("b", keys[24]);
            }
        }

        [Fact]
        public void FontUploadWithoutFtpChannelReportsFailure()
        {
            using (var terminal = new Terminal("SN-FONT"))
            {
                bool? ended = null;
                var got = new ManualResetEventSlim();
                var fonts = new ObservableCollection<FontInfo> { new FontInfo { FontPath = "/tmp/", FontFileName = new List<string> { "a.ttf" } } };
                // The progress callback does nothing; the end callback's flag is captured and the
                // event is set.
                new FontManagement().UpdateFontFileInfo("SN-FONT", "/tmp/", fonts, (s, p) => { }, e => { ended = e; got.Set(); });
                var request = terminal.Read();
                Assert.Equal(51, BitConverter.ToInt16(request.Item1, 10));
                // Answering the font path request, what 51, leads to an upload over an FTP channel
                // that this terminal never opens, which is expected to end with false.
                terminal.Reply(request.Item1, "{\"fontPath\":\"/fonts/\"}");
                Assert.True(got.Wait(5000));
                Assert.False(ended.Value);
            }
        }

        [Fact]
        public void VersionReplyWithoutListGivesAnEmptyList()
        {
            using (var terminal = new Terminal("SN-VER"))
            {
                List<SoftwareVersionInfo> list = null;
                var got = new ManualResetEventSlim();
                // Asks for the version of one component; the request goes out as what 1.
                new VersionManager().GetSoftwareVersion("SN-VER", new List<string> { "a" }, r => { list = r.t; got.Set(); }, null);
                var request = terminal.Read();
                Assert.Equal(1, BitConverter.ToInt16(request.Item1, 10));
                // A reply without a list is expected to give an empty list, not null; Assert.Empty
                // fails on null as well.
                terminal.Reply(request.Item1, "{}");
                Assert.True(got.Wait(5000));
                Assert.Empty(list);
            }
        }
    }
}
