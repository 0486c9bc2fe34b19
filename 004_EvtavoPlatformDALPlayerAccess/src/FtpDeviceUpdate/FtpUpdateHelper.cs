/*
 * Builds upgrade requests for a device, keyed by serial number, and adds them to that device's
 * request queue. Replies reach the caller through success and error callbacks, each wrapped in a
 * ResultInfo that echoes the sn and the caller's obj. Every request method follows the same steps:
 * build an ObjectRequest with a class id, two numeric codes, CacheType.Send, a payload and two
 * lambdas, then look up the sn's queue. If no queue exists, onError is called at once with
 * RequestError.Session and null is returned. Some methods use SessionGroupManager and others
 * SessionGroupManager2; Reconect opens the session on one or the other depending on the port. The
 * classes at the end are the payload and reply shapes.
 */
using System;
using SyveTra.GigabitSystem;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.FtpDeviceUpdate
{
    using Log = global::SyveTra.GigabitSystem.Log;
    /// <summary>
    /// 在线升级帮助类
    /// </summary>
    public class FtpUpdateHelper : IFtpUpdate
    {

        /// <summary>
        /// Sends an empty string payload on the SessionGroupManager sysset queue. On reply, o is
        /// cast to SupportFuncList; the cast yields null in t when o is another type. ErrorCode is
        /// left unset on success.
        /// </summary>
        public IRequest GetFunctionList(string sn, Action<ResultInfo<SupportFuncList>> onSuccess, Action<ResultInfo<object>> onError,object obj = null)
        {
            // Both the error callback and the no-session path assign a new instance here before
            // calling onError.
            ResultInfo<object> error = null;
            var req = new ObjectRequest<object, SupportFuncList>((byte)ClassID.UpgradeInfo, 5,
                1, (byte)CacheType.Send, "",      (o, c) =>
                {
                    var t = o as SupportFuncList;
                    var returnInfo = new ResultInfo<SupportFuncList>
                    {
                        t = t,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    // The error callback gets an optional description and a code e. The code
                    // always goes into ErrorCode, but the description text is copied only when
                    // description is not null.
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            // A null queue means this sn has no sysset session on SessionGroupManager, so the
            // request is never sent.
            var list = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            // Reported synchronously, so a caller's onError can run before this method returns.
            // The caller then also gets a null IRequest.
            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "GetFunctionFailed"
            };
            onError?.Invoke(error);
            return null;
        }

        /// <summary>
        /// Sends the PackageDescription on SessionGroupManager's sysset queue. The reply body is
        /// dropped: onSuccess gets only the code c in ErrorCode, with t unset.
        /// </summary>
        public IRequest GetIsViableUpdate(string sn, PackageDescription updateJson,Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            var req = new ObjectRequest<PackageDescription, object>((byte)ClassID.CheckOnlineUpgrade, 19,
                0, (byte)CacheType.Send, updateJson,    
        (o, c) =>
                {
                    var returnInfo = new ResultInfo<object>
                    {
                        ErrorCode = c,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            // Uses the same session group as GetFunctionList and GetDeviceVersion.
            var list = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "GetIsViableUpdateFailed"
            };
            onError?.Invoke(error);
            return null;
        }

        /// <summary>
        /// 检查服务器升级包是否存在之前，需调用USB或以太网升级文件检查的接口重命名升级包
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="urlPath"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IRequest IsExistUpdateFile(string sn, UrlPath urlPath, Action<ResultInfo<FileIsExist>> onSuccess, Action<ResultInfo<object>> onError,object obj = null)
        {
            // Needs a SessionGroupManager2 sysset session, such as one opened by Reconect on port
            // 16605 or by SystemSettingManager2.ConnectSys. The reply is cast to FileIsExist and
            // its result code is passed on without interpretation.
            ResultInfo<object> error = null;
            var req = new ObjectRequest<UrlPath, FileIsExist>((byte)ClassID.FtpUpgrade, 5,
                2, (byte)CacheType.Send, urlPath,     (o, c) =>
                {
                    var t = o as FileIsExist;
                    var returnInfo = new ResultInfo<FileIsExist>
                    {
                        t = t,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            // This method and the next three look up their queue on SessionGroupManager2, so a
            // session that exists only on SessionGroupManager does not serve them.
            var list = SessionGroupManager2.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "GetIsExistFileFailed"
            };
            onError?.Invoke(error);
            return null;
        }

        /// <summary>
        /// Sends a UrlPath under the same FtpUpgrade class id as IsExistUpdateFile, with a
        /// different second code. The reply is cast to FileMd5, and its md5 text is handed back as
        /// returned.
        /// </summary>
        public IRequest GetUpdateFileMd5(string sn, UrlPath urlPath, Action<ResultInfo<FileMd5>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            var req = new ObjectRequest<UrlPath, FileMd5>((byte)ClassID.FtpUpgrade, 5,
                1, (byte)CacheType.Send, urlPath,    
        (o, c) =>
                {
                    var t = o as FileMd5;
                    var returnInfo = new ResultInfo<FileMd5>
                    {
                        t = t,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            var list = SessionGroupManager2.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "GetFileMd5Failed"
            };
            onError?.Invoke(error);
            return null;
        }

        /// <summary>
        /// Sends the TaskJson under the CheckOnlineUpgrade class id on the SessionGroupManager2
        /// queue. As with GetIsViableUpdate, onSuccess receives only the code c in ErrorCode and no
        /// body.
        /// </summary>
        public IRequest StartUpdate(string sn, TaskJson updateParam, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            var req = new ObjectRequest<TaskJson, object>((byte)ClassID.CheckOnlineUpgrade,
                8, 1, (byte)CacheType.Send, updateParam,   (o,
                c) =>
                {
                    var returnInfo = new ResultInfo<object>
                    {
                        ErrorCode = c,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            var list = SessionGroupManager2.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "GetStartUpdateFailed"
            };
            onError?.Invoke(error);
            return null;
        }

        /// <summary>
        /// Sends a GetProgressData and casts the reply to UpdateState. Each call adds one new
        /// request; nothing here repeats it.
        /// </summary>
        public IRequest GetUpdateState(string sn, GetProgressData triggerSource, Action<ResultInfo<UpdateState>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            var req = new ObjectRequest<GetProgressData, UpdateState>((byte)ClassID.CheckOnlineUpgrade,
                5, 6, (byte)CacheType.Send,
                triggerSource,      (o, c) =>
                {
                    var t = o as UpdateState;
                    var returnInfo = new ResultInfo<UpdateState>
                    {
                        t = t,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            var list = SessionGroupManager2.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "GetUpdateStateFailed"
            };
            onError?.Invoke(error);
            return null;
        }

        /// <summary>
        /// Sends an empty string under ClassID.File on the SessionGroupManager sysset queue and
        /// casts the reply to FtpJson.
        /// </summary>
        public IRequest GetDeviceVersion(string sn, Action<ResultInfo<FtpJson>> onSuccess, Action<ResultInfo<object>> onError,object obj = null)
        {
            ResultInfo<object> error = null;
            var req = new ObjectRequest<string, FtpJson>((byte)ClassID.File, 5,
                4, (byte)CacheType.Send, "",     (o, c) =>
                {
                    var t = o as FtpJson;
                    var returnInfo = new ResultInfo<FtpJson>
                    {
                        t = t,
                        obj = obj,
                        Sn = sn
                    };
                    onSuccess?.Invoke(returnInfo);
                },
                (description, e) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = e
                    };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError?.Invoke(error);
                });
            var list = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (list != null)
            {
                list.Add(req);
                return req;
            }

            error = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = (int)RequestError.Session,
                Description = "GetDeviceVersionFailed"
            };
            onError?.Invoke(error);
            return null;
        }
        /// <summary>
        /// The port chooses the session group: 16605 uses SessionGroupManager2 with a
        /// ConnectionInfo2, 16603 uses SessionGroupManager with a ConnectionInfo, and any other
        /// port does nothing. ConnectAsync runs only when the sn has no live session.
        /// </summary>
        public void Reconect(string sn, string ip, int port)
        {
            if (port == 16605)
            {
                if (!SessionGroupManager2.Instance.SyssetSessionManager.IsSessionAlive(sn))
                {
                    SessionGroupManager2.Instance.SyssetSessionManager.ConnectAsync(sn,
                        new ConnectionInfo2(ip, port), false);
                }
                else
                {
                    // A live session is left as it is; only a log line with the port is written.
                    Log.SystemLogCtrl.Error($"{port}连接断开");
                }
            } else if (port==16603)
            {
                if (!SessionGroupManager.Instance.SyssetSessionManager.IsSessionAlive(sn))
                {
                    SessionGroupManager.Instance.SyssetSessionManager.ConnectAsync(sn,
                        new ConnectionInfo(ip, port), false);
                }
                else
                {
                    Log.SystemLogCtrl.Error($"{port}连接断开");
                }
            }
        }


        /// <summary>
        /// Checks only the SessionGroupManager2 sysset session, so a session opened on port 16603
        /// does not count here.
        /// </summary>
        public bool GetConnectState(string sn)
        {
            return SessionGroupManager2.Instance.SyssetSessionManager.IsSessionAlive(sn);
        }
    }
    /// <summary>
    /// 是否支持升级前检查
    /// </summary>
    public class Upgrade
    {
        /// <summary>
        /// Reached as t.config_info.Upgrade.IsSupportCheckValid, so callers must check each level
        /// for null, since the cast in GetFunctionList can give null.
        /// </summary>
        public string IsSupportCheckValid { get; set; }
    }

    public class Config_info
    {
        public Upgrade Upgrade { get; set; }
    }

    /// <summary>
    /// Reply shape for GetFunctionList.
    /// </summary>
    public class SupportFuncList
    {
        public string version { get; set; }
        public Config_info config_info { get; set; }
    }

    /// <summary>
    /// Reply shape for GetUpdateState; the three ints reach callers unchanged.
    /// </summary>
    public class UpdateState
    {
        public int status { get; set; }
        public int stage { get; set; }
        public int progress { get; set; }
    }

    public class FileIsExist
    {
        /// <summary>
        /// An int code that this class passes on without interpreting.
        /// </summary>
        public int result { get; set; }
    }

    public class FileMd5
    {
        /// <summary>
        /// Reply shape for GetUpdateFileMd5.
        /// </summary>
        public string md5 { get; set; }
    }
    /// <summary>
    /// 获取升级进度
    /// </summary>
    public class GetProgressData
    {
        /// <summary>
        /// Together with userId, forms the payload that GetUpdateState sends.
        /// </summary>
        public int triggerSource { get; set; }

        public string userId { get; set; }
    }
}
