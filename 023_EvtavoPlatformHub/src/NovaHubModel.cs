using Evtavo.Platform.Hub.Server;
using System;
using System.Collections.Generic;

namespace Evtavo.Platform.Hub
{
    /// <summary>
    ///节点数据统一处理
    /// </summary>
    public class NovaHubModel
    {
        /// <summary>
        /// The parameterless constructor lets Json.NET create the model while deserializing.
        /// </summary>
        public NovaHubModel() { }

        /// <summary>
        /// GUID
        /// </summary>
        public string GId { get; set; }

        /// <summary>
        /// 发往目标的KEY
        /// Null时->发往HUB回传至Client
        /// </summary>
        public string Key { get; set; }
        
        /// <summary>
        /// 业务类型
        /// 0：查询服务器列表
        /// 1：新增服务器列表
        /// 2：删除服务器
        /// 3：修改服务器列表
        /// 4：注册
        /// 5：退让
        /// 99：其他
        /// </summary>
        public int Action { get; set; }
        

        /// <summary>
        /// JSON数据主体（子类型：） [List[ServerModel]/sring/ 
        /// </summary>
        public string  Data { get; set; }
    }


    /// <summary>
    /// JSON格式主要用于HUB中心统一配送
    /// </summary>
    public class TProtocol
    {
        /// <summary>
        /// 处理传输主体
        /// </summary>
        public string JsonData { get; set; }

        /// <summary>
        /// 序列号
        /// (SN是通过算法验证合法性)
        /// </summary>
        public string Sn { get; set; }
        /// <summary>
        /// 客户端 =000
        /// </summary>
        public byte What { get; set; }   //客户端 =000

        /// <summary>
        /// 动作：
        /// 1. Add
        /// 2. Modify
        /// 3. Delete
        /// 4. Query 
        /// </summary>
        public byte Action { get; set; }

        /// <summary>
        /// 当前包的传输状态
        /// (0: 未成功; 1成功)
        /// </summary>
        public int IsSuccess { get; set; }

        /// <summary>
        /// 错误代码 
        /// 0: without Error,except: Error 
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorDESC { get; set; }


        /// <summary>
        /// 0此包为请求包，1此包为回传包
        /// 2下载进度回传包
        /// </summary>
        public byte Type { get; set; }
    }

    /// <summary>
    /// JSON格式主要用于HUB中心统一配送
    /// </summary>
    public class TProtocols
    {
        /// <summary>
        /// The hub overwrites this with the sender's connection ID, and handlers may redirect
        /// replies by changing it.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// This is not checked for null or empty before being passed to the handler.
        /// </summary>
        public List<TProtocol> TransactionList { get; set; }
    }
}
