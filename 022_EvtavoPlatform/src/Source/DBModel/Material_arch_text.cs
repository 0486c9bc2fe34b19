using Evtavo.Platform.Model;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 弧形文字
    ///</summary>
    [Serializable]
    public class Material_Arch_Text
    {
		/// <summary>
		/// This model does not inherit DBBaseModel, so it carries no Id or uuid of its own and must
		/// be stored through its owner.
		/// </summary>
		private int? _autopaging;
		private string _paragraphs;
		private string _displaystyle;
		private string _textattributes;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Material_Arch_Text"/> class.
		/// </summary>
	    public Material_Arch_Text()
        {
        }	

        /// <summary>
        /// 自动换页(0:不自动换页;1:自动周期换页)
        /// </summary>
        public int? autoPaging
        {
            // The documented values are 0 and 1, but null and any other int are accepted and
            // passed on unchanged.
            set { _autopaging = value; }
            get { return _autopaging; }
        }
        /// <summary>
        /// 段落
        /// </summary>
        public string paragraphs
        {
            // Paragraphs, display style and text attributes are opaque strings whose serialized
            // shape is set elsewhere.
            set { _paragraphs = value; }
            get { return _paragraphs; }
        }
        /// <summary>
        /// 显示样式
        /// </summary>
        public string displayStyle
        {
            set { _displaystyle = value; }
            get { return _displaystyle; }
        }
        /// <summary>
        /// 文字属性
        /// </summary>
        public string textAttributes
        {
            set { _textattributes = value; }
            get { return _textattributes; }
        }
        #endregion Model

    }
}
