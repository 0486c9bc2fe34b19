/*
 * Binds DataAccessBase to the Relation_page2widget model; everything else is the unchanged
 * base-class behaviour.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;

namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class Relation_page2widgetAccess : DataAccessBase<Relation_page2widget>
    {
        public Relation_page2widgetAccess()
        {
            
        }
    }
}
