/*
 * Holds one widget-group row built from WidgetGroupData. Name, repeat count, z-order and the three
 * background values are copied, and border, both animations and layout become JSON text. Unlike
 * Widget and Scene, it has no enable flag, duration, type or metadata. Only name and zOrder go
 * through the base class's SetProperty; repeatCount, backgroundColor and the rest assign their
 * fields directly.
 */
using System;
using Evtavo.Platform.Source.Data;

namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 组件组信息
    ///</summary>
    [Serializable]
    public class WidgetGroup : DBBaseModel
    {
        private string _name;
        private int _repeatCount;
        /// <summary>
        /// Nullable, so a group can carry no z-order at all; this is distinct from 0.
        /// </summary>
        private int? _zOrder;
        private string _backgroundColor;
        private string _backgroundDrawable;
        private string _backgroundMusic;
        private string _border;
        private string _inAnimation;
        private string _outAnimation;
        private string _layout;
        #region Model
        public WidgetGroup()
        {
        }

        /// <summary>
        /// Border, animations and layout are stored as JSON text, the form
        /// WidgetGroupData(WidgetGroup) parses back.
        /// </summary>
        public WidgetGroup(WidgetGroupData model)
        {
            // The base-record fields are copied first, so the row keeps the source's id, uuid,
            // deletion flag and timestamps.
            Id = model.Id;
            uuid = model.uuid;
            isdelete = model.isdelete;
            desktop_createdTime = model.desktop_createdTime;
            desktop_updateTime = model.desktop_updateTime;
            name = model.name;
            // Copied as given; zero or negative counts are not rejected here.
            repeatCount = model.repeatCount;
            zOrder = model.zOrder;
            backgroundColor = model.backgroundColor;
            backgroundDrawable = model.backgroundDrawable;
            backgroundMusic = model.backgroundMusic;
            // The four object-valued parts are serialized independently, and each would need a
            // matching parse in WidgetGroupData(WidgetGroup).
            border = JsonConvert.iJsonConvert.SerializeObject(model.border);
            inAnimation = JsonConvert.iJsonConvert.SerializeObject(model.inAnimation);
            outAnimation = JsonConvert.iJsonConvert.SerializeObject(model.outAnimation);
            layout = JsonConvert.iJsonConvert.SerializeObject(model.layout);
        }

        public string name
        {
            set { SetProperty(ref _name, value); }
            get { return _name; }
        }
        public int repeatCount
        {
            // A plain assignment, whereas Widget.repeatCount and Scene.repeatCount pass through
            // SetProperty.
            set { _repeatCount = value; }
            get { return _repeatCount; }
        }
        public int? zOrder
        {
            set { SetProperty(ref _zOrder, value); }
            get { return _zOrder; }
        }
        public string backgroundColor
        {
            // A direct assignment here, while Widget and WidgetContainer route backgroundColor
            // through SetProperty.
            set { _backgroundColor = value; }
            get { return _backgroundColor; }
        }
        public string backgroundDrawable
        {
            set { _backgroundDrawable = value; }
            get { return _backgroundDrawable; }
        }
        public string backgroundMusic
        {
            set { _backgroundMusic = value; }
            get { return _backgroundMusic; }
        }
        public string border
        {
            set { _border = value; }
            get { return _border; }
        }
        public string inAnimation
        {
            set { _inAnimation = value; }
            get { return _inAnimation; }
        }
        public string outAnimation
        {
            set { _outAnimation = value; }
            get { return _outAnimation; }
        }
        public string layout
        {
            set { _layout = value; }
            get { return _layout; }
        }
        #endregion Model
    }
}
