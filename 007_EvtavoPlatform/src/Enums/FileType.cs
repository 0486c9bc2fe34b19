
/*
 * Byte positions: vertical 0 to 2, horizontal 3 to 5, as LocationEnum.
 */
namespace Evtavo.Platform.Enums
{
    #region 位置枚举
    public enum FileType : byte
    {
        VTop,
        VCenter,
        VBottom,
        HLeft,
        HCenter,
        HRight
    }
    #endregion
}
