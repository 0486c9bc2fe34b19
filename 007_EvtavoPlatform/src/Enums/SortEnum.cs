/*
 * Sort directions: Default 0, then ASC 1 and DES 2.
 */
namespace Evtavo.Platform.Enums
{
	#region 排序枚举
	public enum SortEnum : int
	{
		Default,
		ASC,
		DES
	}
	#endregion
}
