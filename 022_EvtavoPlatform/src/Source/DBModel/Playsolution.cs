using System;

namespace Evtavo.Platform.Source.DBModel
{
    /// <summary>
    /// 播出方案
    /// </summary>
    [Serializable]
    public class Playsolution : DBBaseModel
    {
		/// <summary>
		/// All fields are plain strings apart from itemCount, with no notification and no
		/// validation.
		/// </summary>
		private string _name;
		private string _layout;
		private string _type;
		private string _target;
		private string _picktype;
		private int? _itemcount;
		private string _items;
		private string _thumbpath;
		private string _version;
		private string _source;
		private string _platform;
		/// <summary>
		/// 平台
		/// </summary>
		public string platform
		{ 
			set{ _platform=value;}
			get{return _platform;}
		}
		/// <summary>
		/// 来源
		/// </summary>
		public string source
		{ 
			set{ _source=value;}
			get{return _source;}
		}
		/// <summary>
		/// 版本
		/// </summary>
		public string version
		{ 
			set{ _version=value;}
			get{return _version;}
		}
		/// <summary>
		/// 缩略图
		/// </summary>
		public string thumbpath
		{ 
			set{ _thumbpath=value;}
			get{return _thumbpath;}
		}
		/// <summary>
		/// 方案名称
		/// </summary>
		public string name
		{ 
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 分辨率
		/// </summary>
		public string layout
		{ 
			set{ _layout=value;}
			get{return _layout;}
		}
		/// <summary>
		/// 播出方案类型
		/// </summary>
		public string type
		{ 
			set{ _type=value;}
			get{return _type;}
		}
		/// <summary>
		/// 播出方案作用对象
		/// </summary>
		public string target
		{ 
			set{ _target=value;}
			get{return _target;}
		}
		/// <summary>
		/// 节目抽取方式
		/// </summary>
		public string picktype
		{ 
			set{ _picktype=value;}
			get{return _picktype;}
		}
		/// <summary>
		/// 节目总数
		/// </summary>
		public int? itemCount
		{ 
			// Stored separately from items and not derived from it, so the two can disagree.
			set{ _itemcount=value;}
			get{return _itemcount;}
		}
		/// <summary>
		/// 节目组被引用信息集合
		/// </summary>
		public string items
		{ 
			// A serialized collection of the references to the program group.
			set{ _items=value;}
			get{return _items;}
		}
    }
}
