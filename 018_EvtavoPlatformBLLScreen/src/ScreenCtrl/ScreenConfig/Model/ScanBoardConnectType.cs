/*
 * Defines eight scan board connection types: each of the four starting corners paired with
 * horizontal or vertical direction.
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.ScreenConfig.Model
{
    /// <summary>
    /// 扫描板连接方式
    /// </summary>
    public enum ScanBoardConnectType
    {
        LeftTop_Horizontal,
        LeftBottom_Horizontal,
        RightTop_Horizontal,
        RightBottom_Horizontal,
        LeftTop_Vertical,
        LeftBottom_Vertical,
        RightTop_Vertical,
        RightBottom_Vertical,
    }
}
