/*
 * Associates a scene with a page through their Guids. The constructor assigns a fresh uuid to each
 * new link, while sceneuuid and pageuuid begin as Guid.Empty and are stored unchanged when set.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// SCENE-PAGE关联表
    ///</summary>
    [Serializable]
    public class Relation_scene2page : DBBaseModel
    {
        
		private Guid _uuid;
		private Guid _sceneuuid;
		private Guid _pageuuid;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Relation_scene2page"/> class.
		/// </summary>
	    public Relation_scene2page()
        {
            // The field is still Guid.Empty at this point, so a Guid is always generated;
            // assigning uuid later replaces it.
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
        /// SCENE的UUID
        /// </summary>
        public Guid sceneuuid
        {
            set { _sceneuuid = value; }
            get { return _sceneuuid; }
        }
        /// <summary>
        /// PAGE的UUID
        /// </summary>
        public Guid pageuuid
        {
            set { _pageuuid = value; }
            get { return _pageuuid; }
        }

        #endregion Model

        }

}
