/*
 * Picture media type; it adds no members to AbstractMedia.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Picture : AbstractMedia {

    }
}
