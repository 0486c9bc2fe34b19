/*
 * Status codes kept as plain short constants, with zero for success, one for a generic error and
 * higher values for specific failures such as timeouts, I/O, JSON, sessions, permissions and
 * databases.
 */
namespace Evtavo.Public.Net.Common
{
    public class StatusCode
    {
        /// <summary>
        /// Instances hold no state, since every member is a constant.
        /// </summary>
        public StatusCode() { }
        public const short OK = 0;
        public const short ERROR = 1;
        public const short ERR_NULL = 2;
        public const short ERR_INVALID_PARAM = 3;
        public const short ERR_TIMEOUT = 4;
        public const short ERR_IO_EXCEPTION = 5;
        public const short ERR_INTERRUPTED = 6;
        public const short ERR_INCOMPLETED = 7;
        public const short ERR_INCOMPLETED_SET = 8;
        /// <summary>
        /// ERR_ALREADY_DONE is 9 here but 1 in ErrorCode, so a returned value must be read against
        /// the class that produced it.
        /// </summary>
        public const short ERR_ALREADY_DONE = 9;
        public const short ERR_SECURITY = 10;
        public const short ERR_PERMISSION_DENIED = 11;
        public const short ERR_NOT_IMPLEMENTED = 12;
        public const short ERR_REMOTE_EXCEPTION = 13;
        /// <summary>
        /// No constant takes the value 14, so a code of 14 matches none of these names.
        /// </summary>
        public const short ERR_UNSUPPORTEDENCODING = 15;
        public const short ERR_JSON_EXCEPTION = 16;
        public const short ERR_FORBIDDEN = 17;
        public const short ERR_NO_SESSION = 18;
        public const short ERR_NOT_EXISTED = 19;
        public const short ERR_NO_SPACE = 20;
        public const short ERR_DATABASE_EXCEPTION = 21;
        public const short ERR_TOO_FREQUENTLY = 22;

        public const short ERR_ALREADY_EXISTED = 23;

        public const short ERR_VERIFY_FAILED = 24;
    }
}
