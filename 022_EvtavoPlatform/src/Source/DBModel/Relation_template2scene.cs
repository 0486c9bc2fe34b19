/*
 * Pairs a scene with a playlist by Guid for templates. Its constructor is empty and it does not
 * derive from DBBaseModel, so uuid, sceneuuid and playlistuuid all stay Guid.Empty until the
 * caller sets them; no Guid is generated here.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 模板场景关系
    ///</summary>
    [Serializable]
    public class Relation_Template2scene
    {
        
		private Guid _uuid;
		private Guid _sceneuuid;
		private Guid _playlistuuid;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Relation_Template2scene"/> class.
		/// </summary>
	    public Relation_Template2scene()
        {
        }	

        /// <summary>
        /// No fresh Guid is made, so two links that are left unset share the same Guid.Empty uuid.
        /// </summary>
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
