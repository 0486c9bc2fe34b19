/*
 * Pairs a scene with a playlist by Guid, and each link gets its own generated uuid on
 * construction. sceneuuid and playlistuuid start as Guid.Empty and are stored as given.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 节目-场景
    ///</summary>
    [Serializable]
    public class Relation_playlist2scene : DBBaseModel
    {
        
		private Guid _uuid;
		private Guid _sceneuuid;
		private Guid _playlistuuid;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Relation_playlist2scene"/> class.
		/// </summary>
        public Relation_playlist2scene()
        {
            // This is always true on a fresh object, so a new Guid is assigned; setting uuid
            // afterwards overwrites it.
            if (_uuid == default(Guid))
            {
                _uuid = Guid.NewGuid();
            }
        }	

        public Guid uuid
        {
            set { _uuid = value; }
            get { return _uuid; }
        }
        /// <summary>
        /// 场景uuid
        /// </summary>
        public Guid sceneuuid
        {
            set { _sceneuuid = value; }
            get { return _sceneuuid; }
        }
        /// <summary>
        /// 节目uuid
        /// </summary>
        public Guid playlistuuid
        {
            set { _playlistuuid = value; }
            get { return _playlistuuid; }
        }        
        #endregion Model

    }
}
