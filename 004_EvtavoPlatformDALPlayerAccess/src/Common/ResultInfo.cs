namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 请求返回数据
    /// </summary>
    /// <typeparam name="T">返回数据对象的类型</typeparam>
    public class ResultInfo<T> where T:class
    {
        /// <summary>
        /// 用于服务器端返回的对象
        /// </summary>
        public T t{get;set;}
        /// <summary>
        /// 用于自定义对象
        /// </summary>
        public object obj{get;set;}
        /// <summary>
        /// 序列号
        /// </summary>
        public string Sn { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorCode { get; set; }
        /// <summary>
        /// 错误描述
        /// </summary>
        public string Description { get; set; }
    }
}
