/*
 * Data contract for a screen's registered address, split into country, province, city, county and
 * street address. Each part is a plain string serialized under its lowercase key, and
 * ScreenUserInfo holds one instance.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    [DataContract]
    public class RegisterAddress
    {
        /// <summary>
        /// Every field starts null and nothing here checks or trims values, so empty or null parts
        /// pass to serialization as they are.
        /// </summary>
        private string _country; //国家
        private string _province; //省
        private string _city; //市/直辖市
        private string _county; //区/县
        private string _address; //街道号
        [DataMember(Name = "country")]
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }
        [DataMember(Name = "province")]
        public string Province
        {
            get { return _province; }
            set { _province = value; }
        }
        [DataMember(Name = "city")]
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }
        [DataMember(Name = "county")]
        public string County
        {
            get { return _county; }
            set { _county = value; }
        }
        [DataMember(Name = "address")]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
    }
}
