/*
 * Run states; NotRunning is 0 and so the default, Running 1.
 */
namespace Evtavo.Platform.Enums
{
	#region 服务相关枚举
	public enum SoftwareStatus
	{
		NotRunning,
		Running
	}
	#endregion
}
