/*
 * Holds the settings of an analog clock material as plain strings: the time source, hour and
 * minute scales, the three hands, background, date and solid scale text. Each property reads and
 * writes its own backing field with no parsing or checks, so null or empty values are stored as
 * given and interpreting them is left to the reader of the model. Unlike several sibling material
 * classes, it derives from DBBaseModel, so it also carries whatever that base supplies.
 */
using Evtavo.Platform.Model;
using System;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 模拟时钟
    ///</summary>
    [Serializable]
    public class Material_Analog_Clock : DBBaseModel
    {
		/// <summary>
		/// Holds the time source. The documented values are local for system time and NTP for
		/// network time, and NTP is reserved.
		/// </summary>
		private string _zone;
		private string _hourscale;
		private string _minutescale;
		private string _hourhand;
		private string _minutehand;
		private string _secondhand;
		private string _background;
		private string _date;
		/// <summary>
		/// Kept apart from the hour and minute scale strings; whatever format it holds is not
		/// checked here.
		/// </summary>
		private string _solidtext;
		#region Model
		/// <summary>
		/// Initializes a new instance of the <see cref="Material_Analog_Clock"/> class.
		/// </summary>
	    public Material_Analog_Clock()
        {
        }	

        /// <summary>
        /// 类型 local:local系统时间、NTP网络时间（预留）
        /// </summary>
        public string zone
        {
            set { _zone = value; }
            get { return _zone; }
        }
        /// <summary>
        /// 时标
        /// </summary>
        public string hourScale
        {
            set { _hourscale = value; }
            get { return _hourscale; }
        }
        /// <summary>
        /// 分标
        /// </summary>
        public string minuteScale
        {
            set { _minutescale = value; }
            get { return _minutescale; }
        }
        /// <summary>
        /// 时针
        /// </summary>
        public string hourHand
        {
            set { _hourhand = value; }
            get { return _hourhand; }
        }
        /// <summary>
        /// 分针
        /// </summary>
        public string minuteHand
        {
            set { _minutehand = value; }
            get { return _minutehand; }
        }
        /// <summary>
        /// 秒针
        /// </summary>
        public string secondHand
        {
            set { _secondhand = value; }
            get { return _secondhand; }
        }
        /// <summary>
        /// 背景
        /// </summary>
        public string background
        {
            set { _background = value; }
            get { return _background; }
        }
        /// <summary>
        /// 日期
        /// </summary>
        public string date
        {
            set { _date = value; }
            get { return _date; }
        }
        /// <summary>
        /// 实心时标分标
        /// </summary>
        public string solidText
        {
            set { _solidtext = value; }
            get { return _solidtext; }
        }
        #endregion Model

    }
}
