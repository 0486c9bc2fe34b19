/*
 * Declares an empty internal class with no members and no base type.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{
    class WaitingBoxViewModel 
    {
     
    }
}
