/*
 * Describes one group of a combined program, for binding and, being Serializable, for storage. A
 * combined program is the set of these that share a Name, each with its own GroupID, play rules,
 * play times and playlists. Size, device and list display fields come along with them. Every
 * property except risplayScreen, Series and equipment raises a change notice through SetProperty.
 * The constructor fills the three collections, and Guid gets a new value per instance.
 */
using Evtavo.Platform.Source.DBModel.Model;
using Evtavo.Platform.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Evtavo.Platform.Model.Data
{
    /// <summary>
    /// 定时计划（组合节目）的一个分组：名称、尺寸、定时规则和所含节目单。
    /// In the database a schedule is one Schedule_constraint row per rule (grouped by GroupID)
    /// plus its Relation_schedule2playlist rows.
    /// </summary>
    [Serializable]
    public class ScheduleData : ViewModelBase
    {
        /// <summary>
        /// The lists start empty, so readers can add to them at once.
        /// </summary>
        public ScheduleData()
        {
            _constraints = new ObservableCollection<ScheduleConstraintData>();
            _relationList = new List<Relation_schedule2playlist>();
            _timeList = new List<string>();
        }

        private int _id;
        public int Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        /// <summary>
        /// A new Guid per instance until a caller overwrites it.
        /// </summary>
        private Guid _guid = Guid.NewGuid();
        public Guid Guid
        {
            get { return _guid; }
            set { SetProperty(ref _guid, value); }
        }

        /// <summary>
        /// The combined programs page keeps its selection by Name and fetches a program's groups by
        /// Name, so the groups of one program share it.
        /// </summary>
        private string _name;
        /// <summary>
        /// 定时计划名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        /// <summary>
        /// The page sorts a program's groups by this number before drawing them.
        /// </summary>
        private int _groupID;
        /// <summary>
        /// 定时分组号
        /// </summary>
        public int GroupID
        {
            get { return _groupID; }
            set { SetProperty(ref _groupID, value); }
        }

        /// <summary>
        /// Each rule's startTime and endTime carry a date and a time. The dates decide which days
        /// of a shown week it plays, the times where its cell sits in the calendar, and the first
        /// cron entry gives its weekdays.
        /// </summary>
        private ObservableCollection<ScheduleConstraintData> _constraints;
        /// <summary>
        /// 定时规则
        /// </summary>
        public ObservableCollection<ScheduleConstraintData> Constraints
        {
            get { return _constraints; }
            set { SetProperty(ref _constraints, value); }
        }

        private List<Relation_schedule2playlist> _relationList;
        /// <summary>
        /// 所含节目单
        /// </summary>
        public List<Relation_schedule2playlist> RelationList
        {
            get { return _relationList; }
            set { SetProperty(ref _relationList, value); }
        }

        /// <summary>
        /// A group whose list is null or empty is left out of the calendar.
        /// </summary>
        private List<string> _timeList;
        /// <summary>
        /// 规则的时间段，"HH:mm:ss-HH:mm:ss"
        /// </summary>
        public List<string> TimeList
        {
            get { return _timeList; }
            set { SetProperty(ref _timeList, value); }
        }

        private string _startDate;
        /// <summary>
        /// 生效日期 yyyy-MM-dd
        /// </summary>
        public string StartDate
        {
            get { return _startDate; }
            set { SetProperty(ref _startDate, value); }
        }

        private string _endDate;
        public string EndDate
        {
            get { return _endDate; }
            set { SetProperty(ref _endDate, value); }
        }

        private string _updateDate;
        /// <summary>
        /// 修改时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string UpdateDate
        {
            get { return _updateDate; }
            set { SetProperty(ref _updateDate, value); }
        }

        private int? _dateEditTag;
        public int? DateEditTag
        {
            get { return _dateEditTag; }
            set { SetProperty(ref _dateEditTag, value); }
        }

        /// <summary>
        /// Pixel size as doubles; the add and plan edit dialogs copy a size onto every group they
        /// save.
        /// </summary>
        private double _width;
        public double width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }

        private double _height;
        public double height
        {
            get { return _height; }
            set { SetProperty(ref _height, value); }
        }

        private string _remark;
        public string remark
        {
            get { return _remark; }
            set { SetProperty(ref _remark, value); }
        }

        /// <summary>
        /// Plain properties with no change notice, so a bound view does not refresh when they are
        /// set in code. The add dialog fills Series from its big model name and equipment from its
        /// small model name.
        /// </summary>
        public string risplayScreen { get; set; }

        public string Series { get; set; }

        public string equipment { get; set; }

        private string _thumbpath;
        public string thumbpath
        {
            get { return _thumbpath; }
            set { SetProperty(ref _thumbpath, value); }
        }

        /// <summary>
        /// EditPlayListCommand opens the playlist with this id for the group that holds the picked
        /// play time.
        /// </summary>
        private Guid _palylistGuid;
        /// <summary>
        /// 第一个节目单的uuid
        /// </summary>
        public Guid PalylistGuid
        {
            get { return _palylistGuid; }
            set { SetProperty(ref _palylistGuid, value); }
        }

        private DateTime _playListUpdateTime;
        public DateTime PlayListUpdateTime
        {
            get { return _playListUpdateTime; }
            set { SetProperty(ref _playListUpdateTime, value); }
        }

        private int _constraintCount;
        /// <summary>
        /// 所含节目单个数（含底图）
        /// </summary>
        public int ConstraintCount
        {
            get { return _constraintCount; }
            set { SetProperty(ref _constraintCount, value); }
        }

        private long _fileSize;
        /// <summary>
        /// 所含节目单大小（字节）
        /// </summary>
        public long FileSize
        {
            get { return _fileSize; }
            set { SetProperty(ref _fileSize, value); }
        }

        private bool _isSelected;
        /// <summary>
        /// 列表中是否勾选
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// Both buttons start collapsed and show only once set to Visible.
        /// </summary>
        private Visibility _publishBtn = Visibility.Collapsed;
        public Visibility PublishBtnVisibility
        {
            get { return _publishBtn; }
            set { SetProperty(ref _publishBtn, value); }
        }

        private Visibility _exportBtn = Visibility.Collapsed;
        public Visibility ExportBtnVisibility
        {
            get { return _exportBtn; }
            set { SetProperty(ref _exportBtn, value); }
        }
    }
}
