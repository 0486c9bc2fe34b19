/*
 * Keeps one shared instance, built on first request along with a schedule data-access object, and
 * offers an Add operation that walks a play-solution relation's entries.
 */
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using System.Data.SqlClient;

namespace Evtavo.Platform.Model.Bll.ModelBLL
{
    public class RealationModelBLL
    {
        private static RealationModelBLL _instance;
        /// <summary>
        /// Static and created with the instance, so every caller shares one data-access object.
        /// </summary>
        private static ScheduleDataAccess _scheduleDataAccess;

        private RealationModelBLL()
        {

        }

        public static RealationModelBLL GetInstance(string tableName = null)
        {

            // The first call creates both objects; later calls return the stored instance.
            if (_instance == null)
            {
                _instance = new RealationModelBLL();
                _scheduleDataAccess = new ScheduleDataAccess();
            }
            return _instance;
        }

        public int Add(Source.JsonModel.PlaySolutionRelation psr)
        {
            Source.DBModel.Schedule_constraint schedule_constraint = new Source.DBModel.Schedule_constraint();
            
            foreach (var item in psr.Relations)
            {
                
            }
            return -1;
        }


    }

}
