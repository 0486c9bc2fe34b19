/*
 * Pairs an animation type code with a duration stored as a long.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Animation
    {
        public int type;
        public long duration;      //integer  
    }
}
