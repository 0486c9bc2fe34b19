using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.Correction
{
	/// <summary>
	/// Dvi的显示类型
	/// </summary>
	public enum DviDisplayType
	{
		/// <summary>
		/// 正常显示：包括奇数箱体和偶数箱体
		/// </summary>
		ALL,
		/// <summary>
		/// 只显示奇数箱体
		/// </summary>
		ODD,
		/// <summary>
		///  只显示偶数箱体
		/// </summary>
		EVEN,
		/// <summary>
		/// 显示亮点
		/// </summary>
		DOT,
		/// <summary>
		/// 显示22矩阵
		/// </summary>
		TWO_MATRIX,
		/// <summary>
		/// 显示44矩阵
		/// </summary>
		FOUR_MATRIX,
		/// <summary>
		/// 显示88矩阵
		/// </summary>
		EIGHT_MATRIX,
		/// <summary>
		/// 显示1616矩阵
		/// </summary>
		SIXTEEN_MATRIX,
		/// <summary>
		/// UNKNOWN sits between the matrix modes and BITMAP, so BITMAP and BASE64 take their
		/// numbers from after it; inserting a member here renumbers both.
		/// </summary>
		UNKNOWN,
		/// <summary>
		/// 位图
		/// </summary>
		BITMAP,
		/// <summary>
		/// base64
		/// </summary>
		BASE64
	}
	/// <summary>
	/// TOPOLOGY starts at 1, so DVI is 2 and a zero value matches no member.
	/// </summary>
	public enum DisplayType
	{
		/// <summary>
		/// 拓扑图显示
		/// </summary>
		TOPOLOGY= 1,
		/// <summary>
		/// Dvi布灯显示
		/// </summary>
		DVI
	}

    /// <summary>
    /// The callback types show EnterCorrection and ExitCorrection frame the other calls;
    /// SetDisplayInfo with TOPOLOGY also needs the IP of that topology.
    /// </summary>
    public interface ICorrectionManager
	{
		/// <summary>
		/// 进入校正
		/// </summary>
		/// <returns></returns>
		IRequest EnterCorrection(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

		/// <summary>
		/// 退出校正
		/// </summary>
		/// <returns></returns>
		IRequest ExitCorrection(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

		/// <summary>
		/// Dvi布灯
		/// </summary>
		/// <returns></returns>
		IRequest DviUpload(string sn, DviUploadInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

		/// <summary>
		/// 获取Dvi布灯的路径信息
		/// </summary>
		/// <returns></returns>
		IRequest GetDviUploadPath(string sn, Action<ResultInfo<string>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

		/// <summary>
		/// 设置布灯显示的类型，如果类型为拓扑图，需要提供对应拓扑图的IP
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		IRequest SetDisplayInfo(string sn, DisplayInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);

		/// <summary>
		/// 关闭正在显示的拓扑图
		/// </summary>
		/// <returns></returns>
		IRequest CloseDisplay(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
	}
}
