using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// FTP通道信息
    /// </summary>
    public class FtpChannelInfoItem
    {
        /// <summary>
        /// 系统调试信息端口
        /// </summary>
        public string SyssetPort;
        /// <summary>
        /// 主通道端口号
        /// </summary>
        public string MainPort;
        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password;
        /// <summary>
        /// 播放器IP地址
        /// </summary>
        public string IpAddress;
        /// <summary>
        /// 是否加密（TLS）
        /// </summary>
        public bool IsPrivacy;

        public FtpChannelInfoItem(string ipAddress, string mainPort, string syssetPort, string password, bool isPrivacy)
        {
            IpAddress = ipAddress;
            MainPort = mainPort;
            SyssetPort = syssetPort;
            Password = password;
            IsPrivacy = isPrivacy;
        }

        /// <summary>
        /// FTP通道基础对象
        /// </summary>
        public FtpChannelInfoItem()
        { }
    }
    /// <summary>
    /// FTP通道移动终端管理类
    /// </summary>
    public sealed class FtpChannelInfoManager
    {
        /// <summary>
        /// 单例对象锁
        /// </summary>
        private static readonly object lockInstance = new object();
        /// <summary>
        /// 单例更新对象锁
        /// </summary>
        private static readonly object lockUpdate = new object();
        /// <summary>
        /// 真正单例更新对象锁
        /// </summary>
        private static readonly object objUpdate = new object();
        /// <summary>
        /// 单例查找对象锁
        /// </summary>
        private static readonly object lockFetch = new object();
        /// <summary>
        /// 真正单例查找对象锁
        /// </summary>
        private static readonly object objFtpChannelInfoItem = new object();
        /// <summary>
        /// 包含SN和对象的列表
        /// </summary>
        private Dictionary<string, FtpChannelInfoItem> snDictionary;
        /// <summary>
        /// FTP通道信息管理类对象
        /// </summary>
        private static FtpChannelInfoManager channelInfoManager = null;
        /// <summary>
        /// FTP通道信息管理类构造函数
        /// </summary>
        private FtpChannelInfoManager()
        {
            // Keyed by player SN, with one FTP channel entry per player.
            snDictionary = new Dictionary<string, FtpChannelInfoItem>();
        }
        /// <summary>
        /// 单例
        /// </summary>
        public static FtpChannelInfoManager Instance
        {
            get
            {
                // An attempt at a thread safe singleton approach.
                lock (lockInstance)
                {
                    // Creation happens inside the lock, so concurrent first callers get the same
                    // instance.
                    if (channelInfoManager == null)
                    {
                        channelInfoManager = new FtpChannelInfoManager();
                    }
                    return channelInfoManager;
                }
            }
        }
        /// <summary>
        /// 更新单例
        /// </summary>
        /// <param name="sn">SN</param>
        /// <param name="item">FTP通道信息</param>
        public void Update(string sn, FtpChannelInfoItem item)
        {
            // A null or empty SN, or a null item, is ignored silently and the existing entry
            // stays.
            lock (objUpdate)
            {
                if ((!string.IsNullOrEmpty(sn)) && (item != null))
                {
                    // Remove first so that Add never throws on an SN that is already stored.
                    // Remove on an absent key just returns false, so this step also works for a
                    // new SN.
                    snDictionary.Remove(sn);
                    snDictionary.Add(sn, item);
                }
            }
        }
        /// <summary>
        /// 通过SN查询FTP通道信息
        /// </summary>
        /// <param name="sn">SN</param>
        /// <returns>如果有SN则返回FTP通道信息，否则返回NULL</returns>
        public FtpChannelInfoItem Fetch(string sn)
        {
            lock (objUpdate)
            {
                // A null or empty SN is never a key here, so it falls through to the null result.
                if (!string.IsNullOrEmpty(sn))
                {
                    FtpChannelInfoItem item;
                    if (this.snDictionary.TryGetValue(sn,out item))
                    {
                        return item;
                    }
                }
                // Null means no channel info has been stored for this SN yet. Callers must check
                // before use.
                return null;
            }
        }
    }
}
