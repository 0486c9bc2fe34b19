using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 组-素材
    ///</summary>
    [Serializable]
    public class Relation_widgetGroup2widget
    {
        
		/// <summary>
		/// The uuid is not generated here, so every id is Guid.Empty until set by the caller.
		/// </summary>
		private Guid _uuid;
		private Guid _widgetuuid;
		private Guid _widgetGroupuuid;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Relation_widgetGroup2widget"/> class.
		/// </summary>
	    public Relation_widgetGroup2widget()
        {
        }	

        public Guid uuid
        {
            set { _uuid = value; }
            get { return _uuid; }
        }
        /// <summary>
        /// 素材uuid
        /// </summary>
        public Guid widgetuuid
        {
            // Holds one membership of a widget in a group. A widget in several groups needs
            // several rows.
            set { _widgetuuid = value; }
            get { return _widgetuuid; }
        }
        /// <summary>
        /// 组uuid
        /// </summary>
        public Guid widgetGroupuuid
        {
            set { _widgetGroupuuid = value; }
            get { return _widgetGroupuuid; }
        }
        #endregion Model

    }
}
