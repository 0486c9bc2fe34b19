/*
 * Describes a playlist: its name, width and height, thumbnail, description, scene policy and
 * items, total file size, play mode and display fields. The parameterless constructor gives each
 * new instance a fresh uuid. The PlayListData constructor instead copies identity, timestamps and
 * the other fields from the model and leaves sceneItems null. Some setters go through SetProperty,
 * while others, along with SetWidth and SetHeight, write their fields directly.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 节目表模块
    ///</summary>
    [Serializable]
    public class Playlist: DBBaseModel
    {
		private string _fileSize;
		private string _name;
		private string _pickpolicy;
		private string _sceneitems;
		private string _thumbpath;
		private double _width;
		private double _height;
		private Guid _uuid;
		private string _desc;
		/// <summary>
		/// 节目播放模式
		///0:节目模式
		/// 1：场景模式
		///</summary>
		private int _programModel=-1;


		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Playlist"/> class.
		/// </summary>
		public Playlist()
        {
            // _uuid has no initializer, so this test always holds here and every instance made
            // this way gets a new Guid. The model constructor skips this step and keeps
            // model.uuid.
            if (_uuid==default(Guid))
            {
                _uuid = Guid.NewGuid();
            }         
        }

        public Playlist(PlayListData model)
        {
            Id = model.Id;
            uuid = model.uuid;
            isdelete = model.isdelete;
            desktop_createdTime = model.desktop_createdTime;
            desktop_updateTime = model.desktop_updateTime;
            name = model.name;
            pickPolicy = model.pickPolicy;
            width = model.width;
            height = model.height;
            thumbpath = model.thumbpath;
            desc = model.desc;
            OwnFileSize = model.OwnFileSize;
            ProgramModel = model.ProgramModel;

            risplayScreen=model.risplayScreen;
            Series=model.Series;
            equipment=model.equipment;
        }
        /// <summary>
        /// 所有文件容量(统计场景所有文件)
        /// </summary>
        [JsonIgnore]
        public string OwnFileSize
        {
            // Stored as a string through SetProperty, and marked JsonIgnore so it is left out of
            // Newtonsoft serialization.
            set { SetProperty(ref _fileSize,value); }
            get { return _fileSize; }
        }
		/// <summary>
		///节目播放模式
		/// 0:节目模式
		/// 1：场景模式
		///</summary>
		public int ProgramModel
		{
			// Starts at -1, which is outside the documented values of 0 (program mode) and 1
			// (scene mode), until a value is assigned here or copied from PlayListData.
			set { SetProperty(ref _programModel, value); }
			get { return _programModel; }
		}
		public Guid uuid
        {
            set { _uuid = value; }
            get { return _uuid; }
        }
        public string desc
        {
            set { _desc = value; }
            get { return _desc; }
        }
        /// <summary>
        /// 节目宽
        /// </summary>
        public double width
        {
            set { SetProperty(ref _width,value); }
            get { return _width; }
        }
        /// <summary>
        /// 节目高
        /// </summary>
        public double height
        {
            set { SetProperty(ref _height,value); }
            get { return _height; }
        }
        /// <summary>
        /// 缩略图相对路径
        /// </summary>
        public string thumbpath
        {
            set { _thumbpath = value; }
            get { return _thumbpath; }
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name
        {
            set {

                if (value != null)
                {
                    // Uses the same filter as Page.name; for example, "News #1" becomes "News1". A
                    // null value is stored unchanged, and unlike Page there is no previous-name
                    // tracking.
                    string[] illegals = { " ", ":", "\"", "<", ">", "/", "\\", "@", "#", "*", "?", "|", "【","】" };
                    foreach (string item in illegals)
                    {
                        value = value.Replace(item, string.Empty);
                    }
                }
                SetProperty(ref _name,value); 
            }
            get { return _name; }
        }
        /// <summary>
        /// 子场景轮循策略
        /// </summary>
        public string pickPolicy
        {
            set { _pickpolicy = value; }
            get { return _pickpolicy; }
        }
        /// <summary>
        /// 子场景
        /// </summary>
        public string sceneItems
        {
            set { _sceneitems = value; }
            get { return _sceneitems; }
        }
        #endregion Model

        /// <summary>
        /// Writes _width directly, bypassing the SetProperty call that the width setter uses.
        /// </summary>
        public void SetWidth(double value)
        {
            _width = value;
        }

        /// <summary>
        /// Same as SetWidth, for _height.
        /// </summary>
        public void SetHeight(double value)
        {
            _height = value;
        }


        /// <summary>
        /// A plain auto property with no change handling; the model constructor copies it from
        /// PlayListData.
        /// </summary>
        public String risplayScreen { get; set; }

        public String Series { get; set; }

        public String equipment { get; set; }
    }

}
