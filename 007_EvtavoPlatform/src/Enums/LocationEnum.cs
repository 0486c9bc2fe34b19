
/*
 * Byte positions matching FileType's: vertical 0 to 2, horizontal 3 to 5.
 */
namespace Evtavo.Platform.Enums
{
    #region 文件位置枚举
    public enum LocationEnum : byte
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
