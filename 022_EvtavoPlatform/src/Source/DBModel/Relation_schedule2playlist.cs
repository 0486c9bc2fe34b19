/*
 * Maps one row of the schedule-to-playlist link table, tying a playlist's Guid to a schedule group
 * and its name.
 */
using System;

namespace Evtavo.Platform.Source.DBModel.Model
{
    ///<summary>
    /// 定时计划-节目单关联表
    ///</summary>
    [Serializable]
    public class Relation_schedule2playlist : DBBaseModel
    {
        /// <summary>
        /// The playlist id is a Guid and reads Guid.Empty until set. The schedule id is a string,
        /// so it can also hold the non-GUID value "Bottom".
        /// </summary>
        private Guid _playlistuuid;
        private string _scheduleuuid;
        private string _scheduleName;
        #region Model
        /// <summary>
        /// 节目单uuid
        /// </summary>
        public Guid playlistuuid
        {
            set { _playlistuuid = value; }
            get { return _playlistuuid; }
        }
        /// <summary>
        /// 定时分组号；底图节目单为 "Bottom"
        /// </summary>
        public string scheduleuuid
        {
            set { _scheduleuuid = value; }
            get { return _scheduleuuid; }
        }
        /// <summary>
        /// 定时计划名称
        /// </summary>
        public string scheduleName
        {
            set { _scheduleName = value; }
            get { return _scheduleName; }
        }
        #endregion Model
    }
}
