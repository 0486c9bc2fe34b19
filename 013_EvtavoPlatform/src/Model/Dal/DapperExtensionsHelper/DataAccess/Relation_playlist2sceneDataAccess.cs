/*
 * Binds DataAccessBase to the Relation_playlist2scene model; everything else is the unchanged
 * base-class behaviour.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;

namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class Relation_playlist2sceneDataAccess : DataAccessBase<Relation_playlist2scene>
    {
        public Relation_playlist2sceneDataAccess()
        {
          
        }

        
    }
}
