/*
 * Runs a WebSocket server that supervises local app processes through a WatchDog. Open attaches
 * the session handlers, kills leftover helper processes, starts the crash breaker and then
 * listens. Each client gets a one-byte greeting on connect and then sends messages that the Parser
 * splits into an integer key and a payload. The data handler maps each key to a WatchDog action or
 * an update, and the close handler asks the WatchDog to relaunch whatever app logged in over that
 * connection. Both handlers take objLock, so watchdog work from different sessions runs one at a
 * time.
 */
using SuperWebSocket;
using System;
using System.IO;

namespace DaemonService
{
    public class DaemonServer
    {
        private readonly string TAG = "DaemonServer";

        private WebSocketServer server = new WebSocketServer();

        private Parser parser = new Parser();

        private WatchDog dog = new WatchDog();

        private CrashBreaker crashBreaker = new CrashBreaker();

        public DaemonServer()
        {
        }

        /// <summary>
        /// Holds the most recent Updater; it is only assigned when an Update message arrives.
        /// </summary>
        Updater updater = null;

        /// <summary>
        /// Shared by the close and data handlers so that registry changes and process kills from
        /// different sessions never interleave.
        /// </summary>
        private readonly object objLock = new object();

        public void Open(string host, int port)
        {
            Logger.Write(TAG, "open", "Server opens");
            server.NewDataReceived += Server_NewDataReceived;
            server.SessionClosed += Server_SessionClosed;
            server.NewSessionConnected += Server_NewSessionConnected;

            // Runs before Setup so helper processes left by an earlier run are gone before any app
            // can log in.
            dog.CleanUp();
            crashBreaker.StartCheckForCrashProcess();

            try
            {
                // When Setup fails the method returns without logging, the handlers stay attached
                // and the server is never started.
                if (!server.Setup(host, port))
                {
                    return;
                }
                server.Start();
                Logger.Write(TAG, "open", "Server Starts");
            }
            catch (Exception e)
            {
                Logger.Write(TAG, "open meet exception", e.Message);
            }
        }

        private void Server_NewSessionConnected(WebSocketSession session)
        {
            Logger.Write(TAG, "NewSessionConnected port is : ", session.RemoteEndPoint.ToString());

            // A fresh byte array is zero-filled, so the greeting is a single 0 byte, unlike the 1
            // byte sent back after Login.
            byte[] bytes = new byte[1];
            session.Send(bytes, 0, 1);
           
        }

        public void Close()
        {
            server.NewDataReceived -= Server_NewDataReceived;
            server.SessionClosed -= Server_SessionClosed;

            server.Stop();
            server.Dispose();
        }

        private void Server_SessionClosed(WebSocketSession session, SuperSocket.SocketBase.CloseReason value)
        {

            lock (objLock)
            {
                // The client's remote port is the key its app was registered under at Login, so a
                // dropped connection maps back to its app; a port that never logged in is only
                // logged by LaunchByPort.
                dog.LaunchByPort(session.RemoteEndPoint.Port);
            }
        }

        private void Server_NewDataReceived(WebSocketSession session, byte[] value)
        {
            lock (objLock) { 
            // The remote port identifies the connection; the WatchDog uses it as the registry key.
            int port = session.RemoteEndPoint.Port;
            int key;
            byte[] data;
            parser.parse(value, out key, out data);

            switch (key)
            {
                case Constant.Login:
                    Logger.Write(TAG, "Server_NewDataReceived", "Login received point is :" + session.RemoteEndPoint);
                    dog.Checkin(port, parser.convert<AppInfo>(data));
                    // Acknowledges the login with a single byte of value 1.
                    byte[] value0 = new byte[1];
                    value0[0] = 1;
                    session.Send(value0, 0, 1);
                    break;
                case Constant.Logout:
                    Logger.Write(TAG, "Server_NewDataReceived", "Logout received point is :" + session.RemoteEndPoint);
                    dog.Checkout(port, parser.convert<AppInfo>(data));
                    break;
                case Constant.Restart:
                    Logger.Write(TAG, "Server_NewDataReceived", "Restart received  point is :" + session.RemoteEndPoint);
                    dog.RestartAllApps();
                    break;
                case Constant.Update:
                    Logger.Write(TAG, "Server_NewDataReceived", "Update received  point is :" + session.RemoteEndPoint);
                    // Kills every registered app, then waits 2000 ms before updating; objLock
                    // stays held throughout, so messages from other sessions wait until Update
                    // returns.
                    dog.CheckoutAndKillAll();
                    System.Threading.Thread.Sleep(2000);

                    updater = new Updater(parser.convert<UpdateInfo>(data));
                    updater.Update();
                    break;
                case Constant.Reload:
                    Logger.Write(TAG, "Server_NewDataReceived", "Reload received  point is :" + session.RemoteEndPoint);
                    dog.Reload();
                    break;
                case Constant.KILLALLAPPS:
                    Logger.Write(TAG, "Server_NewDataReceived", "killall received  point is :" + session.RemoteEndPoint);
                    dog.CheckoutAndKillAll();
                    break;
                case Constant.RESTARTALLAPPS:
                        Logger.Write(TAG, "Server_NewDataReceived", "restartall received  point is :" + session.RemoteEndPoint);
                        string path = parser.convert<AppInfo>(data).path;
                        string args = parser.convert<AppInfo>(data).arguments;
                        // Only a path that some app checked in from earlier, and that still exists
                        // on disk, is relaunched; anything else is just logged.
                        if (dog.IsCheckedInPath(path) && File.Exists(path))
                        {
                            dog.Openlocalexe(path, args);
                        }
                        else {
                            Logger.Write(TAG, "Server_NewDataReceived", "restartall file is not exist or not checked in : " + path);
                        }
                        break;
                default:
                    Logger.Write(TAG, "Server_NewDataReceived", "Unknow What received point is :" + session.RemoteEndPoint);
                    break;
            }
            
            }
        }
    }

    class ReturnData
    {
        public bool result;
    }

}
