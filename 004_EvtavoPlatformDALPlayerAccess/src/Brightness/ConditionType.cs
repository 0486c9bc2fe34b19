/*
 * Lists brightness adjustment conditions; Const equals TYPE_TIMING and Segment equals TYPE_AUTO.
 */
namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
	/// <summary>
	/// 调节条件类型
	/// </summary>
	public enum ConditionType
	{
        TYPE_TIMING = 1,

        TYPE_AUTO = 2,
        // 调用方使用的名称：定时固定亮度、按分段自动调节
        Const = TYPE_TIMING,
        Segment = TYPE_AUTO,
	};
}
