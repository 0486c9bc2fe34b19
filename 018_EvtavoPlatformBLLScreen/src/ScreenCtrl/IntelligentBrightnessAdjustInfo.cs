/*
 * Holds one timed brightness rule as a view model bound to an editing form. Most values, including
 * the time, brightness and dates, are kept as strings with no parsing or range check in this
 * class. Repeat settings exist side by side: a repeat-way text and list index, seven per-day
 * flags, start, end and effect dates, and week, month and year selector objects. None of these is
 * kept in step with the others here. The constructor creates the three selector objects so
 * bindings never meet a null selector, while all strings start null and all flags start false.
 */
#region ------------------------- 命名空间 -------------------------
using static Evtavo.Platform.BLL.Screen.Common.CommonDate;
using Evtavo.Platform.ViewModel;
#endregion

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    /// <summary>
    /// 定时策略
    /// </summary>
    public class IntelligentBrightnessAdjustInfo : ViewModelBase
    {
        /// <summary>
        /// 是否勾选
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Independent of IsUsed even though the two share the same description. Changing one never
        /// changes the other.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set { SetProperty(ref _isChecked, value); }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        private string _beginTime;
        /// <summary>
        /// Kept as free text. No time format is enforced when it is set.
        /// </summary>
        public string BeginTime
        {
            get { return _beginTime; }
            set { SetProperty(ref _beginTime, value); }
        }

        /// <summary>
        /// 策略名称
        /// </summary>
        private string _adjustType;
        public string AdjustType
        {
            get { return _adjustType; }
            set { SetProperty(ref _adjustType, value); }
        }

        /// <summary>
        /// 定时亮度
        /// </summary>
        private string _timedBrightValue;
        /// <summary>
        /// Unlike the digit check in InvirScreenRelatedParam, any string is accepted here,
        /// including an empty or non-numeric one.
        /// </summary>
        public string TimedBrightValue
        {
          get { return _timedBrightValue; }
          set { SetProperty(ref _timedBrightValue, value); }
        }
        /// <summary>
        /// 选择类型
        /// </summary>
        private string _typeValue;
        public string TypeValue
        {
            get { return _typeValue; }
            set { SetProperty(ref _typeValue, value); }
        }

        /// <summary>
        /// 重复方式
        /// </summary>
        private string _repeatWay;
        /// <summary>
        /// Stored separately from RepeatWayIndex. Code that changes one has to update the other
        /// itself.
        /// </summary>
        public string RepeatWay
        {
            get { return _repeatWay; }
            set { SetProperty(ref _repeatWay, value); }
        }

        /// <summary>
        /// 是否勾选
        /// </summary>
        private bool _isUsed;
        /// <summary>
        /// A second flag, separate from IsChecked. Each is set only through its own property.
        /// </summary>
        public bool IsUsed
        {
            get { return _isUsed; }
            set { SetProperty(ref _isUsed, value); }
        }

        /// <summary>
        /// 是否勾选星期日
        /// </summary>
        private bool _isCheckedSun;
        /// <summary>
        /// The seven day flags are plain booleans with no link to WeekSelect, so a form that uses
        /// both has to copy values between them.
        /// </summary>
        public bool IsCheckedSun
        {
            get { return _isCheckedSun; }
            set { SetProperty(ref _isCheckedSun, value); }
        }

        /// <summary>
        /// 是否勾选星期一
        /// </summary>
        private bool _isCheckedMon;
        public bool IsCheckedMon
        {
            get { return _isCheckedMon; }
            set { SetProperty(ref _isCheckedMon, value); }
        }

        /// <summary>
        /// 是否勾选星期二
        /// </summary>
        private bool _isCheckedTue;
        public bool IsCheckedTue
        {
            get { return _isCheckedTue; }
            set { SetProperty(ref _isCheckedTue, value); }
        }

        /// <summary>
        /// 是否勾选星期三
        /// </summary>
        private bool _isCheckedWed;
        public bool IsCheckedWed
        {
            get { return _isCheckedWed; }
            set { SetProperty(ref _isCheckedWed, value); }
        }

        /// <summary>
        /// 是否勾选星期四
        /// </summary>
        private bool _isCheckedThu;
        public bool IsCheckedThu
        {
            get { return _isCheckedThu; }
            set { SetProperty(ref _isCheckedThu, value); }
        }

        /// <summary>
        /// 是否勾选星期五
        /// </summary>
        private bool _isCheckedFri;
        public bool IsCheckedFri
        {
            get { return _isCheckedFri; }
            set { SetProperty(ref _isCheckedFri, value); }
        }

        /// <summary>
        /// 是否勾选星期六
        /// </summary>
        private bool _isCheckedSat;
        public bool IsCheckedSat
        {
            get { return _isCheckedSat; }
            set { SetProperty(ref _isCheckedSat, value); }
        }

        /// <summary>
        /// 特殊日期开始日期
        /// </summary>
        private string _startDate;
        /// <summary>
        /// Start and end dates are strings. Nothing here checks that the start comes before the end
        /// or that either one parses.
        /// </summary>
        public string StartDate
        {
            get { return _startDate; }
            set { SetProperty(ref _startDate, value); }
        }

        /// <summary>
        /// 特殊日期结束日期
        /// </summary>
        private string _endDate;
        public string EndDate
        {
            get { return _endDate; }
            set { SetProperty(ref _endDate, value); }
        }

        /// <summary>
        /// 指定日期
        /// </summary>
        private string _effectDate;
        /// <summary>
        /// Held apart from StartDate and EndDate. It is only a string, and nothing here picks which
        /// of them applies.
        /// </summary>
        public string EffectDate
        {
            get { return _effectDate; }
            set { SetProperty(ref _effectDate, value); }
        }

        /// <summary>
        /// 重复方式列表索引
        /// </summary>
        private int _repeatWayIndex;
        /// <summary>
        /// Starts at 0, so a new rule points at the first repeat option until it is changed.
        /// </summary>
        public int RepeatWayIndex
        {
            get { return _repeatWayIndex; }
            set { SetProperty(ref _repeatWayIndex, value); }
        }

        /// <summary>
        /// 按周为单位控件
        /// </summary>
        private WeekSelect _weekSelect;
        /// <summary>
        /// WeekSelect, MonthSelect and YearSelect are reached through the using static import of
        /// CommonDate.
        /// </summary>
        public WeekSelect WeekSelect
        {
            get { return _weekSelect; }
            set { SetProperty(ref _weekSelect, value); }
        }

        /// <summary>
        /// 按月重复控件
        /// </summary>
        private MonthSelect _monthSelect;
        public MonthSelect MonthSelect
        {
            get { return _monthSelect; }
            set { SetProperty(ref _monthSelect, value); }
        }

        /// <summary>
        /// 按年重复控件
        /// </summary>
        private YearSelect _yearSelect;
        public YearSelect YearSelect
        {
            get { return _yearSelect; }
            set { SetProperty(ref _yearSelect, value); }
        }

        /// <summary>
        /// 智能亮度调节
        /// </summary>
        public IntelligentBrightnessAdjustInfo()
        {
            // Assigning through the properties sends each new selector through SetProperty as
            // well.
            WeekSelect = new WeekSelect();
            MonthSelect = new MonthSelect();
            YearSelect = new YearSelect();
        }
    }
}
