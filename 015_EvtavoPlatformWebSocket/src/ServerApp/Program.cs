/*
 * Runs a Fleck WebSocket server that gives each connection its own Listener for open, close and
 * message events. Each message is read as a NovaHubModel envelope, and its Data string is
 * deserialized again as TProtocols. When the first transaction carries a serial number, func maps
 * it to modelDate, which is passed to the Listener with the raw message.
 */
using Fleck;
using Evtavo.Platform.Hub;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Evtavo.Platform.WebSocket.ServerApp
{
    using JsonConvert = Newtonsoft.Json.JsonConvert;
    public static class Startup
    {
        /// <summary>
        /// Must be assigned before any message with a non-empty Sn arrives, because it is invoked
        /// without a null check.
        /// </summary>
        public static Func<string,string> func;
        public static void Start(string url = "ws://127.0.0.1:8080")
        {
            var server = new WebSocketServer(url);
            server.Start(socket =>
            {
                // A new Listener per connection, so each socket gets its own NovaHubCenter and
                // socket list.
                Listener Listener = new Listener();
                socket.OnOpen = () => { Listener.OnOpen(socket); };
                
                socket.OnClose = () => { Listener.OnClose(socket); };
                socket.OnMessage = message =>
                {
                    string sn = "";
                    string modelDate = "";

                    // Invalid JSON, a null Data, or an empty TransactionList leaves modelDate
                    // empty.
                    TProtocols entity = null;
                    try
                    {
                        var model = JsonConvert.DeserializeObject<NovaHubModel>(message);
                        if (model?.Data != null)
                            entity = JsonConvert.DeserializeObject<TProtocols>(model.Data);
                    }
                    catch (JsonException)
                    {
                        entity = null;
                    }
                    // Only the first transaction's Sn is used; an empty or null list yields no
                    // lookup.
                    var first = entity?.TransactionList?.FirstOrDefault();
                    if (!string.IsNullOrEmpty(first?.Sn))
                    {
                        sn = first.Sn;
                        modelDate = func.Invoke(sn);                       
                    }
                    
                    Listener.OnMessage(socket, message, modelDate);
                }; 
                
            });
        }
    }
}
