namespace Evtavo.Platform.Hub
{
    /// <summary>
    /// HUB统一请求状态
    /// </summary>
    public enum HubActionEnum : byte
    {
        /// <summary>
        /// 获取在线服务器列表
        /// </summary>
        Get = 0,
        /// <summary>
        /// 新增服务器列表
        /// </summary>
        Set = 1,
        /// <summary>
        /// 删除服务器
        /// </summary>
        Delete = 2,
        /// <summary>
        /// 修改服务器列表
        /// </summary>
        Put = 3,
        /// <summary>
        /// 注册
        /// </summary>
        Register = 4,
        /// <summary>
        /// 退让
        /// </summary>
        Logout = 5,

        /// <summary>
        /// 其他
        /// </summary>
        Others = 99
    }
}
