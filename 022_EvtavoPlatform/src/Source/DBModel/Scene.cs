/*
 * Holds one scene row as flat fields, the storage shape of a SceneData. Scalar settings are copied
 * across as they are, and the constraints list arrives already turned into JSON text by the
 * converting constructor. The parameterless constructor leaves every field at its default, with
 * enable true, for code that fills the row through its setters. Some setters pass through the base
 * class's SetProperty and others write their field directly; the direct ones store whatever they
 * are given, with no checks.
 */
using System;
using Evtavo.Platform.Source.Data;

namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 场景信息
    ///</summary>
    [Serializable]
    public class Scene : DBBaseModel
    {
        private string _name;
        private string _type;
        /// <summary>
        /// Starts true, so a scene made with the parameterless constructor counts as enabled until
        /// enable is set to false.
        /// </summary>
        private bool _enable = true;
        private string _rules;
        private long _duration;
        private int _repeatCount;
        private int _orderNumber;
        private string _backgroundColor;
        private string _backgroundDrawable;
        private string _backgroundMusic;
        private string _constraints;
        private string _thumbpath;
        private string _thumbnail;
        private string _itemSourceId;
        #region Model
        /// <summary>
        /// Leaves strings null, numbers zero and enable true; the constructor taking SceneData is
        /// the path from the editing model.
        /// </summary>
        public Scene()
        {
        }

        /// <summary>
        /// The constraints list is stored as JSON text, the form SceneData(Scene) parses back. The
        /// page is stored on its own through the scene2page relation.
        /// </summary>
        public Scene(SceneData model)
        {
            // The base-record fields come first (id, uuid, deletion flag and both timestamps), so
            // the row keeps the identity of the SceneData it was built from.
            Id = model.Id;
            uuid = model.uuid;
            isdelete = model.isdelete;
            desktop_createdTime = model.desktop_createdTime;
            desktop_updateTime = model.desktop_updateTime;
            name = model.name;
            type = model.type;
            enable = model.enable;
            rules = model.rules;
            duration = model.duration;
            repeatCount = model.repeatCount;
            orderNumber = model.orderNumber;
            backgroundColor = model.backgroundColor;
            backgroundDrawable = model.backgroundDrawable;
            backgroundMusic = model.backgroundMusic;
            thumbpath = model.thumbpath;
            thumbnail = model.thumbnail;
            itemSourceId = model.itemSourceId;
            // This is the only value converted rather than copied. A new object-valued member on
            // SceneData would need the same serialization here and a matching parse in
            // SceneData(Scene).
            constraints = JsonConvert.iJsonConvert.SerializeObject(model.constraints);
        }

        public string name
        {
            // This setter goes through SetProperty, while type below assigns its field directly.
            // Moving a property from one form to the other changes whether the base class's
            // SetProperty sees the assignment.
            set { SetProperty(ref _name, value); }
            get { return _name; }
        }
        public string type
        {
            set { _type = value; }
            get { return _type; }
        }
        public bool enable
        {
            set { SetProperty(ref _enable, value); }
            get { return _enable; }
        }
        /// <summary>
        /// 播放规则
        /// </summary>
        public string rules
        {
            set { _rules = value; }
            get { return _rules; }
        }
        /// <summary>
        /// 播放时长（毫秒）
        /// </summary>
        public long duration
        {
            // Milliseconds held in a long, so a 15-second scene stores 15000.
            set { SetProperty(ref _duration, value); }
            get { return _duration; }
        }
        public int repeatCount
        {
            set { SetProperty(ref _repeatCount, value); }
            get { return _repeatCount; }
        }
        /// <summary>
        /// 场景在节目中的顺序
        /// </summary>
        public int orderNumber
        {
            // Nothing here keeps these numbers unique or without gaps across a program's scenes.
            set { SetProperty(ref _orderNumber, value); }
            get { return _orderNumber; }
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
        public string backgroundMusic
        {
            set { _backgroundMusic = value; }
            get { return _backgroundMusic; }
        }
        /// <summary>
        /// 播放约束 JSON
        /// </summary>
        public string constraints
        {
            // The converting constructor fills this with serialized JSON. A direct assignment
            // bypasses that step and is stored exactly as given.
            set { _constraints = value; }
            get { return _constraints; }
        }
        /// <summary>
        /// 缩略图相对路径
        /// </summary>
        public string thumbpath
        {
            set { SetProperty(ref _thumbpath, value); }
            get { return _thumbpath; }
        }
        public string thumbnail
        {
            set { SetProperty(ref _thumbnail, value); }
            get { return _thumbnail; }
        }
        public string itemSourceId
        {
            set { _itemSourceId = value; }
            get { return _itemSourceId; }
        }
        #endregion Model
    }
}
