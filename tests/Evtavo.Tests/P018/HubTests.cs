/*
 * Checks the hub two ways. One test writes a free loopback port into the config, adds a terminal
 * to the store, starts the hub and queries it over a real WebSocket. The other passes an envelope
 * straight to NovaHubCenter.NovaDistribute and reads the reply from its callback. Both decode the
 * reply the same way: an envelope whose Data holds serialized TProtocols.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.Platform.Hub;
using Evtavo.Platform.WebSocket.ServerApp;
using Evtavo.Tests.P022;
using Evtavo.ViPlex.Express;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evtavo.Tests.P018
{
    // The main window starts the hub (InitHubUnity) on the address of WebsocketConfig.json;
    // a page on loopback sends the hub envelope (Action "0") asking for the terminal list and gets the
    // answer of ScreenHubDao (the store's terminals) back on the same socket, with the request's GId;
    // a request the hub cannot serve (an Action no handler has) is answered with the error.
    [Collection("P022 local database")]
    public class HubTests
    {
        [Fact]
        public void ScreenQueryIsAnsweredOnTheSameSocket()
        {
            // The expected text is the GId, item.What as printed, IsSuccess, then the stored
            // terminal's Sn and Alias, in the order AskForScreens formats them.
            Assert.Equal("g-1 241 1 SN-1 Hall", LocalDatabaseRun.Run(AskForScreens));
        }

        [Fact]
        public void UnservedRequestIsAnsweredWithTheError()
        {
            string reply = null;
            new NovaHubCenter().NovaDistribute("{\"GId\":\"g-2\",\"Action\":7,\"Data\":\"{}\"}", "k", (str, key) => reply = str);
            // The reply is read right after the call, so this only works when the callback has run
            // before NovaDistribute returns.
            var answer = JsonConvert.DeserializeObject<NovaHubModel>(reply);
            TProtocol item = JsonConvert.DeserializeObject<TProtocols>(answer.Data).TransactionList[0];
            // GId and Action come back unchanged, with IsSuccess 0 and ErrorCode 1.
            Assert.Equal("g-2 7 0 1", $"{answer.GId} {answer.Action} {item.IsSuccess} {item.ErrorCode}");
        }

        private static void AskForScreens()
        {
            // Port 0 lets the system pick a free port; the listener stops at once so the hub can
            // bind that same number.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Init reads the IP and Port written here, so these writes must come before it.
            ConfigFileManager.SetKeyAndValue("IP", "127.0.0.1", 2);
            ConfigFileManager.SetKeyAndValue("Port", port.ToString(), 2);
            // The terminal goes straight into the in-memory list the hub answers from.
            ScreenProtoStore.GetInstance().Screenlist.Add(new ScreenProtoModel(new ScreenProto { Sn = "SN-1", Alias = "Hall" }));
            InitHubUnity.Init();

            var ws = new ClientWebSocket();
            ws.ConnectAsync(new Uri("ws://127.0.0.1:" + port), CancellationToken.None).Wait();
            var query = new TProtocols { TransactionList = new System.Collections.Generic.List<TProtocol> {
                new TProtocol { Sn = "", What = WhatType.WHAT_SCREEN, Action = ActionType.GET_INFO } } };
            string envelope = JsonConvert.SerializeObject(new NovaHubModel { GId = "g-1", Action = 0, Data = JsonConvert.SerializeObject(query) });
            ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(envelope)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();

            byte[] buffer = new byte[4096];
            // The 5 s token bounds the wait, so a hub that never answers fails the test instead of
            // hanging it.
            var cts = new CancellationTokenSource(5000);
            WebSocketReceiveResult r = ws.ReceiveAsync(new ArraySegment<byte>(buffer), cts.Token).Result;
            var answer = JsonConvert.DeserializeObject<NovaHubModel>(Encoding.UTF8.GetString(buffer, 0, r.Count));
            TProtocol item = JsonConvert.DeserializeObject<TProtocols>(answer.Data).TransactionList[0];
            ws.Abort();
            // The screen item's JsonData holds a ScreenProtos array; its first entry is expected
            // to be the terminal added above.
            JToken screen = JObject.Parse(item.JsonData)["ScreenProtos"][0];
            LocalDatabaseRun.Result($"{answer.GId} {item.What} {item.IsSuccess} {screen["Sn"]} {screen["Alias"]}");
        }
    }
}
