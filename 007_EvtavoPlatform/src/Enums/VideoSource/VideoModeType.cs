/*
 * Video mode kinds 0 to 2; HDMIFrist, being 0, is the default.
 */
namespace Evtavo.Platform.Enums.VideoSource
{
	public enum VideoModeType : int
	{
		HDMIFrist,
		Manual,
		Timing
	}
}
