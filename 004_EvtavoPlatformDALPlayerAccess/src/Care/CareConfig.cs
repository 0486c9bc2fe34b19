/*
 * Carries the eye-care settings, an on/off switch, a reminder URL and a user name. They are
 * exchanged under the contract names "state", "url" and "username".
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Care
{
    [DataContract]
    public class CareConfig
    {
        private bool _state;
        private string _url;
        private string _userName;

        /// <summary>
        /// 护眼开关
        /// </summary>
        [DataMemberAttribute(Name = "state")]
        public bool State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// 护眼提醒URL
        /// </summary>
        [DataMemberAttribute(Name = "url")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// 护眼用户名
        /// </summary>
        [DataMemberAttribute(Name = "username")]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Leaves State false and both Url and UserName null.
        /// </summary>
        public CareConfig()
        {
        }
        /// <summary>
        /// Sets all three values through the properties. Nothing is checked, so a null or empty URL
        /// or user name is kept as given.
        /// </summary>
        public CareConfig(bool state,string url,string userName)
        {
            State = state;
            Url = url;
            UserName = userName;
        }
    }
}
