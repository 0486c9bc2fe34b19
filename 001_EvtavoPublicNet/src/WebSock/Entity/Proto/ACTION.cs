/*
 * Operation codes carried in protocol messages. The numbering has gaps, for example 14 and 26 to
 * 31.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public enum ACTION
    {
        ACTION_MODIFY = 1,
        ACTION_ADD = 2,
        ACTION_DELETE = 3,
        ACTION_SET = 4, 
        ACTION_GET = 5, 
        ACTION_OPEN = 6, 
        ACTION_CLOSE = 7, 
        ACTION_UPDATE = 8, 
        ACTION_START = 9, 
        ACTION_RESUME = 10, 
        ACTION_STOP = 11, 
        ACTION_PAUSE = 12, 
        ACTION_END = 13, 
        ACTION_NOTIFY = 15, 
        ACTION_CONFIRM = 16, 
        ACTION_CANCEL = 17, 
        ACTION_RENAME = 18, 
        ACTION_VERIFY = 19, 
        ACTION_SHOW = 20,
        /// <summary>
        /// Source order is not numeric order: DESTROY is 24 but is listed before READ and WRITE.
        /// Casting an unlisted value such as 14 still yields an ACTION, but it has no name.
        /// </summary>
        ACTION_CREATE = 21,
        ACTION_DESTROY = 24,
        ACTION_READ = 22, 
        ACTION_WRITE = 23,
        ACTION_PRELOAD = 25, 
        ACTION_RESTART = 32, 
        ACTION_CLEAR = 35,
    }
}
