/*
 * Carries the settings of a simple RSS material: the refresh interval, which item parts to show,
 * and text and display styles stored as strings. The setters store values unchanged, so the ranges
 * and flag values given in the comments are not enforced here.
 */
using Newtonsoft.Json;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 简单RSS
    ///</summary>
    [Serializable]
    public class Material_Simple_RSS
    {
		/// <summary>
		/// Seconds between updates. The documented range of 1 to 86400 runs from one second to one
		/// full day, and null means no value has been set.
		/// </summary>
		private decimal? _updateperiod;
		/// <summary>
		/// The display switches are nullable ints rather than bools, so each can be 0, 1 or null
		/// for unset, and the setters accept any other int too.
		/// </summary>
		private int? _titleenable;
		private int? _pubtimeenable;
		private int? _bodyenable;
		private int? _bodyimageenable;
		private string _textattributes;
		private string _displaystyle;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Material_Simple_RSS"/> class.
		/// </summary>
	    public Material_Simple_RSS()
        {
        }	

        /// <summary>
        /// 更新周期 (单位:秒,1<=更新周期<=86400)
        /// </summary>
        public decimal? updatePeriod
        {
            set { _updateperiod = value; }
            get { return _updateperiod; }
        }
        /// <summary>
        /// 标题是否显示(0:不显示;1:显示)
        /// </summary>
        public int? titleEnable
        {
            set { _titleenable = value; }
            get { return _titleenable; }
        }
        /// <summary>
        /// 发布时间是否显示(0:不显示;1:显示)
        /// </summary>
        public int? pubTimeEnable
        {
            set { _pubtimeenable = value; }
            get { return _pubtimeenable; }
        }
        public int? bodyEnable
        {
            set { _bodyenable = value; }
            get { return _bodyenable; }
        }
        public int? bodyImageEnable
        {
            set { _bodyimageenable = value; }
            get { return _bodyimageenable; }
        }
        /// <summary>
        /// 文字属性
        /// </summary>
        public string textAttributes
        {
            set { _textattributes = value; }
            get { return _textattributes; }
        }           
        /// <summary>
        /// 显示样式
        /// </summary>
        public string displayStyle
        {
            set { _displaystyle = value; }
            get { return _displaystyle; }
        }
        #endregion Model
    }
}
