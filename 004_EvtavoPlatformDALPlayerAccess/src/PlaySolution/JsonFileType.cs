namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    /// <summary>
    /// Json文件类型
    /// <br>播放列表文件</br>
    /// <br>播放方案文件</br>
    /// <br>方案列表文件</br>
    /// <br>方案列表-播放方案号对应关系文件</br>
    /// <br>历史计划</br>
    /// </summary>
    public enum JsonFileType
    {
        /// <summary>
        /// 播放列表文件
        /// </summary>
        PlaylistFile = 1,
        /// <summary>
        /// 播放方案文件
        /// </summary>
        PlaySolutionFile = 2,
        /// <summary>
        /// 方案列表文件
        /// </summary>
        PlanListFile = 3,
        /// <summary>
        /// 方案列表-播放方案号对应关系文件
        /// </summary>
        PlaySolutionRelationFile = 4,
        /// <summary>
        /// 历史计划对应关系文件
        /// </summary>
        ScheduleFile = 5,
        // 调用方使用的名称
        PlayList = PlaylistFile,
        PlaySolution = PlaySolutionFile,
        PlanList = PlanListFile,
        PlaySolutionRelation = PlaySolutionRelationFile,
        Constraints = ScheduleFile,
        ADA_AUDIO_CFG = 6
    }
}
