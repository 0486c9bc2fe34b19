/*
 * Internal value-type counterpart of SearchResult, with raw lower-case fields; the answering
 * service is kept as a plain string here.
 */
namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
	internal struct SearchResultParameter
	{
		public string productName;
		public string platform;
		public string sn;
		public int width;
		public int height;
		public string aliasName;
		public string hostName;
		public string key;
        public int ftpPort;
        public int tcpPort;
        public int syssetFtpPort;
        public int syssetTcpPort;
	    public bool logined;
	    public string[] loginedUsernames;
	    public bool privacy;
        public int terminalEntrancePortHttps;
        public int terminalEntrancePortWebSocket;
        public string apkName;
		/// <summary>
		/// Debug text with no separators between a value and the next label, e.g. sn "A1" and alias
		/// "Hall" give sn:A1aliasname:Halllogined:True.
		/// </summary>
		public override string ToString()
		{
			return "sn:" + sn + "aliasname:" + aliasName+"logined:"+logined;
		}
	}
}
