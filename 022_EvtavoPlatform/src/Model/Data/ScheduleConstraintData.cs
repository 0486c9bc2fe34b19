/*
 * Stores one scheduling constraint: its kind, a target count or daily duration, a priority, a
 * start and end time and cron strings. It also stores UI state (IsSelected, DateEditTag) and a
 * playlist Guid. It derives from DBBaseModel, is marked Serializable, and every setter goes
 * through SetProperty.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.ViewModel;
using System;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.Model.Data
{
    /**
     * 排播约束的数据结构
     */
    [Serializable]
    public class ScheduleConstraintData : DBBaseModel
    {
        public ScheduleConstraintData()
        {
            // cron starts as an empty collection, so entries can be added without a null check;
            // the setter swaps the whole collection.
            cron = new ObservableCollection<string>();
        }
        #region 属性
        private string _type;
        /**
  * 约束类型：count、duration，
  * 1.count方式，从开始时间到结束时间，每天X小时，一共播放多少次
  * 2. duration方式，从开始时间到结束时间，每天播放X小时
  */
        public string type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        /// <summary>
        /// An int defaults to 0, so a constraint that is never given a count reads as 0.
        /// </summary>
        private int _repeatCount;
        /**
         * 目标重复数，count方式使用，其他方式不使用；
         */
        public int repeatCount
        {
            get { return _repeatCount; }
            set { SetProperty(ref _repeatCount, value); }
        }
        private long _duration;

        /**
         * 持续时间，duration方式使用，其他方式不使用
         */
        public long duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }

        }

        private string _rules;
        /**
         * 其他规则：自由格式的字符串，可以在里面保存一些附带信息；
         */
        public string rules
        {
            get { return _rules; }
            set { SetProperty(ref _rules, value); }

        }

        /// <summary>
        /// This is nullable: null means no priority was set, which is distinct from an explicit 0.
        /// </summary>
        private int? _priority;
        /**
         * 排播优先级，数值越高，优先内容越靠前，时间逆序, 30分钟之内的内容快速插入，30-1天的几小时插入，超过1天的1小时插入；
         */
        public int? priority
        {
            get { return _priority; }
            set { SetProperty(ref _priority, value); }

        }

        private string _name;
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }

        }

        /// <summary>
        /// Start and end are kept as plain strings; no format, and no order between them, is
        /// checked here.
        /// </summary>
        private string _startTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime
        {
            get { return _startTime; }
            set { SetProperty(ref _startTime, value); }

        }

        private string _endTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string endTime
        {
            get { return _endTime; }
            set { SetProperty(ref _endTime, value); }
        }

        private ObservableCollection<string> _cron;
        public ObservableCollection<string> cron
        {
            get { return _cron; }
            set { SetProperty(ref _cron, value); }

        }

        /// <summary>
        /// This is nullable, so an unset tag reads as null rather than 0.
        /// </summary>
        private int? _dateEditTag;
        public int? DateEditTag
        {
            get { return _dateEditTag; }
            set { SetProperty(ref _dateEditTag, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// Guid is a struct, so an unassigned value is the default Guid rather than null.
        /// </summary>
        private Guid _palylistGuid;
        public Guid PalylistGuid
        {
            get { return _palylistGuid; }
            set { SetProperty(ref _palylistGuid, value); }
        }

        #endregion
    }
}
