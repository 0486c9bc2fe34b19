/*
 * Describes a custom template group: name, remark, priority, type, play order, deletion flag and
 * file type. It does not derive from DBBaseModel and declares its own isdelete, which starts at 0,
 * so a new group is not marked deleted. All values are stored as given, with no checks.
 */
using Evtavo.Platform.Source.Data;
using System;

namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 模板-自定义分组
    ///</summary>
    [Serializable]
    public class Template_Customgroup
    {
		private string _remark;
		private string _name;
		/// <summary>
		/// Per the property note, priority decides play order when one layer takes materials from
		/// several custom groups; null is allowed, and nothing is ordered here.
		/// </summary>
		private int? _priority;
		private int? _type;
		private int? _iorder;
		/// <summary>
		/// Initialized to 0, the documented not-deleted value; 1 marks deletion, and null can also
		/// be set.
		/// </summary>
		private int? _isdelete=0;
		private int? _filetype;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Template_Customgroup"/> class.
		/// </summary>
	    public Template_Customgroup()
        {
        }	

        /// <summary>
        /// 备注
        /// </summary>
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        /// <summary>
        /// 自定义分组名称
        /// </summary>
        public string name
        {
            set { _name = value; }
            get { return _name; }
        }
        /// <summary>
        /// 自定义分组优先级(在同时层为多个自定义分组添加素材时,按此优先级播放)
        /// </summary>
        public int? priority
        {
            set { _priority = value; }
            get { return _priority; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public int? type
        {
            set { _type = value; }
            get { return _type; }
        }
        /// <summary>
        /// 播放顺序
        /// </summary>
        public int? iorder
        {
            set { _iorder = value; }
            get { return _iorder; }
        }
        /// <summary>
        /// 0未删除1已删除
        /// </summary>
        public int? isdelete
        {
            set { _isdelete = value; }
            get { return _isdelete; }
        }
        public int? filetype
        {
            set { _filetype = value; }
            get { return _filetype; }
        }
        #endregion Model

    }
}
