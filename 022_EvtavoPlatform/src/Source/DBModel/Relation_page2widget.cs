/*
 * Links a widget to its page, and to the widget group and container it belongs to, by Guid. The
 * constructor gives every new link its own uuid. The other four Guids stay Guid.Empty until
 * assigned, and the setters store any value without checking that the referenced records exist.
 */
using Evtavo.Platform.Source.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 页面对应素材表
    ///</summary>
    [Serializable]
    public class Relation_page2widget:DBBaseModel
    {
		private Guid _uuid;
		private Guid _widgetuuid;
		private Guid _widgetgroupuuid;
		private Guid _widgetcontaineruuid;
		private Guid _pageuuid;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Relation_page2widget"/> class.
		/// </summary>
		public Relation_page2widget()
        {
            // _uuid has no initializer, so this check always passes in this constructor; setting
            // uuid later replaces the generated value.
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
        /// 素材uuid
        /// </summary>
        public Guid widgetuuid
        {
            set { _widgetuuid = value; }
            get { return _widgetuuid; }
        }
        /// <summary>
        /// 组件组uuid
        /// </summary>
        public Guid widgetGroupuuid
        {
            set { _widgetgroupuuid = value; }
            get { return _widgetgroupuuid; }
        }
        /// <summary>
        /// 组件容器uuid
        /// </summary>
        public Guid widgetContaineruuid
        {
            set { _widgetcontaineruuid = value; }
            get { return _widgetcontaineruuid; }
        }
        /// <summary>
        /// 页面uuid
        /// </summary>
        public Guid pageuuid
        {
            set { _pageuuid = value; }
            get { return _pageuuid; }
        }        
        #endregion Model

    }
}
