namespace Evtavo.Platform.DAL.Player.Access.SyveTra.RecoverScreen
{

	using Evtavo.Platform.DAL.Player.Access.Common;
	using Evtavo.Public.Net.Tcp;

	using System;

    /// <summary>
    /// 查询硬件配置信息、恢复屏幕、用到的文件类型
    /// </summary>
	public enum Pathype
	{
		/// <summary>
		/// 校正文件
		/// </summary>
		Correction,
		/// <summary>
		/// 测试文件
		/// </summary>
		TestDrawing,
        /// <summary>
        /// 备注
        /// </summary>
		RecoverScreen
	}

	/// <summary>
	/// Pathype picks which kind of file path is asked for; the TerminalPathInfo returned is the
	/// same type SetBackups takes.
	/// </summary>
	public interface IRecoverScreenOperation
	{
		/// <summary>
		/// 获取终端布灯存放文件的地址，以及拓扑图的发送端口
		/// </summary>
		/// <param name="onSucess"></param>
		/// <param name="onError"></param>
		/// <param name="obj"></param>
		/// <param name="pathype"></param>
		/// <returns></returns>
		IRequest GetTerminalPathInfo(string sn, Pathype pathype, Action<ResultInfo<TerminalPathInfo>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
		/// <summary>
		/// 创建布灯文件备份
		/// </summary>
		/// <param name="onSucess"></param>
		/// <param name="onError"></param>
		/// <param name="sn"></param>
		/// <param name="info"></param>
		/// <returns></returns>
		IRequest SetBackups(string sn, TerminalPathInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
		/// <summary>
		/// 发出本地接收端读取连接屏幕返回的XML文件中的内容
		/// </summary>
		/// <param name="onSucess"></param>
		/// <param name="onError"></param>
		/// <param name="sn"></param>
		/// <returns></returns>
		IRequest SetNotifyScreenConfigResult(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null);
	}
}
