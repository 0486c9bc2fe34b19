/*
 * Data carriers for login: HttpLoginParameter gathers one device's login fields, and
 * LoginResultError holds mRemainTime and errorDiscription, the field name the managers here read
 * from error descriptions.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Source;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
    /// <summary>
    /// No access modifier, so the class is internal to this assembly.
    /// </summary>
    class HttpLoginParameter
    {
        public string sn { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string clientId { get; set; }
        public string clientName { get; set; }
        public int loginType { get; set; }
        public source source { get; set; }

        /// <summary>
        /// Argument order differs from property order: loginType comes before _source, and clientId
        /// and clientName come last.
        /// </summary>
        public HttpLoginParameter(string sn, string username, string password, int loginType, source _source,string clientId,string clientName)
        {
            this.sn = sn;
            this.username = username;
            this.password = password;
            this.clientId = clientId;
            this.clientName = clientName;
            this.loginType = loginType;
            this.source = _source;
        }

    } 

    public class LoginResultError
    {
        public string mRemainTime;
        public string errorDiscription;
    }
}
