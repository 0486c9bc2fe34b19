/*
 * Scroll settings that hold only an Effect, which is null until assigned.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class ScrollAttribute
    {
        public Effect effects;
    }
}
