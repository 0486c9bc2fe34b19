/*
 * Sort config item names; Solution, the only member, is 0.
 */
namespace Evtavo.Platform.Enums.ConfigEnums
{
	public enum SortConfigItemNameEnum
	{
		Solution
	}
}
