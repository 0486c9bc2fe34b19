/*
 * Pairs a NetworkSession2 with the connection info it was opened for, stored per sn.
 */
namespace Evtavo.Public.Net.Tcp
{
	internal class SessionWrapper2
	{
		internal SessionWrapper2(NetworkSession2 session, ConnectionInfo2 info)
		{
			Session = session;
			ConnectionInfo = info;
		}

		public NetworkSession2 Session;
		public ConnectionInfo2 ConnectionInfo;
	}
}
