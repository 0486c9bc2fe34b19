/*
 * Video sources: Source_Inside 0, then HDMI1 to HDMI3 as 1 to 3.
 */
namespace Evtavo.Platform.Enums.VideoSource
{
	public enum VideoSourceType : int
	{
		Source_Inside,
		HDMI1,
		HDMI2,
		HDMI3
	}
}
