/*
 * Reads and writes a device's automatic splice settings for the device named by sn, and picks the
 * transport from the port. Port 16674 goes through a GatewayHttpRequest GET or POST to the same
 * HDMI splice path. Any other port builds an ObjectRequest and adds it to that device's session
 * request queue. Both methods answer asynchronously through onSuccess or onError, with a
 * ResultInfo that carries sn and the pass-through obj. They return the request only when it was
 * queued, and null otherwise.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Global;
using Evtavo.Public.Net.Tcp;
using System;
namespace Evtavo.Platform.DAL.Player.Access.AutoSplice
{
	/// <summary>
	/// 自动拼接管理类
	/// </summary>
	public class AutoSpliceManage
	{
		/// <summary>
		/// 获取自动拼接信息
		/// </summary>
		/// <param name="sn">序列号</param>
		/// <param name="onSuccess">成功回调函数</param>
		/// <param name="onError">错误回调函数</param>
		/// <param name="obj">透传参数对象</param>
		/// <param name="ip">本机ip</param>
		/// <param name="port">本机端口</param>
		/// <param name="token">token</param>
		/// <returns></returns>
		public IRequest GetAutoSpliceInfo(string sn, Action<ResultInfo<AutoSpliceManageInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = -1, string token = "")
		{
			// Every callback below captures this variable, and each path assigns a fresh object
			// before invoking onError, so no error path uses a value left by another.
			ResultInfo<object> errorResult = null;
            // Only this exact port value selects the HTTP gateway. ip, port and token are used
            // only on that path, so with the defaults (port -1) the queue path is taken and ip and
            // token are ignored.
            if (port == 16674) 
			{
				GatewayHttpRequest.HttpGetRequestAsync(@"/terminal/core/v1/splice/hdmi", ip, port, token,
					(response, code) =>
					{
						// The response is turned into text only when it is non-null. Whatever the
						// deserializer yields for that text decides the outcome, so a reply that
						// does not become an AutoSpliceManageInfo reaches onError instead of
						// onSuccess.
						AutoSpliceManageInfo autoSpliceInfo = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<AutoSpliceManageInfo>(response != null ? response.ToString() : null);
						if (autoSpliceInfo != null)
						{
							ResultInfo<AutoSpliceManageInfo> result = new ResultInfo<AutoSpliceManageInfo>()
							{
								t = autoSpliceInfo,
								obj = obj,
								Sn = sn
							};

							onSuccess?.Invoke(result);
						}
						else
						{
							// errorResult is only assigned inside an error callback, so a result
							// object is built here for a null parse.
							errorResult = new ResultInfo<object>()
							{
								t = null,
								obj = obj,
								Sn = sn,
								Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1")
							};
							onError?.Invoke(errorResult);
						}
					}, (description, errorCode) =>
					{
						errorResult = new ResultInfo<object>()
						{
							t = null,
							obj = obj,
							Sn = sn,
							ErrorCode = errorCode
						};

						// An error without a description falls back to the ErrorCodeInfo1 resource
						// text.
						if (description != null) {
							errorResult.Description = description.ToString();
						} else {
							errorResult.Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1");
						}

						onError?.Invoke(errorResult);
					}, string.Empty, string.Empty, -1, true, null);
			}
			else
			{
				// The get request sends a null payload and expects an AutoSpliceManageInfo reply.
				// It is built before the session lookup, so when no queue exists it is dropped and
				// never sent.
				IRequest request = new ObjectRequest<object, AutoSpliceManageInfo>(CommandType.TW,
					5, 1, 0, null,
				(autoSpliceInfoParam, errCode) =>
				{
					AutoSpliceManageInfo info = autoSpliceInfoParam;

					if (info != null)
					{
						ResultInfo<AutoSpliceManageInfo> result = new ResultInfo<AutoSpliceManageInfo>()
						{
							t = info,
							obj = obj,
							Sn = sn
						};

						onSuccess?.Invoke(result);
					}
					else
					{
						// errorResult is set only by the error handler or the no-session branch,
						// so a result object is built here for a null reply.
						errorResult = new ResultInfo<object>()
						{
							t = null,
							obj = obj,
							Sn = sn,
							Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1")
						};
						onError?.Invoke(errorResult);
					}
				},
				(description, errorCode) =>
				{
					errorResult = new ResultInfo<object>()
					{
						t = null,
						obj = obj,
						Sn = sn,
						ErrorCode = errorCode
					};

					if (description != null) {
						// The queue path reads errorDiscription from its description object, while
						// the HTTP path above uses ToString().
						errorResult.Description = description.errorDiscription;
					} else {
						errorResult.Description = ResourceDictionaryManager.GetResource("ErrorCodeInfo1");
					}

					onError?.Invoke(errorResult);
				});

				// 发送消息
				RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
				// With no session for this sn, onError runs synchronously on the caller's thread
				// with error code 18, and the method then returns null.
				if (requestQueue == null)
				{
					errorResult = new ResultInfo<object>()
					{
						t = null,
						obj = obj,
						Sn = sn,
						ErrorCode = 18,
						Description = "GetAutoSpliceInfo() no session."
					};

					onError?.Invoke(errorResult);
				}
				else
				{
					requestQueue.Add(request);
					// Returning the request gives the caller a handle to it. The HTTP branch and
					// the no-session case both fall through to the null return.
					return request;
				}
			}

			return null;
		}
		/// <summary>
		/// 设置自动拼接信息
		/// </summary>
		/// <param name="config">自动拼接信息</param>
		/// <returns></returns>
		public IRequest SetAutoSpliceInfo(string sn, AutoSpliceManageInfo config,
			Action<ResultInfo<AutoSpliceManageInfo>> onSuccess,
			Action<ResultInfo<AutoSpliceManageInfo>> onError, object obj = null, string ip = "", int port = -1, string token = "")
		{
			// The success and error callbacks of both transports share this one result object.
			// They change it and pass the same instance, so t stays null whenever a reply does not
			// yield settings.
			ResultInfo<AutoSpliceManageInfo> result = new ResultInfo<AutoSpliceManageInfo>()
			{
				t = null,
				obj = obj,
				Sn = sn
			};

            if (port == 16674) 
			{
				GatewayHttpRequest.HttpPostRequestAsync(@"/terminal/core/v1/splice/hdmi", ip, port, token, config,
					(response, code) =>
					{
						AutoSpliceManageInfo autoSpliceInfo = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<AutoSpliceManageInfo>(response != null ? response.ToString() : null);
						if (autoSpliceInfo != null)
						{
							result.t = autoSpliceInfo;
						}

						// Unlike GetAutoSpliceInfo, a reply that fails to parse is still reported
						// through onSuccess, with t left null.
						onSuccess?.Invoke(result);
					}, (description, errorCode)=>
					{
						result.ErrorCode = errorCode;

						// There is no fallback text here: when description is null, Description
						// stays unset.
						if (description != null) {
							result.Description = description.ToString();
						}

						onError?.Invoke(result);
					}, null);
			}
			else
			{
				// The config object is the request payload, and the reply is expected in the same
				// type.
				IRequest request = new ObjectRequest<AutoSpliceManageInfo, AutoSpliceManageInfo>(CommandType.TW,
					4, 1, 0, config,
					(data, errCode) =>
					{
						AutoSpliceManageInfo autoSpliceInfo = data as AutoSpliceManageInfo;
						if (autoSpliceInfo != null)
						{
							result.t = autoSpliceInfo;
						}

						onSuccess?.Invoke(result);
					},
					(description, errorCode) =>
					{
						result.ErrorCode = errorCode;

						if (description != null) {
							result.Description = description.errorDiscription;
						}

						onError?.Invoke(result);
					});

				// 发送消息
				RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
				if (requestQueue == null)
				{
					// This uses the same no-session code 18 as GetAutoSpliceInfo and is reported
					// on the shared result object before the method returns null.
					result.ErrorCode = 18;
					result.Description = "SetAutoSpliceInfo() no session.";
					onError?.Invoke(result);
				}
				else
				{
					requestQueue.Add(request);
					return request;
				}
			}

			return null;
		}
	}
}
