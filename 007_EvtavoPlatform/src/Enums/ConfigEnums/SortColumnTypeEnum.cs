/*
 * Sort column kinds, numbered 0 to 3 in declaration order.
 */
namespace Evtavo.Platform.Enums.ConfigEnums
{
	public enum SortColumnTypeEnum
	{
		Name,
		ScreenSize,
		FileSize,
		DateTime
	}
}
