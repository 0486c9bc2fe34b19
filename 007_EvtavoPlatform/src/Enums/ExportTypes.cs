
/*
 * Byte export formats: PlainText 0, Word 1, Html 2.
 */
namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 导出类型
    /// </summary>
    public enum ExportTypes : byte
    {
        PlainText,
        Word,
        Html
    }
}
