/*
 * Holds one widget row, the storage shape of a WidgetData. Scalars such as duration, z-order and
 * file size are copied as they are, and the six object-valued parts (layout, both animations,
 * border, constraints and metadata) are turned into JSON text on the way in. The type string names
 * the media kind, and the metadata JSON is read according to it. IsLoadingInfo is state kept
 * outside the row and starts true, so a newly made Widget reports that it is still being filled.
 * Most setters go through the base class's SetProperty; backgroundMusic, backgroundDrawable and
 * the JSON-text properties assign their fields directly.
 */
using System;
using Evtavo.Platform.Source.Data;
using Newtonsoft.Json;

namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 组件信息
    ///</summary>
    [Serializable]
    public class Widget : DBBaseModel
    {
        private string _name;
        private string _type;
        /// <summary>
        /// Starts true, so a widget built without a WidgetData is enabled by default.
        /// </summary>
        private bool _enable = true;
        private long _duration;
        private int _repeatCount;
        /// <summary>
        /// Both of these are nullable: null means no value was given, which is distinct from 0.
        /// </summary>
        private int? _zOrder;
        private long? _filesize;
        private string _dataSource;
        private string _originalDataSource;
        private string _backgroundMusic;
        private string _backgroundColor;
        private string _backgroundDrawable;
        private string _border;
        private string _constraints;
        private string _inAnimation;
        private string _outAnimation;
        private string _layout;
        private string _metadata;
        #region Model
        public Widget()
        {
        }

        /// <summary>
        /// Layout, animations, border, constraints and metadata are stored as JSON text, the form
        /// WidgetData(Widget) parses back.
        /// </summary>
        public Widget(WidgetData model)
        {
            // The base-record fields are copied first, so the row keeps the id and uuid of the
            // WidgetData it came from.
            Id = model.Id;
            uuid = model.uuid;
            isdelete = model.isdelete;
            desktop_createdTime = model.desktop_createdTime;
            desktop_updateTime = model.desktop_updateTime;
            name = model.name;
            type = model.type;
            enable = model.enable;
            duration = model.duration;
            repeatCount = model.repeatCount;
            // Nulls pass straight through, so a WidgetData with no z-order or size gives a row
            // without one too.
            zOrder = model.zOrder;
            filesize = model.filesize;
            dataSource = model.dataSource;
            originalDataSource = model.originalDataSource;
            backgroundMusic = model.backgroundMusic;
            backgroundColor = model.backgroundColor;
            backgroundDrawable = model.backgroundDrawable;
            // Each part is serialized on its own, and these calls do not depend on one another. A
            // new object-valued member would need a serialize call here and a matching parse in
            // WidgetData(Widget).
            layout = JsonConvert.iJsonConvert.SerializeObject(model.layout);
            inAnimation = JsonConvert.iJsonConvert.SerializeObject(model.inAnimation);
            outAnimation = JsonConvert.iJsonConvert.SerializeObject(model.outAnimation);
            border = JsonConvert.iJsonConvert.SerializeObject(model.border);
            constraints = JsonConvert.iJsonConvert.SerializeObject(model.constraints);
            metadata = JsonConvert.iJsonConvert.SerializeObject(model.metadata);
        }

        /// <summary>
        /// True while a widget is being filled (from its record, or by the editor until it sets it false), as the
        /// other media models start; no column (the mapper ignores it).
        /// </summary>
        [JsonIgnore]
        public bool IsLoadingInfo { get; set; } = true;

        public string name
        {
            set { SetProperty(ref _name, value); }
            get { return _name; }
        }
        /// <summary>
        /// 媒体类型，MediaTypeEnum 的名称
        /// </summary>
        public string type
        {
            // Unlike Scene.type, this setter goes through SetProperty.
            set { SetProperty(ref _type, value); }
            get { return _type; }
        }
        public bool enable
        {
            set { SetProperty(ref _enable, value); }
            get { return _enable; }
        }
        /// <summary>
        /// 播放时长（毫秒）
        /// </summary>
        public long duration
        {
            set { SetProperty(ref _duration, value); }
            get { return _duration; }
        }
        public int repeatCount
        {
            set { SetProperty(ref _repeatCount, value); }
            get { return _repeatCount; }
        }
        public int? zOrder
        {
            set { SetProperty(ref _zOrder, value); }
            get { return _zOrder; }
        }
        /// <summary>
        /// 文件大小（字节）
        /// </summary>
        public long? filesize
        {
            // Bytes, nullable; for example, a 2 MB file stores 2097152.
            set { SetProperty(ref _filesize, value); }
            get { return _filesize; }
        }
        public string dataSource
        {
            set { SetProperty(ref _dataSource, value); }
            get { return _dataSource; }
        }
        public string originalDataSource
        {
            set { SetProperty(ref _originalDataSource, value); }
            get { return _originalDataSource; }
        }
        public string backgroundMusic
        {
            set { _backgroundMusic = value; }
            get { return _backgroundMusic; }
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
        /// 边框 JSON
        /// </summary>
        public string border
        {
            set { _border = value; }
            get { return _border; }
        }
        /// <summary>
        /// 播放约束 JSON
        /// </summary>
        public string constraints
        {
            set { _constraints = value; }
            get { return _constraints; }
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
        /// <summary>
        /// 位置大小 JSON
        /// </summary>
        public string layout
        {
            // Stored exactly as given; a direct assignment skips the serialization the converting
            // constructor performs.
            set { _layout = value; }
            get { return _layout; }
        }
        /// <summary>
        /// 媒体属性 JSON，按 type 解析
        /// </summary>
        public string metadata
        {
            // The shape of this JSON depends on type, so changing type without rewriting metadata
            // leaves text written for the old media kind.
            set { _metadata = value; }
            get { return _metadata; }
        }
        #endregion Model
    }
}
