namespace Evtavo.ViPlex.Express.ScreenManage.View.UC.SSHResource.Data
{


    /// <summary>
    /// Plain data holder for one SSH connection. It applies no defaults or checks, so callers must
    /// enforce the required fields named on each property.
    /// </summary>
    public class ConnectionSettings
    {
        /// <summary>
        /// 服务器地址（IP 或域名）
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// 服务器端口（默认22）
        /// </summary>
        public int ServerPort { get; set; }

        /// <summary>
        /// 用户名（必填）
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// 登录密码（认证方式为 Password 时必填）
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 私钥文件路径（认证方式为 KeyFile 时必填）
        /// </summary>
        public string KeyFilePath { get; set; }

        /// <summary>
        /// 私钥文件的 passphrase（若私钥文件加密则必填，否则可为 null）
        /// </summary>
        public string KeyFilePassphrase { get; set; }
    }

}
