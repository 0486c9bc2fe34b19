/*
 * Describes text styling for a material: colors, size, font, bold and italic style, underline and
 * a drop shadow. Colors are kept as strings in the documented hex-integer form, and on/off
 * switches are kept as nullable ints. Every value, null included, is stored exactly as set, with
 * no parsing or range checks. Shadow radius and offsets are nullable decimals, so they allow
 * fractional values.
 */
using Newtonsoft.Json;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 文字素材
    ///</summary>
    [Serializable]
    public class Material_Text
    {
		private string _backgroundcolor;
		private string _textcolor;
		private string _shadowcolor;
		/// <summary>
		/// Text size as a nullable int; null means no size was given.
		/// </summary>
		private int? _size;
		private string _font;
		/// <summary>
		/// The style string lists bold first and italic second, as the documented [Bold, Italic]
		/// form shows.
		/// </summary>
		private string _style;
		/// <summary>
		/// The underline and shadow switches use 0 for off and 1 for on; other ints and null are
		/// stored without complaint.
		/// </summary>
		private int? _isunderline;
		private int? _shadowenable;
		/// <summary>
		/// The shadow geometry is decimal?, so fractional values such as a radius of 2.5 or an
		/// offset of -1.5 are kept unchanged; negative dx or dy values are accepted too.
		/// </summary>
		private decimal? _shadowradius;
		private decimal? _shadowdx;
		private decimal? _shadowdy;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Material_Text"/> class.
		/// </summary>
	    public Material_Text()
        {
        }	

        /// <summary>
        /// 背景颜色(整型的16进制格式)
        /// </summary>
        public string backgroundColor
        {
            set { _backgroundcolor = value; }
            get { return _backgroundcolor; }
        }
        /// <summary>
        /// 文字颜色(整型的16进制格式)
        /// </summary>
        public string textColor
        {
            set { _textcolor = value; }
            get { return _textcolor; }
        }
        /// <summary>
        /// 阴影颜色(整型的16进制格式)
        /// </summary>
        public string shadowColor
        {
            set { _shadowcolor = value; }
            get { return _shadowcolor; }
        }
        /// <summary>
        /// 文字大小
        /// </summary>
        public int? size
        {
            set { _size = value; }
            get { return _size; }
        }
        /// <summary>
        /// 字体名称
        /// </summary>
        public string font
        {
            set { _font = value; }
            get { return _font; }
        }
        /// <summary>
        /// 风格顺序：粗体、斜体
        ///[Bold, Italic]
        /// </summary>
        public string style
        {
            set { _style = value; }
            get { return _style; }
        }
        /// <summary>
        /// 下划线(0:不显示;1:显示)
        /// </summary>
        public int? isUnderline
        {
            set { _isunderline = value; }
            get { return _isunderline; }
        }
        /// <summary>
        /// 阴影使能(0:不使能;1:使能)
        /// </summary>
        public int? shadowEnable
        {
            set { _shadowenable = value; }
            get { return _shadowenable; }
        }
        /// <summary>
        /// 阴影半径
        /// </summary>
        public decimal? shadowRadius
        {
            set { _shadowradius = value; }
            get { return _shadowradius; }
        }
        /// <summary>
        /// 阴影x轴偏移量
        /// </summary>
        public decimal? shadowDx
        {
            set { _shadowdx = value; }
            get { return _shadowdx; }
        }
        /// <summary>
        /// 阴影y轴偏移量
        /// </summary>
        public decimal? shadowDy
        {
            set { _shadowdy = value; }
            get { return _shadowdy; }
        }
        #endregion Model

    }
}
