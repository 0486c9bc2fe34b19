/*
 * Data record for a server entry with an id, a name, a numeric type, an address and a
 * last-modified time. Each value sits behind a property with no validation. Three constructors
 * build an empty record, a record without an id, or a full one.
 */
using System;

namespace Evtavo.Platform.Model.DBModel
{
    public class CustomServer
    {
        /// <summary>
        /// id
        /// </summary>
        private int _id;
        /// <summary>
        /// 服务器名称
        /// </summary>
        private string _name;
        /// <summary>
        /// 服务器类型
        /// </summary>
        private int _type;
        /// <summary>
        /// 服务器Url
        /// </summary>
        private string _address;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        private DateTime _update_time = System.DateTime.Now;
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public string address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        public DateTime update_time
        {
            get
            {
                return _update_time;
            }
            set
            {
                _update_time = value;
            }
        }
        /// <summary>
        /// Leaves id at 0 and the strings null. update_time keeps the DateTime.Now value that the
        /// field initializer captured when the object was created.
        /// </summary>
        public CustomServer()
        {

        }

        /// <summary>
        /// For records whose id is not known yet, so id stays 0 and the given time replaces the
        /// creation-time default. Example: CustomServer("A", 1, "addr", t) yields id 0 and
        /// update_time t.
        /// </summary>
        public CustomServer(string nname, int ttype, string aaddress, DateTime time)
        {
            name = nname;
            type = ttype;
            address = aaddress;
            update_time = time;
        }
        /// <summary>
        /// Fills every field, including id, so it suits rebuilding an existing record. Values are
        /// stored exactly as passed.
        /// </summary>
        public CustomServer(int iid, string nname, int ttype, string aaddress, DateTime time)
        {
            id = iid;
            name = nname;
            type = ttype;
            address = aaddress;
            update_time = time;
        }
    }
}
