/*
 * Page switch settings: an entry animation and a remain duration stored as a long.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class PageSwitchAttribute
    {
        public Animation inAnimation;
        public long remainDuration;
    }
}
