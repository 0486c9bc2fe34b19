using System.Collections.Generic;
using System.Threading;

namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// Callers set Sequence and Queue so the queue can order requests and drop canceled ones before
    /// their callback.
    /// </summary>
    public interface IRequest
    {
        /// <summary>
        /// The request sequence # assigned by RequestQueue.
        /// </summary>
        int Sequence { get; set; }

        /// <summary>
        /// Request超时时间(单位毫秒)
        /// </summary>
        long Timeout { get; set; }

        /// <summary>
        /// Mark this request as canceled.  No callback will be delivered.
        /// </summary>
        void Cancel();

        /// <summary>
        /// The queue this request is associated with.
        /// </summary>
        RequestQueue Queue { get; set; }

        Request Request { get; }

        /// <summary>
        /// 结果是否在主线程返回
        /// </summary>
        bool IsResultInMain { get; set; }
    }

    public interface IPost
    {
        /// <summary>
        /// When true the result is delivered on the main thread, as for IRequest.
        /// </summary>
        bool IsResultInMain { get; set; }

        BasePost BasePost { get; }
    }
}
