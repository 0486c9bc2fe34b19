/*
 * Maps Schedule_constraint to nova_schedule_constraint. uuid is marked as a foreign key rather
 * than an assigned key, and Id is ignored.
 */
using System;
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 定时计划对应终端MAC对应Mapper
    /// </summary>
    [Serializable]
    public class Schedule_constraintMapper : ClassMapper<Schedule_constraint>
    {
        public Schedule_constraintMapper()
        {
            Table("nova_schedule_constraint");
            Map(f => f.uuid).Key(KeyType.ForeignKey);

            Map(f => f.Id).Ignore();
            // Maps every remaining property after the explicit settings.
            AutoMap();
        }
    }
}
