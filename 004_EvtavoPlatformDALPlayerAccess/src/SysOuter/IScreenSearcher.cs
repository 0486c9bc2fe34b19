/*
 * Declares starting a screen search and registering the callback that receives SearchResult
 * values.
 */
namespace Evtavo.Platform.DAL.Player.Access.SysOuter 
{
	using System;

    interface IScreenSearcher
    {
        void RequestSearch();
        void SetSearchedListener(Action<SearchResult> onSearched);

    }
  
}
