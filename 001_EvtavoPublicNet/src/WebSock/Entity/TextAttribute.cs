/*
 * Text attribute type that declares no members.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class TextAttribute
    {
    }
}
