/*
 * Byte Office document kinds: Word 0, Excel 1, Ppt 2.
 */
namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// Office数据类型
    /// </summary>
    public enum OfficeDataType : byte
    {
        Word = 0,
        Excel,
        Ppt
    }
}
