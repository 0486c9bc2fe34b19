/*
 * Binds DataAccessBase to the Playlist model; it adds no members of its own.
 */
using Evtavo.Platform.Source.DBModel;


namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess
{
    public class PlaylistDataAccess:DataAccessBase<Playlist>
    {
        public PlaylistDataAccess()
        {
          
        }


    }
}
