/*
 * Binds DataAccessBase to the Schedule_constraint model, adding no members of its own.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;

namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class ScheduleDataAccess : DataAccessBase<Schedule_constraint>
    {
        public ScheduleDataAccess()
        {

        }
    }
}
