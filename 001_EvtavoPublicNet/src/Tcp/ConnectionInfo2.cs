/*
 * Holds a connection's address, port and a caller-supplied tag object, all settable after
 * construction.
 */
namespace Evtavo.Public.Net.Tcp
{
	public class ConnectionInfo2
	{
		public ConnectionInfo2(string ip, int port, object tag)
		{
			Port = port;
			IpAddress = ip;
			Tag = tag;
		}

		public string IpAddress { set; get; }
		public int Port { set; get; }
		public object Tag { set; get; }
	}
}
