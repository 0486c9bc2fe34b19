/*
 * To-top settings numbered 1 to 3; a zero value names none.
 */
namespace Evtavo.Platform.Enums.VMode
{
	public enum ToTopSettingEnum : int
	{
		Always = 1,
		Never,
		WhenPlaying
	}
}
