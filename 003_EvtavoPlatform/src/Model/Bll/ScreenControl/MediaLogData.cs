/*
 * Bindable row types for the play-log views. MediaLogData describes one daily log file by date
 * text, size and selection state. MediaLogDetailsData holds one per-media summary built by
 * grouping plays. MediaLogDetailsOtherData holds one play record, with times, duration in seconds
 * and a result code. Each setter goes through ViewModelBase.SetProperty.
 */
using Evtavo.Platform.ViewModel;
using System.ComponentModel;


namespace Evtavo.Platform.Model.Bll.ScreenControl
{
    /// <summary>
    /// 日志数据的实体类
    /// </summary>
    public class MediaLogData : ViewModelBase
    {
        public MediaLogData()
        {
            // Subscribes to this object's own PropertyChanged event.
            PropertyChanged += ModelPropertyChanged;
        }
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
        }

        private string _date;
        /// <summary>
        /// The file name without ".json". LogManager fills it only when that text parses as a
        /// DateTime.
        /// </summary>
        public string Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }
        private string _fileSize;

        /// <summary>
        /// The size as text. It is the local file length or the FTP listing size, depending on
        /// which LogManager method made the row.
        /// </summary>
        public string FileSize
        {
            get { return _fileSize; }
            set { SetProperty(ref _fileSize, value); }
        }
        private bool _isSelected;
        /// <summary>
        /// Selection state set from the view. LogManager never sets it.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }


    /// <summary>
    /// 日志数据的详情 页面实体类
    /// </summary>
    public class MediaLogDetailsData : ViewModelBase
    {
        public MediaLogDetailsData()
        { }

        /// <summary>
        /// One-based for the list overload of GetLogFileDetail and zero-based for the file-path
        /// overload.
        /// </summary>
        private string _serialNumber;
        /// <summary>
        /// 序号
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { SetProperty(ref _serialNumber, value); }
        }

        private string _mediaName;
        /// <summary>
        /// 媒体名称
        /// </summary>
        public string MediaName
        {
            get { return _mediaName; }
            set { SetProperty(ref _mediaName, value); }
        }

        /// <summary>
        /// A sum shown as text. It is whole seconds from the list overload and milliseconds from
        /// the file-path overload.
        /// </summary>
        private string _totalLength;
        /// <summary>
        /// 总长
        /// </summary>
        public string TotalLength
        {
            get { return _totalLength; }
            set { SetProperty(ref _totalLength, value); }
        }

        private string _totalFrequency;
        /// <summary>
        /// 总频次
        /// </summary>
        public string TotalFrequency
        {
            get { return _totalFrequency; }
            set { SetProperty(ref _totalFrequency, value); }
        }
        /// <summary>
        /// Both LogManager builders set it to "0".
        /// </summary>
        private string _numberOfFailures;
        /// <summary>
        /// 失败次数
        /// </summary>
        public string NumberOfFailures
        {
            get { return _numberOfFailures; }
            set { SetProperty(ref _numberOfFailures, value); }
        }
    }


    /// <summary>
    /// 日志数据的详情  其他内容  页面实体类
    /// </summary>
    public class MediaLogDetailsOtherData : ViewModelBase
    {
        public MediaLogDetailsOtherData()
        { }

        /// <summary>
        /// Each Description holds one of ExportLogToExcelHeader1 to 5, matching the column order of
        /// this class. PlayResult has none.
        /// </summary>
        private string _serialNumber;
        /// <summary>
        /// 序号
        /// </summary>
        [Description("ExportLogToExcelHeader1")]
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { SetProperty(ref _serialNumber, value); }
        }

        private string _mediaName;
        /// <summary>
        /// 媒体名称
        /// </summary>
        [Description("ExportLogToExcelHeader2")]
        public string MediaName
        {
            get { return _mediaName; }
            set { SetProperty(ref _mediaName, value); }
        }
        /// <summary>
        /// Kept as the raw "in" text from the log. Export parses it with Convert.ToDateTime.
        /// </summary>
        private string _startTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        [Description("ExportLogToExcelHeader3")]
        public string StartTime
        {
            get { return _startTime; }
            set { SetProperty(ref _startTime, value); }
        }
        private string _endTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        [Description("ExportLogToExcelHeader4")]
        public string EndTime
        {
            get { return _endTime; }
            set { SetProperty(ref _endTime, value); }
        }
        /// <summary>
        /// Whole seconds, because GetLogFileDetailList divides the millisecond Duration by 1000.
        /// </summary>
        private long _onlyDuration;
        /// <summary>
        /// 播放时长
        /// </summary>
        [Description("ExportLogToExcelHeader5")]
        public long OnlyDuration
        {
            get { return _onlyDuration; }
            set { SetProperty(ref _onlyDuration, value); }
        }

        /// <summary>
        /// 0 means failure, 1 success and any other value a fault. GetLogFileDetailList always sets
        /// 1.
        /// </summary>
        private int _playResult;
        /// <summary>
        /// 播放结果
        /// </summary>
        public int PlayResult
        {
            get { return _playResult; }
            set { SetProperty(ref _playResult, value); }
        }
        /// <summary>
        /// Has no backing field. It is worked out from _playResult on every read and returns the
        /// Chinese words for failure, success or fault.
        /// </summary>
        public string PlayResultDESC
        {
            get
            {
                switch (_playResult)
                {
                    case 0:
                        return "失败";
                    case 1:
                        return "成功";
                    default:
                        return "故障";
                }
            }
        }
    }
}
