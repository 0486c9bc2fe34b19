/*
 * Binds DataAccessBase to the Scene model, adding no members of its own.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;

namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class SceneDataAccess : DataAccessBase<Scene>
    {
        public SceneDataAccess()
        {
            
        }
    }
}
