namespace Evtavo.Platform.Model.Data.SoftWareMode
{
    /// <summary>
    /// 工作模式 无V模式
    /// </summary>
    public enum WorkModeEnum
    {
        /// <summary>
        /// 标准
        /// </summary>
        TMode=0,
        /// <summary>
        /// 展示  
        /// </summary>
        VMode=1
    }
}
