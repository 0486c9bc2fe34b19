namespace Evtavo.Platform.Enums
{
    #region 语言匹配枚举
    /// <summary>
    /// 语言匹配枚举
    /// </summary>
    public enum LanguageSwitch
    {
        /// <summary>
        /// 中文
        /// </summary>
        ZH = 0,
        /// <summary>
        /// 英文
        /// </summary>
        EN = 1,
        /// <summary>
        /// 日文
        /// </summary>
        JP = 2,
        /// <summary>
        /// 西班牙
        /// </summary>
        ES = 3,
        /// <summary>
        /// 韩语
        /// </summary>
        KR = 4,
        /// <summary>
        /// 法语
        /// </summary>
        FR = 5,
        /// <summary>
        /// 繁体
        /// </summary>
        ZT = 6
    }
    #endregion
}
