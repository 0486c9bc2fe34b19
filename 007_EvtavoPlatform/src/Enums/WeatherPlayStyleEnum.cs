namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 天气控件多地区添加时的显示模式
    /// </summary>
    public enum WeatherPlayStyleEnum
    {
        /// <summary>
        /// 多行
        /// </summary>
        MultiLine = 0,
        /// <summary>
        /// 滚动
        /// </summary>
        SingleLineRoll = 1,
        /// <summary>
        /// 静态
        /// </summary>
        SingleLineStatic = 2
    }
}
