/*
 * Binds DataAccessBase to the Relation_widgetContainer2widget model; everything else is the
 * unchanged base-class behaviour.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;

namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class Relation_widgetContainer2widgetAccess : DataAccessBase<Relation_widgetContainer2widget>
    {
        public Relation_widgetContainer2widgetAccess()
        {
            
        }
    }
}
