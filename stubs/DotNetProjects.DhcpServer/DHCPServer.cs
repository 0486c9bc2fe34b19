// Stand-in for DotNetProjects.DhcpServer (not served): a UDP server on port 67 that hands each client message to its handlers.
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

namespace DotNetProjects.DhcpServer
{
    /// <summary>
    /// Listens on the given address, port 67, and raises OnDataReceived for every BOOTREQUEST, one at a
    /// time on its own thread. Replies go out from the same socket (see DHCPRequest.SendDHCPReply).
    /// </summary>
    public class DHCPServer : IDisposable
    {
        public const int ServerPort = 67;
        public const int ClientPort = 68;

        public delegate void DHCPDataReceivedEventHandler(DHCPRequest dhcpRequest);
        public event DHCPDataReceivedEventHandler OnDataReceived;

        /// <summary>Where answers to clients that have no address yet are sent.</summary>
        public IPAddress BroadcastAddress = IPAddress.Broadcast;
        /// <summary>The interface the answers leave by: the one that holds the address the socket is bound to.</summary>
        public NetworkInterface SendDhcpAnswerNetworkInterface;

        private readonly IPAddress bindIp;
        private Socket socket;

        public DHCPServer(IPAddress bindIp)
        {
            this.bindIp = bindIp;
        }

        /// <summary>Binds the socket (errors propagate) and starts the receive thread.</summary>
        public void Start()
        {
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
            socket.Bind(new IPEndPoint(bindIp, ServerPort));
            new Thread(Receive) { IsBackground = true, Name = "DHCPServer " + bindIp }.Start(socket);
        }

        private void Receive(object state)
        {
            var s = (Socket)state;
            var buffer = new byte[1500];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n;
                try { n = s.ReceiveFrom(buffer, ref from); }
                catch (SocketException) { if (socket != s) return; continue; }
                catch (ObjectDisposedException) { return; }
                var request = DHCPRequest.Parse(buffer, n, this);
                if (request == null) continue;
                try { OnDataReceived?.Invoke(request); }
                catch (Exception) { }
            }
        }

        internal void Send(byte[] packet, IPEndPoint to)
        {
            socket?.SendTo(packet, to);
        }

        public void Dispose()
        {
            var s = socket;
            socket = null;
            s?.Close();
        }
    }
}
