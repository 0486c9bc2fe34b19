namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// 操作结果的类型(用于返回TCP的有效接收数据的长度)
    /// </summary>
    public delegate void RequestResult(NetworkResponse info);

    /// <summary>
    /// Tcp远程GET-POST访问器
    /// </summary>
    public interface INetwork
    {
        /// <summary>
        /// （主线程）执行TCP客户端请求
        /// </summary>
        /// <param name="jRequest"></param>
        void performRequest(IRequest jRequest);

        /// <summary>
        /// （主线程）执行TCP客户端POST请求
        /// </summary>
        /// <param name="jPost"></param>
        void performPost(IPost jPost);


    }
}
