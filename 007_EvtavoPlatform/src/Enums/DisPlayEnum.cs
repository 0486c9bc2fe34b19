/*
 * Byte display interface kinds numbered 1 to 5, so 0 names none.
 */
namespace Evtavo.Platform.Enums
{
	public enum DisPlayEnum : byte
	{
		DISPLAY_INTERFACE_TV = 1,
		DISPLAY_INTERFACE_YPbPr,
		DISPLAY_INTERFACE_VGA,
		DISPLAY_INTERFACE_HDMI,
		DISPLAY_INTERFACE_LCD
	}
}
