/*
 * Byte export choices numbered 0 (PlayUSB) to 4; inserting a member shifts later values.
 */
namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// 导出类型,3566
    /// </summary>
    public enum ExportOprKey : byte
    {
        PlayUSB,
        PlayCopyAndCover,
        PlayCopyAndNotCover,
        JustCopyAndCover,
        JustCopyAndNotCover
    }
}
