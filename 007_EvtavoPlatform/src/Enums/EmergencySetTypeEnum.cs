/*
 * Emergency setting kinds, numbered 0 (ADB) to 7 (Use485) in order.
 */
namespace Evtavo.Platform.Enums
{
	public enum EmergencySetTypeEnum
	{
        ADB,
        Reboot,
        Install,
        Uninstall,
        RunAPK,
        StopAPK,
        PlayService,
        Use485,
	}
}
