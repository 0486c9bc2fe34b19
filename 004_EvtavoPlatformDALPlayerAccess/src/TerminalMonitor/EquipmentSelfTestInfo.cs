/*
 * Defines reply shapes for terminal self-testing. TestStarOrStoptResult (start or stop) and
 * TestInfoResult (progress) share a code/des/msg envelope, and TestInfoResult adds progress data.
 * TestInfo reports check counts, an overall state and per-module states. PdfResult carries the
 * generated report's path and URL.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.TerminalMonitor
{
    public class EquipmentSelfTestInfo
    {
    }

    [DataContract]
    public class TestStarOrStoptResult
    {
        [DataMember(Name = "code")]
        public int Code { get; set; }
        [DataMember(Name = "des")]
        public string Des { get; set; }
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
    }

    [DataContract]
    public class TestInfoResult
    {
        /// <summary>
        /// Code holds the reply's status, and Data holds the progress details.
        /// </summary>
        [DataMember(Name = "code")]
        public int Code { get; set; }
        [DataMember(Name = "des")]
        public string Des { get; set; }
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        [DataMember(Name = "data")]
        public TestInfo Data { get; set; }
    }

    /// <summary>
    /// Progress can be computed as CompletedCheckNum / TotalCheckNum; for example, 3 of 12 gives
    /// 25%. A CompletedCheckNum of -1 must be handled separately, not divided.
    /// </summary>
    [DataContract]
    public class TestInfo
    {
        /// <summary>
        ///  已经完成的检测项数（不为空，但服务器进行自检时返回-1）
        /// </summary>
        [DataMember(Name = "completedCheckNum")]
        public int CompletedCheckNum { get; set; }
        /// <summary>
        /// 总共检测项数（不为空）
        /// </summary>
        [DataMember(Name = "totalCheckNum")]
        public int TotalCheckNum { get; set; }
        /// <summary>
        /// NF终端是否在自检 0：未启动自检 1：自检中 2：自检完成
        /// </summary>
        [DataMember(Name = "state")]
        public int State { get; set; }
        /// <summary>
        /// 模块列表（不为空）
        /// </summary>
        [DataMember(Name = "moduleResultList")]
        public List<ModuleResultList> ModuleResultList { get; set; }
    }

    /// <summary>
    /// Each instance describes a single module, even though the class name is plural.
    /// </summary>
    [DataContract]
    public class ModuleResultList
    {
        /// <summary>
        ///模块Id， 整型，表示模块类别
        /// </summary>
        [DataMember(Name = "moduleId")]
        public int ModuleId { get; set; }
        /// <summary>
        /// 检测项 0:未开始 1:检测中 2:检测成功 3:检测失败
        /// </summary>
        [DataMember(Name = "moduleState")]
        public int ModuleState { get; set; }
    }

    [DataContract]
    public class PdfResult
    {
        /// <summary>
        /// Ftp上传下载成功（0)/ 参数为空（1）/ 文件上传失败（2）/ 其它原因导致失败（3）
        /// </summary>
        [DataMember(Name = "code")]
        public int Code { get; set; }
        [DataMember(Name = "des")]
        public string Des { get; set; }
        /// <summary>
        /// pdf生成成功:(success) /  FTP连接失败:(failure) / 本地文件, 空指针异常:(文件路径fullFileName)
        /// </summary>
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        [DataMember(Name = "data")]
        public PdfInfo Data { get; set; }
    }

    [DataContract]
    public class PdfInfo
    {
        /// <summary>
        /// The reply gives the report both as a path and as a URL. They are stored as received,
        /// with no validation.
        /// </summary>
        [DataMember(Name = "pdfPath")]
        public string PdfPath { get; set; }
        [DataMember(Name = "pdfUrl")]
        public string PdfUrl { get; set; }
    }
}
