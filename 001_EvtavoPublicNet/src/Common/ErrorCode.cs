/*
 * Short result codes, with zero meaning success and three distinct failure kinds.
 */
namespace Evtavo.Public.Net.Common
{
    public class ErrorCode
    {
        public const short OK = 0;
        public const short ERR_ALREADY_DONE = 1;
        public const short ERR_DISPOSED_EXCEPTION = 2;
        public const short ERR_SOCKET_EXCEPTION = 3;
    }
}
