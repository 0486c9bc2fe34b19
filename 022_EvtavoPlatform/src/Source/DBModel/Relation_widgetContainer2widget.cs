/*
 * Links a widget to a widget container by Guid and derives from DBBaseModel. The constructor does
 * nothing, so unlike the scene-to-page link no uuid is generated, and all three Guids stay
 * Guid.Empty until set.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 容器-素材
    ///</summary>
    [Serializable]
    public class Relation_widgetContainer2widget : DBBaseModel
    {
        
		private Guid _uuid;
		private Guid _widgetContaineruuid;
		private Guid _widgetuuid;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Relation_widgetContainer2widget"/> class.
		/// </summary>
	    public Relation_widgetContainer2widget()
        {
        }	

        /// <summary>
        /// Callers must assign uuid themselves if each link needs a distinct identity.
        /// </summary>
        public Guid uuid
        {
            set { _uuid = value; }
            get { return _uuid; }
        }
        /// <summary>
        /// 容器uuid
        /// </summary>
        public Guid widgetContaineruuid
        {
            set { _widgetContaineruuid = value; }
            get { return _widgetContaineruuid; }
        }
        /// <summary>
        /// 素材uuid
        /// </summary>
        public Guid widgetuuid
        {
            set { _widgetuuid = value; }
            get { return _widgetuuid; }
        }
        #endregion Model

    }
}
