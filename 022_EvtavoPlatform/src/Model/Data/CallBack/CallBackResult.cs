using Evtavo.Platform.Global;

namespace Evtavo.Platform.Model.Data.CallBack {
    /// <summary>
    /// 回调类型
    /// </summary>
    public enum CallBackTypeEnum : byte {
        /// <summary>
        /// 开始
        /// </summary>
        Start,
        /// <summary>
        /// 执行失败
        /// </summary>
        Fail,
        /// <summary>
        /// 执行成功
        /// </summary>
        Success,
        /// <summary>
        /// 审核通过
        /// </summary>
        Checked,
        /// <summary>
        /// 传输完成
        /// </summary>
        Transfered,
        /// <summary>
        /// 该单位任务完成
        /// </summary>
        Complete,
        /// <summary>
        /// 任务完成
        /// </summary>
        AllComplete,
        /// <summary>
        /// 初始化UI
        /// </summary>
        Initialization,
        /// <summary>
        /// 关闭
        /// </summary>
        Close
        
    }
    /// <summary>
    /// 通用回调结果类 
    /// </summary>
    public class CallBackResult<T> where T : class {
        /// <summary>
        /// Start, then Fail or Success, through to Complete or AllComplete, per CallBackTypeEnum.
        /// </summary>
        public CallBackTypeEnum Type { get; set; }
        public string Key { get; set; }

        public object Tag { get; set; }
        public string Value { get; set; }

        public string Code { get; set; }
        public object Obj { get; set; }
        /// <summary>
        /// This is a typed payload; the class constraint means T must be a reference type, so it
        /// can be null.
        /// </summary>
        public T t { get; set; }
    }
    /// <summary>
    /// 文件传输记录
    /// </summary>
    public class FileTransfered
    {
   

    }
}
