/*
 * Kinds of scene content: a page or a playlist.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    internal enum SceneType
    {
        PAGE = 0,
        PLAYLIST = 1, 
    }
}
