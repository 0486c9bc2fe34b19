/*
 * Plain data shapes for device update messages, made of auto-properties with no logic or
 * validation. TaskJson, which wraps a TaskSource1 and a list of TasksItem entries, is the payload
 * IFtpUpdate.StartUpdate sends. PackageDescription, which holds PackageInfo entries, is what
 * GetIsViableUpdate checks. FtpJson, with its JsonSubFiles, is what GetDeviceVersion returns. No
 * renaming attributes are used, so a name-based serializer writes keys with exactly these
 * spellings and casings.
 */
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.FtpDeviceUpdate;
using Evtavo.Platform.DAL.Player.Access.SyveTra.ScreenResolution;
using Evtavo.Platform.DAL.Player.Access.SyveTra.SenderMode;
using Evtavo.Public.Net.Tcp;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 启动(更新)信息列表
    /// </summary>
    public class TasksItem
    {
        /// <summary>
        /// 启动(更新)包类型
        /// </summary>
        public  string  packageType { get; set; }

        /// <summary>
        /// 平台类型
        /// </summary>
        public  int  platformType { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public  string  version { get; set; }

        /// <summary>
        /// 执行类型
        /// </summary>
        public  string  executionType { get; set; }

        /// <summary>
        /// 更新类型
        /// </summary>
        public  string  updateType { get; set; }

        /// <summary>
        /// 安装后是否启动
        /// </summary>
        public  string  startupAfterInstalled { get; set; }

        /// <summary>
        /// 开机后是否启动
        /// </summary>
        public  string  startupAfterBoot { get; set; }

        /// <summary>
        /// 升级条件
        /// </summary>
        public  List<ConditionsItem>  conditions { get; set; }

        /// <summary>
        /// 源路径
        /// </summary>
        public  string  source { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public  long  size { get; set; }

        /// <summary>
        /// 校验值
        /// </summary>
        public  string  md5 { get; set; }

        /// <summary>
        /// 可行性检查
        /// </summary>
        public  string  checkFeasibility { get; set; }

        /// <summary>
        /// 标记
        /// </summary>
        public  string  mark { get; set; }

        /// <summary>
        /// 是否立即返回
        /// </summary>
        public  bool  isReturnImmediately { get; set; }
    }

    /// <summary>
    /// 下发更新包JSON数据
    /// </summary>
    public class TaskJson
    {
        /// <summary>
        /// Null on a new TaskJson; the defaults of type 6 and platform 1 only exist once a
        /// TaskSource1 is created and assigned here.
        /// </summary>
        public  TaskSource1 source { get; set; }

        /// <summary>
        /// Null until set, so to anything reading this object an unset list and an empty list are
        /// different values.
        /// </summary>
        public  List<TasksItem>  tasks { get; set; }
    }

    /// <summary>
    /// The two defaults are independent initializers: setting type to 0 leaves platform at 1 unless
    /// it is changed too.
    /// </summary>
    public class TaskSource1
    {
        /// <summary>
        /// 0 表示file:///；6表示本地文件http://
        /// </summary>
        public  int  type { get; set; } = 6;

        /// <summary>
        /// type=6时，该字段值为1
        /// </summary>
        public  int  platform { get; set; } = 1;
    }

    /// <summary>
    /// 版本信息
    /// </summary>
    public class PackageInfo
    {
        /// <summary>
        /// This flag, like forceFlag, isUpgradeAppAfterOS and startupAfterInstalled, is held as
        /// text rather than bool, and nothing here parses or checks it.
        /// </summary>
        public  string  isSupportDowngrade { get; set; }

        public  List<string>  supportedPlatforms { get; set; }

        public  string  name { get; set; }

        public  string  otaPkgType { get; set; }

        public  int  checkSum { get; set; }

        public  string  Md5Sum { get; set; }

        public  string  isUpgradeAppAfterOS { get; set; }

        public  string  version { get; set; }

        public  string  srcVersion { get; set; }

        /// <summary>
        /// Size is text here, while TasksItem.size is a long, so copying between them needs a
        /// conversion.
        /// </summary>
        public  string  size { get; set; }

        public  string  forceFlag { get; set; }

        public  string  identifier { get; set; }

        public  string  type { get; set; }

        public  string  startupAfterInstalled { get; set; }

        public  List<string>  supportedProducts { get; set; }
    }

    /// <summary>
    /// 更新包描述文件
    /// </summary>
    public class PackageDescription
    {
        /// <summary>
        /// 通用产品列表
        /// </summary>
        public  List<string>  commonSupportedProducts { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public  string  description { get; set; }

        /// <summary>
        /// 更新包总大小
        /// </summary>
        public  int  totalSize { get; set; }

        /// <summary>
        /// Held as plain text; this code defines no set of allowed values for it.
        /// </summary>
        public  string  excutionType { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public  string  version { get; set; }

        /// <summary>
        /// 重启时间
        /// </summary>
        public  int  RebootTimeout { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public  string  createdDate { get; set; }

        /// <summary>
        /// 更新最大超时时间
        /// </summary>
        public  int  UpdateMaxTimeout { get; set; }

        public  string  packetType { get; set; }

        /// <summary>
        /// One PackageInfo per package in the bundle; null until set or filled in by
        /// deserialization.
        /// </summary>
        public  List<PackageInfo>  packages { get; set; }

        /// <summary>
        /// 设备的子型号
        /// </summary>
        public  string  subModel { get; set; }

        /// <summary>
        /// 型号标识
        /// </summary>
        public  int  ModelId { get; set; }
    }

    /// <summary>
    /// FTP更新相关消息
    /// </summary>
    public class FtpJson
    {
        public int ModelId { get; set; }
        public string ProductType { get; set; }
        public string CustomType { get; set; }
        public string MainVersion { get; set; }
        public string MainVersionMarker { get; set; }
        public string PcbType { get; set; }
        public string PackageDate { get; set; }
        /// <summary>
        /// PackageSize is a long, while PackageDescription.totalSize is an int, so only this field
        /// can hold values past 2,147,483,647.
        /// </summary>
        public long PackageSize { get; set; }
        /// <summary>
        /// The reboot and update timeouts match the PackageDescription fields of the same names;
        /// their units are not stated in this code.
        /// </summary>
        public int RebootTimeout { get; set; }
        public int UpdateMaxTimeout { get; set; }
        public string Md5Sum { get; set; }
        public List<JsonSubFiles> SubFiles { get; set; }
    }

    /// <summary>
    /// JsonSubFiles的具体信息
    /// </summary>
    public class JsonSubFiles
    {
        public string FileType { get; set; }
        public int FileSerialNumber { get; set; }
        public string FilePath { get; set; }
        /// <summary>
        /// Sequence and FileSerialNumber are stored as given; nothing here sorts or deduplicates
        /// entries by either one.
        /// </summary>
        public int Sequence { get; set; }
        /// <summary>
        /// ForceUpdate is an int, not a bool, so any integer can be stored, not just 0 or 1.
        /// </summary>
        public int ForceUpdate { get; set; }
        public int RebootTimeout { get; set; }
        public string SubFileVersion { get; set; }
        public string SubFileVersionMarker { get; set; }
        /// <summary>
        /// Conditions is a single string here, while TasksItem.conditions is a list of
        /// ConditionsItem.
        /// </summary>
        public string Conditions { get; set; }

    }
    
}
