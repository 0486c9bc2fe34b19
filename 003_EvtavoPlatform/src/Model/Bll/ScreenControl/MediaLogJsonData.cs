/*
 * Holds one play record read from a single line of a play-log JSON file by
 * FileManager.ObjectFromFileByLine. JsonProperty attributes map the camelCase keys onto
 * Pascal-case properties, and the keys "in" and "out" become StartTime and EndTime. LogManager
 * reads MediaName, the two times and Duration from it to build display rows and per-media totals.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.Bll.ScreenControl
{
    /// <summary>
    /// 播放日志 Json 反序列化类
    /// </summary>
    public class MediaLogJsonData : ViewModelBase
    {

        public MediaLogJsonData()
        { }

        #region 属性


        /// <summary>
        /// Used as the grouping key when LogManager totals plays per media.
        /// </summary>
        private string _mediaName;
        /// <summary>
        /// mediaName
        /// </summary>
        [JsonProperty("mediaName")]
        public string MediaName
        {
            get { return _mediaName; }
            set { SetProperty(ref _mediaName, value); }
        }
        private int _pageId;
        /// <summary>
        /// pageId
        /// </summary>
        [JsonProperty("pageId")]
        public int PageId
        {
            get { return _pageId; }
            set { SetProperty(ref _pageId, value); }
        }

        private int _taskId;
        /// <summary>
        /// taskId
        /// </summary>
        [JsonProperty("taskId")]
        public int TaskId
        {
            get { return _taskId; }
            set { SetProperty(ref _taskId, value); }
        }

        private int _mid;
        /// <summary>
        /// mid
        /// </summary>
        [JsonProperty("mid")]
        public int Mid
        {
            get { return _mid; }
            set { SetProperty(ref _mid, value); }
        }

        private int _widgetGroupId;
        /// <summary>
        /// widgetGroupId
        /// </summary>
        [JsonProperty("widgetGroupId")]
        public int WidgetGroupId
        {
            get { return _widgetGroupId; }
            set { SetProperty(ref _widgetGroupId, value); }
        }

        private int _widgetContainerId;
        /// <summary>
        /// widgetContainerId
        /// </summary>
        [JsonProperty("widgetContainerId")]
        public int WidgetContainerId
        {
            get { return _widgetContainerId; }
            set { SetProperty(ref _widgetContainerId, value); }
        }

        private int _widgetId;
        /// <summary>
        ///  widgetId
        /// </summary>
        [JsonProperty("widgetId")]
        public int WidgetId
        {
            get { return _widgetId; }
            set { SetProperty(ref _widgetId, value); }
        }

        /// <summary>
        /// In milliseconds. GetLogFileDetailList divides it by 1000 into whole seconds, while
        /// GetLogFileDetail(string) sums it unchanged.
        /// </summary>
        private long _duration;
        /// <summary>
        /// duration 单位毫秒
        /// </summary>
        [JsonProperty("duration")]
        public long Duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }
        }

        /// <summary>
        /// Read from the "out" key and copied as raw text into MediaLogDetailsOtherData.EndTime.
        /// </summary>
        private string _endTime;
        /// <summary>
        /// out  播放结束时间
        /// </summary>
        [JsonProperty("out")]
        public string EndTime
        {
            get { return _endTime; }
            set { SetProperty(ref _endTime, value); }
        }
        /// <summary>
        /// Read from the "in" key and copied as raw text into MediaLogDetailsOtherData.StartTime.
        /// </summary>
        private string _startTime;
        /// <summary>
        /// in 播放开始时间
        /// </summary>
        [JsonProperty("in")]
        public string StartTime
        {
            get { return _startTime; }
            set { SetProperty(ref _startTime, value); }
        }
        #endregion
    }
}
