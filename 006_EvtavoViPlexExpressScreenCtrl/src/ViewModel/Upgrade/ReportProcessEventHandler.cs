namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Upgrade
{
	using Evtavo.Platform.BLL.Screen;

	/// <summary>
	/// 报告进度事件代理
	/// </summary>
	public delegate void ReportProcessEventHandler(ScreenProtoForUpgradeModel screen, Stage stage, string process);

	/// <summary>
	/// 代表OEM升级过程的阶段
	/// </summary>
	public enum Stage
	{
		/// <summary>
		/// 找到设备
		/// </summary>
		Found,
		/// <summary>
		/// 已经烧写
		/// </summary>
		Burn
	}
	

}
