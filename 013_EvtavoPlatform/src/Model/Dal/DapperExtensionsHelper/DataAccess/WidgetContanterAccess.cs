/*
 * Binds DataAccessBase to the WidgetContainer model, adding no members of its own.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;

namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class WidgetContanterAccess : DataAccessBase<WidgetContainer>
    {
        public WidgetContanterAccess()
        {
            
        }
    }
}
