namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// Single member with value 0, the default of any unset field.
    /// </summary>
    public enum Repetition
    {
        /// <summary>
        /// 自定义
        /// </summary>
        自定义 = 0,
    }
}
