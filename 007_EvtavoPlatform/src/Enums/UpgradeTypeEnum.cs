/*
 * Upgrade kinds: Firmware 0, the default, and System 1.
 */
namespace Evtavo.Platform.Enums
{
	public enum UpgradeTypeEnum
	{
		Firmware,
		System
	}
}
