/*
 * Holds one widget-container (window) row built from WidgetContainerData. Name, enable, z-order,
 * the background values, the window type and the duration mode are copied as they are; layout and
 * border become JSON text. Only name, enable, zOrder and backgroundColor pass through the base
 * class's SetProperty; the other setters write their fields directly.
 */
using System;
using Evtavo.Platform.Source.Data;

namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 组件容器（窗口）信息
    ///</summary>
    [Serializable]
    public class WidgetContainer : DBBaseModel
    {
        private string _name;
        /// <summary>
        /// Starts true, so a container made with the parameterless constructor is enabled.
        /// </summary>
        private bool _enable = true;
        private int? _zOrder;
        private string _backgroundColor;
        private string _backgroundDrawable;
        private string _layout;
        private string _border;
        private string _wctype;
        /// <summary>
        /// A plain int code, 0 until set; no range is enforced here.
        /// </summary>
        private int _duritionType;
        #region Model
        public WidgetContainer()
        {
        }

        /// <summary>
        /// Layout and border (which carries the fold) are stored as JSON text, the form
        /// WidgetContainerData(WidgetContainer) parses back. The widgets are stored through the
        /// widgetContainer2widget relation.
        /// </summary>
        public WidgetContainer(WidgetContainerData model)
        {
            // The base-record fields come first, carrying over the id, uuid, deletion flag and
            // timestamps unchanged.
            Id = model.Id;
            uuid = model.uuid;
            isdelete = model.isdelete;
            desktop_createdTime = model.desktop_createdTime;
            desktop_updateTime = model.desktop_updateTime;
            name = model.name;
            enable = model.enable;
            zOrder = model.zOrder;
            backgroundColor = model.backgroundColor;
            backgroundDrawable = model.backgroundDrawable;
            // These two are copied without conversion; only layout and border below are
            // serialized.
            WCtype = model.WCtype;
            DuritionType = model.DuritionType;
            // The border is serialized whole, so the fold stays inside the same JSON text; the row
            // has no separate field for it.
            layout = JsonConvert.iJsonConvert.SerializeObject(model.layout);
            border = JsonConvert.iJsonConvert.SerializeObject(model.border);
        }

        public string name
        {
            set { SetProperty(ref _name, value); }
            get { return _name; }
        }
        public bool enable
        {
            set { SetProperty(ref _enable, value); }
            get { return _enable; }
        }
        public int? zOrder
        {
            set { SetProperty(ref _zOrder, value); }
            get { return _zOrder; }
        }
        public string backgroundColor
        {
            set { SetProperty(ref _backgroundColor, value); }
            get { return _backgroundColor; }
        }
        public string backgroundDrawable
        {
            set { _backgroundDrawable = value; }
            get { return _backgroundDrawable; }
        }
        /// <summary>
        /// 位置大小 JSON
        /// </summary>
        public string layout
        {
            set { _layout = value; }
            get { return _layout; }
        }
        /// <summary>
        /// 边框 JSON
        /// </summary>
        public string border
        {
            // JSON text stored as given; a direct assignment is not checked or converted.
            set { _border = value; }
            get { return _border; }
        }
        /// <summary>
        /// 窗口类型
        /// </summary>
        public string WCtype
        {
            set { _wctype = value; }
            get { return _wctype; }
        }
        /// <summary>
        /// 窗口时长方式
        /// </summary>
        public int DuritionType
        {
            // An int code stored as given, with no validation of its value.
            set { _duritionType = value; }
            get { return _duritionType; }
        }
        #endregion Model
    }
}
