/*
 * Declares CallBackResult<T>, a property bag for callback outcomes, and an empty FileTransfered
 * class; neither holds logic.
 */
using System;

namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// T must be a reference type. It types only the property t, while Obj holds any object.
    /// </summary>
    public class CallBackResult<T> where T : class
    {
        public CallBackResult()
        {

        }

        public CallBackTypeEnum Type { get; set; }


        public String Key { get; set; }


        public object Tag { get; set; }
        public String Value { get; set; }

        public String Code { get; set; }
        public object Obj { get; set; }


        /// <summary>
        /// 兼容老的，新的使用obj
        /// </summary>
        public T t { get; set; }

    }
    /// <summary>
    /// 对象处理类  
    /// </summary>
    public class FileTransfered
    {
        public FileTransfered()
        {
        }

    }
}
