/*
 * Task placement data. Where System.Threading.Tasks is also imported, the name Task clashes with
 * it, so one of the two must be qualified.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Task
    {
        public int playerId;
        public int taskId;
        public DisplayRect displayRect;
        public int zOreder;
        public string backgroundColor;
    }
}
