/*
 * Describes one playback failure report: time, plan and media package as strings, plus a list of
 * error entries, each a numeric errorType with its errorStr text. The properties are plain fields
 * with no change notification.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.Model.Data
{
    public class PlayExceptionData
    {
        private string _time;
        /// <summary>
        /// 时间
        /// </summary>
        public string time
        {
            get { return _time; }
            set { _time = value; }
        }
        private string _plan;
        /// <summary>
        /// 播放方案
        /// </summary>
        public string plan
        {
            get { return _plan; }
            set { _plan = value; }
        }
        private string _media;
        /// <summary>
        /// 所属素材包
        /// </summary>
        public string media
        {
            get { return _media; }
            set { _media = value; }
        }

        /// <summary>
        /// 播放异常错误的数组，数据不可为空
        /// </summary>
        private List<BasePlayErrorBean> _error;
        /// <summary>
        /// 播放异常错误的数组，数据不可为空
        /// </summary>
        public List<BasePlayErrorBean> error
        {
            get { return _error; }
            set { _error = value; }
        }

        /// <summary>
        /// The constructor leaves every field null, so callers must assign error themselves to meet
        /// its non-empty rule.
        /// </summary>
        public PlayExceptionData()
        {

        }

        public class BasePlayErrorBean
        {
            public int errorType { get; set; }

            public string errorStr { get; set; }
        }
    }
}
