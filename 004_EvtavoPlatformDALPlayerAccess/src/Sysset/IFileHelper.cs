/*
 * Declares file queries on device sn addressed by fileUri (MD5, existence and deletion), each
 * returning an IRequest and reporting through callbacks.
 */
namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
	using Evtavo.Platform.DAL.Player.Access.Common;
	using Evtavo.Public.Net.Tcp;

	using System;

	/// <summary>
    /// 获取媒体文件辅助类
	/// </summary>
    interface IFileHelper
	{
		/// <summary>
		/// On success, the MD5 is delivered as a string.
		/// </summary>
		IRequest GetFileMD5(string sn, string fileUri, Action<ResultInfo<string>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
        /// <summary>
        /// On success, a FileExist result is delivered rather than a bool.
        /// </summary>
        IRequest GetFileExisted(string sn, string fileUri, Action<ResultInfo<FileExist>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
		IRequest DeleteFile(string sn, string fileUri, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null);
	}
}
