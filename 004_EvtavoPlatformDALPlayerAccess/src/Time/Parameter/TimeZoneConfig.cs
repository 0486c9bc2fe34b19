/*
 * Carries a time zone name with a long timestamp value; both are stored as given, without
 * conversion or validation.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Time.Parameter
{
    [DataContract]
    public class TimeZoneConfig
    {
        private long _utcTimeMillis;

        /// <summary>
        /// This is a raw long, and nothing here converts it to a DateTime.
        /// </summary>
        [DataMember(Name = "utcTimeMillis")]
        public long UtcTimeMillis
        {
            get { return _utcTimeMillis; }
            set { _utcTimeMillis = value; }
        }

        private string _zone;

        [DataMember(Name = "zone")]
        public string Zone
        {
            get { return _zone; }
            set { _zone = value; }
        }
    }
}
