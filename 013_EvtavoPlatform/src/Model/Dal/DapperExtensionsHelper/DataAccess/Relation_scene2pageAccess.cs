/*
 * Binds DataAccessBase to the Relation_scene2page model; everything else is the unchanged
 * base-class behaviour.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;

namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class Relation_scene2pageAccess : DataAccessBase<Relation_scene2page>
    {
        public Relation_scene2pageAccess()
        {
            
        }
    }
}
