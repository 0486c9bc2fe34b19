/*
 * Maps ScheduleData, with Guid as the caller-assigned key. The relation list, time list and both
 * dates are kept out of the table.
 */
using System;
using DapperExtensions.Mapper;
using Evtavo.Platform.Model.Data;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 定时计划列表Mapper
    /// </summary>
    [Serializable]
    public class ScheduleDataMapper : ClassMapper<ScheduleData>
    {
        /// <summary>
        /// No Table call appears here, so DapperExtensions falls back to its default table name for
        /// ScheduleData.
        /// </summary>
        public ScheduleDataMapper()

        {
            Map(f => f.Guid).Key(KeyType.Assigned);
            Map(f => f.RelationList).Ignore();
            Map(f => f.TimeList).Ignore();
            Map(f => f.EndDate).Ignore();
            Map(f => f.StartDate).Ignore();

            AutoMap();
        }
    }
}
