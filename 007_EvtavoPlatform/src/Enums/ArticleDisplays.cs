namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 文章显示
    /// </summary>
    public enum ArticleDisplays : byte
    {
        // 摘要
        Summary = 0,
        // 缩略图
        Thumb = 1,
        // 列表
        List = 2
    }
}
