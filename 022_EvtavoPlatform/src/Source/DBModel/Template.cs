using System;

namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 模板列表
    ///</summary>
    [Serializable]
    public class Template
    {
        /// <summary>
        /// thumbpath is an auto-property, while the other members use backing fields. Neither
        /// raises change notification, and this type does not inherit DBBaseModel.
        /// </summary>
        public string thumbpath { get; set; }
		private string _name;
		private int? _enable;
		private string _type;
		private string _rules;
		private int? _duration;
		private int? _repeatcount;
		private string _backgroundcolor;
		private string _backgrounddrawable;
		private string _backgroundmusic;
		private string _constraints;
		private string _page;
		private string _itemsourceid;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Template"/> class.
		/// </summary>
	    public Template()
        {
        }	

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name
        {
            set { _name = value; }
            get { return _name; }
        }
        /// <summary>
        /// 是否使能(0:不使能:1:使能)
        /// </summary>
        public int? enable
        {
            // The enable flag uses 0 and 1, and null means unset.
            set { _enable = value; }
            get { return _enable; }
        }
        /// <summary>
        /// 类型
        /// page:页
        /// scene:场景
        /// playlist:节目
        /// </summary>
        public string type
        {
            // Expected values are page, scene or playlist. Other strings are stored without
            // checks.
            set { _type = value; }
            get { return _type; }
        }
        /// <summary>
        /// 规则
        /// 正常：normal
        /// 循环：loop
        /// </summary>
        public string rules
        {
            // Expected values are normal or loop. They are free text here.
            set { _rules = value; }
            get { return _rules; }
        }
        /// <summary>
        /// 时长
        /// （1<=时长<起始时间~结束时间范围跨度值）
        /// （单位:秒）
        /// </summary>
        public int? duration
        {
            // Measured in seconds and documented to be at least 1 and shorter than the
            // start-to-end span. For example, a 60-second window allows 1 to 59. This is not
            // enforced here.
            set { _duration = value; }
            get { return _duration; }
        }
        /// <summary>
        /// 循环次数
        /// 0:表示无限循环，测试版本最大支持2^32
        /// </summary>
        public int? repeatCount
        {
            // 0 means loop forever. Null is distinct from 0 and leaves the count unset.
            set { _repeatcount = value; }
            get { return _repeatcount; }
        }
        /// <summary>
        /// 背景颜色
        /// (String/int型的16进制格式)
        /// </summary>
        public string backgroundColor
        {
            set { _backgroundcolor = value; }
            get { return _backgroundcolor; }
        }
        /// <summary>
        /// 背景图片
        /// </summary>
        public string backgroundDrawable
        {
            set { _backgrounddrawable = value; }
            get { return _backgrounddrawable; }
        }
        /// <summary>
        /// 背景音乐
        /// </summary>
        public string backgroundMusic
        {
            set { _backgroundmusic = value; }
            get { return _backgroundmusic; }
        }
        /// <summary>
        /// 调度约束
        /// </summary>
        public string constraints
        {
            // Schedule constraints, pages and item source are serialized strings. The template
            // does not own or validate the referenced records.
            set { _constraints = value; }
            get { return _constraints; }
        }
        /// <summary>
        /// 页面
        /// </summary>
        public string page
        {
            set { _page = value; }
            get { return _page; }
        }
        /// <summary>
        /// 页面数据源
        /// </summary>
        public string itemSourceId
        {
            set { _itemsourceid = value; }
            get { return _itemsourceid; }
        }        
        #endregion Model

    }
}
