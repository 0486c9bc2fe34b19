using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 容器—组
    ///</summary>
    [Serializable]
    public class Relation_widgetContainer2widgetGroup
    {
        
		/// <summary>
		/// This is a plain link record with no base class. All three Guids start as Guid.Empty, and
		/// the caller must assign them before saving.
		/// </summary>
		private Guid _uuid;
		private Guid _widgetContaineruuid;
		private Guid _widgetGroupuuid;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Relation_widgetContainer2widgetGroup"/> class.
		/// </summary>
	    public Relation_widgetContainer2widgetGroup()
        {
        }	

        /// <summary>
        /// uuid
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
            // Pairs a container with a widget group. Uniqueness of the pair is not enforced in
            // this type.
            set { _widgetContaineruuid = value; }
            get { return _widgetContaineruuid; }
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
