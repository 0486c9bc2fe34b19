/*
 * Data contract that pairs a screen alias with its registered address, serialized as aliasName and
 * registerAddress.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    [DataContract]
    public class ScreenUserInfo
    {
        private string _aliasName;/*屏体别名*/
        private RegisterAddress _registerAddress;/*注册地址*/
        [DataMember(Name = "aliasName")]
        public string AliasName
        {
            get { return _aliasName; }
            set { _aliasName = value; }
        }

        [DataMember(Name = "registerAddress")]
        public RegisterAddress RegisterAddress
        {
            get { return _registerAddress; }
            set { _registerAddress = value; }
        }

        public ScreenUserInfo(string aliasName, RegisterAddress rAddress)
        {
            _aliasName = aliasName;
            _registerAddress = rAddress;
        }
        /// <summary>
        /// Chains to the main constructor, so a default instance gets the fixed default alias and a
        /// null address, which serializes as null unless set.
        /// </summary>
        public ScreenUserInfo()
            :this("nova-screen", null)
        {
        }
    }
}
