using System;

namespace Evtavo.Public.Net.Common
{
    /// <summary>
    /// The outcome of a connect: a text and a code of ConnectionErrorCode (the ErrorCode numbering).
    /// </summary>
    public class DetailDescription
    {
        public enum ConnectionErrorCode
        {
            OK = ErrorCode.OK,
            SESSION_AREADY_CONNECTED = ErrorCode.ERR_ALREADY_DONE,
            SOCKET_DISPOSED = ErrorCode.ERR_DISPOSED_EXCEPTION,
            SOCKET_ERROR = ErrorCode.ERR_SOCKET_EXCEPTION
        }

        public string Message { get; }

        public int Code { get; }

        public DetailDescription(string message, int code)
        {
            Message = message;
            Code = code;
        }

        public override string ToString()
        {
            return Code + ":" + Message;
        }
    }

    /// <summary>
    /// Thrown when an operation that may run once (such as a connect) is asked again.
    /// </summary>
    public class AlreadyDoneException : Exception
    {
        public AlreadyDoneException(string message) : base(message)
        {
        }
    }
}
