using System;

namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 数字时钟
    ///</summary>
    [Serializable]
    public class Material_Digital_Clock
    {
		/// <summary>
		/// Like the arch text model, this does not inherit DBBaseModel and has no identity of its
		/// own.
		/// </summary>
		private string _zone;
		private string _regular;
		private string _weektemplates;
		private string _textattributes;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Material_Digital_Clock"/> class.
		/// </summary>
	    public Material_Digital_Clock()
        {
        }	

        /// <summary>
        /// 类型 local:local系统时间、NTP网络时间（预留）
        /// </summary>
        public string zone
        {
            // Documented as "local" for system time with NTP reserved, but the value is never
            // checked here.
            set { _zone = value; }
            get { return _zone; }
        }
        /// <summary>
        /// 时间格式
        /// </summary>
        public string regular
        {
            // The time format pattern is stored raw, so an invalid pattern only fails where it is
            // rendered.
            set { _regular = value; }
            get { return _regular; }
        }
        /// <summary>
        /// 周模版
        /// </summary>
        public string weekTemplates
        {
            set { _weektemplates = value; }
            get { return _weektemplates; }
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
