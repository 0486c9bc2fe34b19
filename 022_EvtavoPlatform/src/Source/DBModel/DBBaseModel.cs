/*
 * Base for locally stored records. It carries an integer Id serialized as "id" and a Guid uuid
 * that gets a fresh value when the object is built. It also holds a delete flag and creation and
 * update times, all kept out of JSON. Both timestamps start as the local time at construction, so
 * a loaded record has its stored times only if they are assigned afterwards.
 */
using Newtonsoft.Json;
using System;
using Evtavo.Platform.ViewModel;
namespace Evtavo.Platform.Source.DBModel
{
    /// <summary>
    /// 本地数据库所有数据模型的基类
    /// </summary>
    public class DBBaseModel : ViewModelBase
    {

        private int _id;
        [JsonProperty(PropertyName = "id")]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private Guid _uuid;
        public Guid uuid
        {
            get { return _uuid; }
            set { _uuid = value; }
        }

        private int _isdelete;
        [JsonIgnore]
        public int isdelete
        {
            get { return _isdelete; }
            set { _isdelete = value; }
        }


        private DateTime _desktop_createdtime = DateTime.Now;
        [JsonIgnore]
        public DateTime desktop_createdTime
        {
            get { return _desktop_createdtime; }
            set { _desktop_createdtime = value; }
        }

        private DateTime _desktop_updatetime = DateTime.Now;
        [JsonIgnore]
        public DateTime desktop_updateTime
        {
            get { return _desktop_updatetime; }
            set { _desktop_updatetime = value; }
        }

        public DBBaseModel()
        {
            // The field is always Guid.Empty when the constructor runs, so every instance gets a
            // new Guid. A deserializer or caller that later assigns uuid replaces it.
            if (_uuid == Guid.Empty)
            {
                _uuid = Guid.NewGuid();
            }
        }
    }
}
