/*
 * Data contracts for a task-array request envelope. RequestData carries a fixed source plus a list
 * of TaskItem entries, each holding a type, a GET/SET action, a returned status, an error code and
 * an arbitrary data payload. Error maps an error code and its description.
 */
namespace Evtavo.Platform.DAL.Player.Access.Session
{
    using Evtavo.Platform.DAL.Player.Access.Common;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// 请求数据实体
    /// </summary>
    [DataContract]
    public class RequestData
    {
        /// <summary>
        /// Getter-only and built once per instance with the Nova_PlatForm type and the
        /// ComputerTerminal platform, so every envelope reports the same source.
        /// </summary>
        [DataMember(Name = "source")]
        /// <summary>
        /// 获取请求来源
        /// </summary>
        public Source Source { get; } = new Source(PlatFormType.Nova_PlatForm, PlatForm.ComputerTerminal);

        public RequestData()
        {
            // Starts empty rather than null, so tasks can be added right away.
            this.TaskArray = new List<TaskItem>();
        }

        [DataMember(Name = "taskArray")]
        public List<TaskItem> TaskArray { get; set; }
    }

    /// <summary>
    /// 任务
    /// </summary>
    [DataContract]
    public class TaskItem
    {
        public TaskItem()
        {
            // The default constructor gives Data a placeholder object; the three-argument one
            // leaves State and ErrorCode at 0.
            this.Data = new object();
        }

        public TaskItem(string type, byte action, object data)
        {
            this.Type = type;
            this.Action = action;
            this.Data = data;
        }

        [DataMember(Name = "type")]
        public string Type { get; set; }
        /// <summary>
        /// 操作类型(GET/SET)
        /// </summary>
        [DataMember(Name = "action")]
        public byte Action { get; set; }
        /// <summary>
        /// 返回状态(正常退出/程序缺失/网络断开)
        /// </summary>
        [DataMember(Name = "status")]
        public byte State { get; set; }
        /// <summary>
        /// 返回错误码
        /// </summary>
        [DataMember(Name = "errorCode")]
        public short ErrorCode { get; set; }
        [DataMember(Name = "data")]
        public object Data { get; set; }
    }

    /// <summary>
    /// 错误
    /// </summary>
    [DataContract]
    public class Error
    {
        [DataMember(Name = "errorCode")]
        /// <summary>
        /// 错误码
        /// </summary>
        public short Type { get; set; }

        [DataMember(Name = "errorDiscription")]
        /// <summary>
        /// error描述
        /// </summary>
        public string ErrorDiscription { get; set; }
    }
}
