using Evtavo.Platform.Enums;
using System;

namespace Evtavo.Platform.Model.Bll
{
    /// <summary>
    /// 交互侦听器
    /// </summary>
    public class InteractionListener<T> where T : class
    {
        /// <summary>
        /// 委托
        /// </summary>
        public Action<CallBackResult<T>> _callBack = null;

        /// <summary>
        /// 交互侦听器
        /// </summary>
        /// <param name="callBack"></param>
        public InteractionListener(Action<CallBackResult<T>> callBack)
        {
            // The callback is stored as given; null is accepted, and whoever invokes _callBack
            // must handle that case.
            _callBack = callBack;
        }
    }
}
