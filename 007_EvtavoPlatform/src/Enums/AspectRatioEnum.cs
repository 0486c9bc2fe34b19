/*
 * Aspect ratio choices; AsInit (0) is the default, and no member is 1.
 */
namespace Evtavo.Platform.Enums
{
	public enum AspectRatioEnum
	{
        // 初始状态
        AsInit = 0,
		As4_3 = 2,
		As16_9 = 3,
		AsCustom = 4
	}
}
