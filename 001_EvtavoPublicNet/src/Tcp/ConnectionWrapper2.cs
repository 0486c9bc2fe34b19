/*
 * Pairs a session's sn with its connection info, kept in the session's Tag.
 */
namespace Evtavo.Public.Net.Tcp
{
	internal class ConnectionWrapper2
	{
		internal ConnectionWrapper2(string sn, ConnectionInfo2 info)
		{
			Sn = sn;
			ConnectionInfo = info;
		}

		public string Sn;
		public ConnectionInfo2 ConnectionInfo;
	}
}
