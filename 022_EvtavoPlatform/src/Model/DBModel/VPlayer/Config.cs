using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.DBModel.VPlayer
{
    /// <summary>
    /// Stored app settings; most values are strings, so parsing them, including PlayerSize codes
    /// 0-3, is up to the reader.
    /// </summary>
    public class Config : DBBaseModel
    {
        /// <summary>
        /// The underscore-prefixed name is the property name used for this column.
        /// </summary>
        public int _id { get; set; }
        /// <summary>
        /// 当前服务器名
        /// </summary>
        public string CurrentServerName { get; set; }

        /// <summary>
        /// 获取选中播放器
        /// </summary>
        public string GetPlayerList { get; set; }
        /// <summary>
        /// 绑定播放器
        /// </summary>
        public string BindingPlayer { get; set; }
        /// <summary>
        /// 播放器大小 0 最大  1 正常 缩小  2小 3 极小
        /// </summary>
        public string PlayerSize { get; set; }
        /// <summary>
        /// 语言
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// 离线文件存储位置
        /// </summary>
        public string LocalSavePath { get; set; }
        /// <summary>
        /// 显示/隐藏快捷键
        /// </summary>
        public string ShowOrHideKey { get; set; }
        /// <summary>
        /// 使用PC时间矫正播放器时间，5分钟轮询一次系统时间
        /// </summary>
        public bool CorrectTime { get; set; }
        /// <summary>
        /// 开机自启动
        /// </summary>
        public bool SelfStart { get; set; }
        /// <summary>
        /// 启动后是否自动播放
        /// </summary>
        public bool AppStatue { get; set; }
        /// <summary>
        /// 播放器尺寸是否与显示设备一致
        /// </summary>
        public bool SameAsDesk { get; set; }
    }
}
