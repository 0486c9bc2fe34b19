/*
 * Declares the program entry point, whose Main body is empty and returns at once.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Hub;
using Evtavo.Platform.WebSocket.ServerApp;

namespace Evtavo.Platform.WebSocket
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
