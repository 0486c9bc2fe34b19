/*
 * Plain parameter holder for a relay connection test, carrying the target IP, port, timeout in
 * milliseconds and an encryption flag. Each property wraps a public field, so writing either the
 * property or its field changes the same value. Unset members keep their defaults: null, 0 or
 * false.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;

using System.Security.Cryptography;


namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.PublicnetConfig.Model
{
    /// <summary>
    /// 公网中转参数模型,作为测检接口的传入类型
    /// </summary>
    public class PublicnetConfigParam
    {
        /// <summary>
        /// 目标终端的ip地址
        /// </summary>
        public string Ip
        {
            // Ip reads and writes the field named host.
            get { return host; }
            set { host = value; }
        }
        public string host;
        /// <summary>
        /// 目标终端的port端口
        /// </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }
        public int port;
        /// <summary>
        /// 网络超时连接时间毫秒
        /// </summary>
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        public int timeout;
        /// <summary>
        /// 是否启用加密
        /// </summary>
        public bool IsEncrypt
        {
            get { return isEncrypt; }
            set { isEncrypt = value; }
        }
        public bool isEncrypt;


    }
}
