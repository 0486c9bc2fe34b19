/*
 * Delegate type for a callback that receives one SearchResult.
 */
namespace Evtavo.Platform.DAL.Player.Access.SysOuter
{
    public delegate void SearchListener(SearchResult result);
}
