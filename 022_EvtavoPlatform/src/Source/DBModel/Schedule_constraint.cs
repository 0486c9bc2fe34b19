/*
 * Holds a scheduling constraint record: names, an id, a duration in milliseconds, a repeat count,
 * priority, start and end times, a cron expression, rules text, reserved fields, size, a remark
 * and display fields. Every property reads and writes its field directly with no conversion.
 * Times, priority and cron therefore stay as strings, and nothing checks that the start comes
 * before the end or that the cron is valid. dateEditTag carries an edit flag that starts as null.
 */
using Evtavo.Platform.Source.Data;
using System;
using System.Xml.Serialization;


namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 调度约束
    ///</summary>
    [Serializable]
    public class Schedule_constraint : DBBaseModel
    {
        private string _name;
        private string _constraintname;
		private int? _constraintid;
		/// <summary>
		/// Milliseconds held in a long; for example, 2 hours is 2 × 3,600,000 = 7,200,000 ms. A
		/// long also holds values past int's 2,147,483,647 ms, which is about 24.8 days.
		/// </summary>
		private long _constraintduration;
		/// <summary>
		/// Nullable, so a missing repeat count is null rather than 0.
		/// </summary>
		private int? _constraintrepeatcount;
		private string _constraintpriority;
		/// <summary>
		/// Start and end times are kept as strings in whatever format the caller supplies; no
		/// parsing happens here.
		/// </summary>
		private string _constraintstarttime;
		private string _constraincron;
		private string _constraintendtime;
		private string _constraintrules;
		/// <summary>
		/// The five reserved fields are free string slots with no defined use in this class.
		/// </summary>
		private string _reservedfield5;
		private string _reservedfield4;
		private string _reservedfield3;
		private string _reservedfield2;
		private string _reservedfield1;
        /// <summary>
        /// 1表示修改
        /// </summary>
        private int? _dateEditTag = null;

        //宽高
        private double _width;
        /// <summary>
        /// Width and height default to 0.0 and accept any double, negatives included.
        /// </summary>
        private double _height;
        private string _remark;

        //分辨率
	    private string _risplayScreen;
   
		#region Model

        /// 1表示修改        
        public int? dateEditTag
        {
            // Per the field's note, 1 marks an edited record; null, which is the default, and any
            // other value are stored without special handling here.
            set { _dateEditTag = value; }
            get { return _dateEditTag; }
        }
        /// <summary>
        /// Nullable, so an unset id reads as null, not 0.
        /// </summary>
        public int? constraintid
        {
            set { _constraintid = value; }
            get { return _constraintid; }
        }
        public string constraintname
        {
            set { _constraintname = value; }
            get { return _constraintname; }
        }

        public string name
        {
            set { _name = value; }
            get { return _name; }
        }

        /// <summary>
        /// 调度约束时效:单位是毫秒
        /// </summary>
        public long constraintDuration
        {
            set { _constraintduration = value; }
            get { return _constraintduration; }
        }
        /// <summary>
        /// 调度约束重复次数
        /// </summary>
        public int? constraintRepeatCount
        {
            set { _constraintrepeatcount = value; }
            get { return _constraintrepeatcount; }
        }
        /// <summary>
        /// 调度约束优先级
        /// </summary>
        public string constraintPriority
        {
            set { _constraintpriority = value; }
            get { return _constraintpriority; }
        }
        /// <summary>
        /// 调度约束开始时间
        /// </summary>
        public string constraintStartTime
        {
            set { _constraintstarttime = value; }
            get { return _constraintstarttime; }
        }
        /// <summary>
        /// cron表达式
        /// </summary>
        public string constrainCron
        {
            set { _constraincron = value; }
            get { return _constraincron; }
        }
        /// <summary>
        /// 调度约束结束时间
        /// </summary>
        public string constraintEndTime
        {
            set { _constraintendtime = value; }
            get { return _constraintendtime; }
        }
        public string constraintRules
        {
            set { _constraintrules = value; }
            get { return _constraintrules; }
        }
        /// <summary>
        /// 预留字段5
        /// </summary>
        public string reservedField5
        {
            set { _reservedfield5 = value; }
            get { return _reservedfield5; }
        }
        /// <summary>
        /// 预留字段4
        /// </summary>
        public string reservedField4
        {
            set { _reservedfield4 = value; }
            get { return _reservedfield4; }
        }
        /// <summary>
        /// 预留字段3
        /// </summary>
        public string reservedField3
        {
            set { _reservedfield3 = value; }
            get { return _reservedfield3; }
        }
        /// <summary>
        /// 预留字段2
        /// </summary>
        public string reservedField2
        {
            set { _reservedfield2 = value; }
            get { return _reservedfield2; }
        }
        /// <summary>
        /// 预留字段1
        /// </summary>
        public string reservedField1
        {
            set { _reservedfield1 = value; }
            get { return _reservedfield1; }
        }

        /// <summary>
        /// 宽高
        /// </summary>
        public double width
        {
            set { _width = value; }
            get { return _width; }
        }
        public double height
        {
            set { _height = value; }
            get { return _height; }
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
        /// 分辨率
        /// </summary>
        public string risplayScreen
        {
            // The same string display field as Playlist.risplayScreen, alongside Series and
            // equipment below.
            set { _risplayScreen = value; }
            get { return _risplayScreen; }
        }

        /// <summary>
        /// Auto properties with the same names as the ones on Playlist, with no backing field or
        /// checks.
        /// </summary>
        public string Series { get; set; }

        public string equipment { get; set; }
         #endregion Model



    }
}
