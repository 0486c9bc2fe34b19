namespace Evtavo.Platform.DAL.Player.Access.TaskArray
{
    using System.Collections.Generic;

    using Common;

    using Newtonsoft.Json;

    /// <summary>
    /// 任务信息.
    /// </summary>
    /// <typeparam name="T">任务类.</typeparam>
    public class TaskModel<T> where T : class
    {
        /// <summary>
        /// 同步来源.
        /// </summary>
        [JsonProperty("source")]
        public Source Source { get; set; } = new Source(PlatFormType.Nova_PlatForm, PlatForm.ComputerTerminal);

        /// <summary>
        /// 初始化<see cref="TaskModel{T}"/>.
        /// </summary>
        public TaskModel()
        {
            // Starts empty rather than null, so a new model serializes "taskArray" as an empty
            // JSON array and callers can add items without a null check. A deserialized null
            // "taskArray" can still replace it through the public setter.
            this.TaskArray = new List<TaskItemT<T>>();
        }

        /// <summary>
        /// 同步队列.
        /// </summary>
        [JsonProperty("taskArray")]
        public List<TaskItemT<T>> TaskArray { get; set; }

        /// <summary>
        /// 同步是否成功.
        /// </summary>
        [JsonIgnore]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 第一个失败的错误码.
        /// </summary>
        [JsonIgnore]
        public int FirstErrorCode { get; set; }
    }
}
