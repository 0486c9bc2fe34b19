/*
 * Defines the per-connection Listener that Startup's server drives, plus MSTest methods for
 * message parsing and a standalone echo server. Listener passes each message to a NovaHubCenter
 * keyed by the connection's id, and the center's output goes back on the same socket. test feeds
 * hand-built envelopes to Listener and the deserializer. test1 starts a server and relays console
 * lines to clients until "exit" is typed.
 */
using Fleck;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;
using Evtavo.Platform.Hub;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace Evtavo.Platform.WebSocket.ServerApp
{
    using JsonConvert = Newtonsoft.Json.JsonConvert;
    public class Listener
    {
       
        /// <summary>
        /// Per-instance hub, so any state it keeps is separate for each connection when Startup
        /// creates one Listener per socket.
        /// </summary>
        NovaHubCenter novaHubCenter = new NovaHubCenter();

        /// <summary>
        /// Used only by OnOpen and OnClose here; with one Listener per connection it holds at most
        /// that one socket.
        /// </summary>
        List<IWebSocketConnection> allSockets = new List<IWebSocketConnection>();

        public void OnMessage(IWebSocketConnection scoket, string message, string modelDate = "")
        {
            
            // The connection id string is the key, and the callback ignores the key it gets back,
            // so every reply is sent to the socket that sent the message.
            novaHubCenter.NovaDistribute(message, scoket.ConnectionInfo.Id.ToString(), (str, key) =>
            {
                scoket.Send(str);
            }, modelDate);
        }
        public void OnOpen(IWebSocketConnection scoket)
        {
            allSockets.Add(scoket);
        }
        public void OnClose(IWebSocketConnection scoket)
        {
            allSockets.Remove(scoket);
        }
    }

    [TestClass]
    public class Test
    {

        /// <summary>
        /// Null when the ServiceUri setting is missing, which test1 covers with its fallback
        /// address.
        /// </summary>
        static string ServerURI = ConfigurationManager.AppSettings["ServiceUri"];        
        public IDisposable SignalR { get; set; }
        [TestMethod]
        public void test()
        {
            // Only TargetInvocationException is swallowed; any other exception still fails the
            // test.
            try
            {
                
                string strMode = "{\"GId\":\"xxxxxxxxxxxxxxxxx\",\"Key\":\"xxxxxxxxxxxxxxxxx\",\"Action\":1,\"Data\":\"{\"TransactionList\":{\"Sn\":\"BZWA17422J1X20000008\",\"What\":153,\"Action\":4,\"Type\":0,\"JsonData\":\"{\\\"source\\\":{\\\"type\\\":1,\\\"platform\\\":1},\\\"taskArray\\\":[{\\\"type\\\":\\\"STATUS_FUNCTIONPOWER\\\",\\\"action\\\":5,\\\"data\\\":null}]}\"}}\"}";
                // Data is a JSON-escaped string holding a TransactionList array, whose JsonData is
                // escaped once more, so it takes three deserialization levels to reach the task
                // data.
                string strMode2 = "{ \"GId\":\"xxxxxxxxxxxxxxxxx\",\"Key\":\"xxxxxxxxxxxxxxxxx\",\"Action\":1,\"Data\":\"{\\\"TransactionList\\\":[{\\\"Sn\\\":\\\"BZWA17422J1X20000008\\\",\\\"What\\\":153,\\\"Action\\\":0,\\\"Type\\\":0,\\\"JsonData\\\":\\\"{\\\\\\\"source\\\\\\\":{\\\\\\\"type\\\\\\\":1,\\\\\\\"platform\\\\\\\":3},\\\\\\\"taskArray\\\\\\\":[{\\\\\\\"type\\\\\\\":\\\\\\\"MANUAL_RELAYPOWER\\\\\\\",\\\\\\\"action\\\\\\\":4,\\\\\\\"data\\\\\\\":[{\\\\\\\"conditions\\\\\\\":[{\\\\\\\"status\\\\\\\":0,\\\\\\\"powerIndex\\\\\\\":0,\\\\\\\"type\\\\\\\":\\\\\\\"本板电源\\\\\\\"}],\\\\\\\"portIndex\\\\\\\":0,\\\\\\\"connectIndex\\\\\\\":1}]}]}\\\"}]}\"}";
                Listener ss = new Listener();
                // Passes a null socket, so NovaDistribute receives its key from null's
                // ConnectionInfo.
                ss.OnMessage(null, strMode2,"");

                var strModel2 = JsonConvert.DeserializeObject<NovaHubModel>(strMode2);
                var strModel = JsonConvert.DeserializeObject<NovaHubModel>(strMode);

                // Newtonsoft accepts single-quoted strings, so Data receives the inner object text
                // here without backslash escaping.
                var model = JsonConvert.DeserializeObject<NovaHubModel>("{\"GId\": \"xxxxxxxxxxxxxxxxx\",\"Key\": \"xxxxxxxxxxxxxxxxx\",\"Action\": 1,\"Data\": '{\"TransactionList\": { \"Sn\": \"BZWA17422J1X20000008\",\"What\": 153,\"Action\": 4,\"Type\": 0,\"JsonData\": { \"source\": { \"type\": 1,\"platform\": 1 },\"taskArray\": [{\"type\": \"STATUS_FUNCTIONPOWER\",\"action\": 5,\"data\": null}]}}}'}");
                                
                
            }
            catch(TargetInvocationException)
            {

            }
           
        } 

        [TestMethod]
        public void test1()
        {
            FleckLog.Level = LogLevel.Debug;
            // Shared by every connection's handlers and by the console loop below.
            List<IWebSocketConnection> allSockets = new List<IWebSocketConnection>();
            // The address comes from the ServiceUri setting; the fixed one is its fallback.
            var server = new WebSocketServer(ServerURI ?? "ws://10.10.10.147:17700");
            server.Start(socket =>
            {
                socket.OnOpen = () =>
                {
                    Console.WriteLine("Open!");
                    allSockets.Add(socket);
                };
                socket.OnClose = () =>
                {
                    Console.WriteLine("Close!");
                    allSockets.Remove(socket);
                };
                socket.OnMessage = message =>
                {
                    Console.WriteLine(message);
                    var key = socket.ConnectionInfo.Id;
                    // Echoes each message to all connected clients, not just the sender; ToList
                    // copies the list first so concurrent opens or closes cannot change it
                    // mid-iteration.
                    allSockets.ToList().ForEach(s => s.Send("Echo: " + message));
                };
            });

            // Blocks the test on console input; each line is broadcast until the exact text "exit"
            // is read.
            var input = Console.ReadLine();
            while (input != "exit")
            {
                // Iterates a snapshot, since a List modified during foreach throws
                // InvalidOperationException.
                foreach (var socket in allSockets.ToList())
                {
                    socket.Send(input);
                }
                input = Console.ReadLine();
            }
        }
    }
}
