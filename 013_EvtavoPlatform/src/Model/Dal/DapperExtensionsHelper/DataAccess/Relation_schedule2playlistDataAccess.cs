/*
 * Binds DataAccessBase to the Relation_schedule2playlist model; everything else is the unchanged
 * base-class behaviour.
 */
using Evtavo.Platform.Source.DBModel.Model;
using Evtavo.Platform.Source.DBModel;


namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class Relation_schedule2playlistDataAccess : DataAccessBase<Relation_schedule2playlist>
    {
        public Relation_schedule2playlistDataAccess()
        {
           
        }

       
    }
}
