namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
	/// <summary>
	/// 显示接口
	/// </summary>
	public enum DisPlayModels
	{
		/// <summary>
		/// Values start at 1, so a zero-valued DisPlayModels matches no named member.
		/// </summary>
		DISPLAY_INTERFACE_TV = 1,           // 电视接口， TV IN
		DISPLAY_INTERFACE_YPbPr = 2,        // YPbPr
		DISPLAY_INTERFACE_VGA = 3,          // VGA
		DISPLAY_INTERFACE_HDMI = 4,         // HDMI
		DISPLAY_INTERFACE_LCD = 5,          // LCD
		HDMI = DISPLAY_INTERFACE_HDMI,
	};

	/// <summary>
	/// Unlike DisPlayModels, these values start at 0, so default(OutputState) is RGB.
	/// </summary>
	public enum  OutputState
	{
		RGB = 0,
		HDMI = 1,

	}
}
