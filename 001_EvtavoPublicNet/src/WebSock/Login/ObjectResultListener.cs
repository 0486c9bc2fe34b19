namespace Evtavo.Public.Net.WebSock.Login
{
    /// <summary>
    /// 提供给外部一个请求成功后的Request和Response的两个实体类(有用信息:返回值对象，状态文本，状态码) 便于参数的整理和回显
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ObjectResultListener<T>
    {
        /// <summary>
        /// 请求成功执行时
        /// </summary>
        /// <param name="result">请求结果</param>
        void onResult(ObjectRequestResult<T> result);
    }
}
