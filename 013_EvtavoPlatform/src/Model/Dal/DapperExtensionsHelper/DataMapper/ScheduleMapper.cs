/*
 * Maps ScheduleData for DapperExtensions. Its Guid property is declared as a key of Guid type
 * before AutoMap maps the remaining properties by convention.
 */
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.DBModel;
using System;


namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataMapper
{
    [Serializable]
    public class ScheduleMapper : DapperExtensions.Mapper.ClassMapper<ScheduleData>
    {
        public ScheduleMapper()
        {
            Map(f => f.Guid).Key(DapperExtensions.Mapper.KeyType.Guid);
            AutoMap();
        }
    }
}
