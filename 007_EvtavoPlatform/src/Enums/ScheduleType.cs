namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 排程约束的优先级类别：底部播放列表的约束优先级为 1（PublishBLL 发布排程时这样写）
    /// </summary>
    public enum ScheduleType
    {
        BottomPlaylist = 1
    }
}
