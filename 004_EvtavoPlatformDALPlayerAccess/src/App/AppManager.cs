/*
 * Sends app-management commands to a device identified by a serial number: install a list of apps,
 * list installed or running apps, and uninstall, stop or start one package. Each method builds an
 * ObjectRequest and adds it to the per-device request queue from SessionGroupManager. Methods that
 * take ip, port and token instead send an HTTP request through GatewayHttpRequest when port equals
 * GatewayPort. Results and failures reach the caller only through the onSuccess and onError
 * callbacks, which always carry the caller's sn and obj. A method returns an IRequest handle only
 * when the request was queued; it returns null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Platform.Gateway;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.App
{
    /// <summary>
    /// Holds no instance fields. Every method builds its payload, result and request afresh on each
    /// call, so one instance can serve any number of devices told apart by sn.
    /// </summary>
    public class AppManager : IAppManager
    {
        #region Interface IAppManager.Imp

        /// <summary>
        /// Selects the HTTP gateway path in the methods that take ip, port and token. Any other
        /// value uses the session queue, including the default -1. For example, port 16674 sends
        /// GetRunningSoftwareInfo to the running-app HTTP path, while port 8080 queues an
        /// ObjectRequest and ignores ip and token.
        /// </summary>
        private const int GatewayPort = 16674;

        /// <summary>
        /// ErrorCode passed to onError when GetRequestQueue finds no queue for sn. In that case
        /// nothing is sent and the method returns null.
        /// </summary>
        private const int NoSessionErrorCode = 18;

        /// <summary>
        /// 软件安装出错信息
        /// </summary>
        public class PackageErrorInfo
        {
            /// <summary>
            /// 软件包名
            /// </summary>
            [DataMember(Name = "packageName")]
            public string PackageName { get; set; }

            /// <summary>
            /// 错误码
            /// </summary>
            [DataMember(Name = "errorCode")]
            public string ErrorCode { get; set; }

            /// <summary>
            /// 描述信息
            /// </summary>
            [DataMember(Name = "detail")]
            public string Detail { get; set; }
        }

        /// <summary>
        /// 软件安装出错信息列表
        /// </summary>
        [DataContract]
        public class PackageErrorModel
        {
            /// <summary>
            /// 出错信息列表
            /// </summary>
            [DataMember(Name = "packageErrorDetails")]
            public List<PackageErrorInfo> PackageErrorDetails { get; set; }
        }

        /// <summary>
        /// 软件版本列表信息
        /// </summary>
        [DataContract]
        public class SoftwareVersionInfoData
        {
            /// <summary>
            /// 版本信息列表
            /// </summary>
            [DataMember(Name = "appInfos")]
            public List<SoftwareVersionInfo> VersionList { get; set; }
        }

        /// <summary>
        /// 程序包信息
        /// </summary>
        [DataContract]
        private class PackageInfo
        {
            /// <summary>
            /// 程序包名
            /// </summary>
            [DataMember(Name = "packageName")]
            public string PackageName { get; set; }
        }

        /// <summary>
        /// 软件安装
        /// </summary>
        public IRequest
            SetUserAppInfo(string sn, List<SoftwareVersionInfo> modelList, Action<string> onSuccess,
                Action<ResultInfo<PackageErrorModel>> onError, object obj = null)
        {
            // Captured by the error callback and reused by the no-session branch. Each failure
            // path assigns a fresh instance before invoking onError, so no path reads a value left
            // by another.
            ResultInfo<PackageErrorModel> result = null;

            // Wraps the caller's list so it serializes under the "appInfos" member. The list is
            // stored by reference, not copied.
            var modelDatas = new SoftwareVersionInfoData();
            modelDatas.VersionList = modelList;
            
            // The four leading numbers are passed to ObjectRequest as given (here 4, 4, 8, 0), and
            // each method in this class uses its own set. The reply type is PackageErrorModel, but
            // neither callback forwards a decoded reply.
            ObjectRequest<SoftwareVersionInfoData, PackageErrorModel> req =
                new ObjectRequest<SoftwareVersionInfoData, PackageErrorModel>(
                    4, 4, 8, 0,
                    modelDatas, (o, c) =>
                    {
                        // Success reports the fixed string "1" and no reply content. The caller
                        // learns only that the request completed.
                        onSuccess?.Invoke("1");
                    }, (erroInfo, code) =>
                    {
                        // The two branches differ only in Description. Description is
                        // erroInfo.errorDiscription when error info exists and null otherwise; t
                        // is null in both.
                        if (erroInfo != null)
                        {
                            result = new ResultInfo<PackageErrorModel>()
                            {
                                t = null,
                                obj = obj,
                                Sn = sn,
                                ErrorCode = code,
                                Description = erroInfo.errorDiscription
                            };

                            onError?.Invoke(result);
                        }
                        else
                        {
                            result = new ResultInfo<PackageErrorModel>()
                            {
                                t = null,
                                obj = obj,
                                Sn = sn,
                                ErrorCode = code,
                                Description = null
                            };

                            onError?.Invoke(result);
                        }
                    });

            // Looks up the queue for this serial number. A null queue means there is no session
            // for the device.
            var request = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (null != request)
            {
                request.Add(req);

                // The handle is returned only after the request has been added to the queue.
                return req;
            }
            else
            {
                // onError runs synchronously here, before the method returns. It carries
                // NoSessionErrorCode (18) and a fixed description text.
                result = new ResultInfo<PackageErrorModel>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = NoSessionErrorCode,
                    Description = "GetSoftwareVersion() no session."
                };

                onError?.Invoke(result);
            }

            // Reached only when there was no session, after onError has already been called.
            return null;
        }

        /// <summary>
        /// 获取已安装软件
        /// </summary>
        public IRequest GetUserAppInfo(string sn, Action<ResultInfo<List<SoftwareVersionInfo>>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            // Shared by the error callback and the no-session branch. Each path overwrites it
            // before use.
            ResultInfo<object> result = null;

            // Sends a null body. The reply is expected to decode as SoftwareVersionInfoData, and
            // the leading numbers (4, 5, 7, 0) differ from the install request.
            ObjectRequest<object, SoftwareVersionInfoData> req =
                new ObjectRequest<object, SoftwareVersionInfoData>(
                    4, 5, 7, 0,
                    null, (o, c) =>
                    {
                        
                        // If the reply is not a SoftwareVersionInfoData, for example null, neither
                        // onSuccess nor onError is invoked.
                        if (o is SoftwareVersionInfoData info)
                        {
                            var array = new List<SoftwareVersionInfo>();
                            // Copies the entries into a new list. A reply without "appInfos"
                            // leaves VersionList null, and that yields an empty list: t is []
                            // rather than null.
                            foreach (var it in info.VersionList ?? new List<SoftwareVersionInfo>())
                            {
                                array.Add(it);
                            }
                            var recv = new ResultInfo<List<SoftwareVersionInfo>>()
                            {
                                t = array,
                                obj = obj,
                                Sn = sn
                            };
                            // The success result leaves ErrorCode and Description at their
                            // defaults. Only t, obj and Sn are set.
                            onSuccess?.Invoke(recv);
                        }
                    }, (erroInfo, code) =>
                    {
                        // Same two-branch shape as the install request. Description comes from
                        // errorDiscription only when error info is present.
                        if (erroInfo != null)
                        {
                            result = new ResultInfo<object>()
                            {
                                t = null,
                                obj = obj,
                                Sn = sn,
                                ErrorCode = code,
                                Description = erroInfo.errorDiscription
                            };

                            onError?.Invoke(result);
                        }
                        else
                        {
                            result = new ResultInfo<object>()
                            {
                                t = null,
                                obj = obj,
                                Sn = sn,
                                ErrorCode = code,
                                Description = null
                            };

                            onError?.Invoke(result);
                        }
                    });

            // From here on the queuing and no-session handling match SetUserAppInfo.
            var request = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (null != request)
            {
                request.Add(req);

                return req;
            }
            else
            {
                // Reports code 18 synchronously, and the method then returns null.
                result = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = NoSessionErrorCode,
                    Description = "GetSoftwareVersion() no session."
                };

                onError?.Invoke(result);
            }

            return null;
        }

        /// <summary>
        /// Picks the transport by port. Port 16674 issues an HTTP GET to the gateway with ip and
        /// token. Any other port queues a session request for sn, and ip and token are not used.
        /// </summary>
        public IRequest GetInstalledSoftwareInfo(string sn, Action<ResultInfo<List<SoftwareVersionInfo>>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = -1, string token = "")
        {
            // Assigned inside whichever callback fires, or in the no-session branch. It is never
            // read before assignment.
            ResultInfo<object> result = null;
            // The default port of -1 never matches. A caller that omits ip, port and token always
            // gets the session-queue path.
            if (port == GatewayPort)
            {
                // The gateway branch starts the request and falls through to return null. The
                // caller gets no IRequest handle for it even when the request was sent.
                GatewayHttpRequest.HttpGetRequestAsync("/terminal/emergency/v1/sys/advance/app/all", ip,
                    port, token, (o, c) =>
                    {
                        // The reply is turned into text with ToString and parsed as JSON into
                        // SoftwareVersionInfoData. A null reply passes null to the parser.
                        var data =
                            JsonConvert.iJsonConvert.DeserializeObject<SoftwareVersionInfoData>(o == null
                                ? null
                                : o.ToString());

                        var list = new List<SoftwareVersionInfo>();
                        // Only data is null-checked here. A missing data.VersionList is read as
                        // an empty list.
                        if (data != null)
                        {
                            foreach (var it in data.VersionList ?? new List<SoftwareVersionInfo>())
                            {
                                list.Add(it);
                            }

                            // Built only after the parse gave a non-null object. If parsing gives
                            // null, no callback fires.
                            var recv = new ResultInfo<List<SoftwareVersionInfo>>()
                            {
                                t = list,
                                obj = obj,
                                Sn = sn
                            };

                            onSuccess?.Invoke(recv);
                        }
                    },
                    (erroInfo, code) =>
                    {
                        // Gateway errors fill Description from erroInfo.ToString(), whereas the
                        // queue path below reads errorDiscription.
                        if (erroInfo != null)
                        {
                            result = new ResultInfo<object>()
                            {
                                t = null,
                                obj = obj,
                                Sn = sn,
                                ErrorCode = code,
                                Description = erroInfo.ToString()
                            };

                            onError?.Invoke(result);
                        }
                        else
                        {
                            result = new ResultInfo<object>()
                            {
                                t = null,
                                obj = obj,
                                Sn = sn,
                                ErrorCode = code,
                                Description = null
                            };

                            onError?.Invoke(result);
                        }
                    });
            }
            else
            {
                // Queue branch with leading numbers 4, 5, 1, 0 and a null body. Reply handling
                // matches GetUserAppInfo.
                ObjectRequest<object, SoftwareVersionInfoData> req =
                    new ObjectRequest<object, SoftwareVersionInfoData>(
                        4, 5, 1, 0,
                        null, (o, c) =>
                        {
                            // A reply of another type, or null, produces no callback.
                            if (o is SoftwareVersionInfoData info)
                            {
                                var array = new List<SoftwareVersionInfo>();
                                // A null VersionList becomes an empty result list.
                                foreach (var it in info.VersionList ?? new List<SoftwareVersionInfo>())
                                {
                                    array.Add(it);
                                }
                                var recv = new ResultInfo<List<SoftwareVersionInfo>>()
                                {
                                    t = array,
                                    obj = obj,
                                    Sn = sn
                                };
                                onSuccess?.Invoke(recv);
                            }
                        }, (erroInfo, code) =>
                        {
                            // Description is errorDiscription when error info exists and null
                            // otherwise.
                            if (erroInfo != null)
                            {
                                result = new ResultInfo<object>()
                                {
                                    t = null,
                                    obj = obj,
                                    Sn = sn,
                                    ErrorCode = code,
                                    Description = erroInfo.errorDiscription
                                };

                                onError?.Invoke(result);
                            }
                            else
                            {
                                result = new ResultInfo<object>()
                                {
                                    t = null,
                                    obj = obj,
                                    Sn = sn,
                                    ErrorCode = code,
                                    Description = null
                                };

                                onError?.Invoke(result);
                            }
                        });

                // With no queue for sn, onError fires synchronously with code 18 and the method
                // returns null.
                var request = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
                if (null != request)
                {
                    request.Add(req);

                    return req;
                }
                else
                {
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = NoSessionErrorCode,
                        Description = "GetSoftwareVersion() no session."
                    };

                    onError?.Invoke(result);
                }
            }

            // Reached on the gateway path and on the no-session path. A null return therefore does
            // not by itself mean failure.
            return null;
        }

        /// <summary>
        /// Same transport choice as GetInstalledSoftwareInfo. The gateway branch uses the
        /// running-app HTTP path, and the queue branch uses leading numbers 4, 5, 6, 0.
        /// </summary>
        public IRequest GetRunningSoftwareInfo(string sn, Action<ResultInfo<List<SoftwareVersionInfo>>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = -1, string token = "")
        {
            ResultInfo<object> result = null;
            if (port == GatewayPort)
            {
                // Returns without a handle after starting the GET. The outcome arrives only
                // through the callbacks.
                GatewayHttpRequest.HttpGetRequestAsync("/terminal/emergency/v1/running/app", ip,
                    port, token, (o, c) =>
                    {
                        // ToString of the reply is parsed as JSON. A null reply hands null to the
                        // parser.
                        var data =
                            JsonConvert.iJsonConvert.DeserializeObject<SoftwareVersionInfoData>(o == null
                                ? null
                                : o.ToString());

                        var list = new List<SoftwareVersionInfo>();
                        // If the body is missing, neither onSuccess nor onError is invoked; a
                        // missing "appInfos" list is read as an empty list.
                        if (data != null)
                        {
                            foreach (var it in data.VersionList ?? new List<SoftwareVersionInfo>())
                            {
                                list.Add(it);
                            }

                            var recv = new ResultInfo<List<SoftwareVersionInfo>>()
                            {
                                t = list,
                                obj = obj,
                                Sn = sn
                            };

                            onSuccess?.Invoke(recv);
                        }
                    },
                    (erroInfo, code) =>
                    {
                        // Builds the result once and adds Description only when error info exists.
                        // The outcome equals the two-branch form used elsewhere: with erroInfo
                        // null, Description stays null.
                        result = new ResultInfo<object>()
                        {
                            t = null,
                            obj = obj,
                            Sn = sn,
                            ErrorCode = code
                        };
                        if (erroInfo != null)
                        {
                            result.Description = erroInfo.ToString();
                        }

                        onError?.Invoke(result);
                    });
            }
            else
            {
                // Queue branch. It has no body and expects SoftwareVersionInfoData back.
                ObjectRequest<object, SoftwareVersionInfoData> req =
                    new ObjectRequest<object, SoftwareVersionInfoData>(
                        4, 5, 6, 0,
                        null, (o, c) =>
                        {
                            // A non-matching or null reply invokes neither callback.
                            if (o is SoftwareVersionInfoData info)
                            {
                                var array = new List<SoftwareVersionInfo>();
                                // A missing list becomes an empty list, so t is never null on
                                // success.
                                foreach (var it in info.VersionList ?? new List<SoftwareVersionInfo>())
                                {
                                    array.Add(it);
                                }
                                var recv = new ResultInfo<List<SoftwareVersionInfo>>()
                                {
                                    t = array,
                                    obj = obj,
                                    Sn = sn
                                };
                                onSuccess?.Invoke(recv);
                            }
                        }, (erroInfo, code) =>
                        {
                            // Description comes from errorDiscription on this path, not from
                            // ToString.
                            if (erroInfo != null)
                            {
                                result = new ResultInfo<object>()
                                {
                                    t = null,
                                    obj = obj,
                                    Sn = sn,
                                    ErrorCode = code,
                                    Description = erroInfo.errorDiscription
                                };

                                onError?.Invoke(result);
                            }
                            else
                            {
                                result = new ResultInfo<object>()
                                {
                                    t = null,
                                    obj = obj,
                                    Sn = sn,
                                    ErrorCode = code,
                                    Description = null
                                };

                                onError?.Invoke(result);
                            }
                        });

                // With no session, the error is reported at once with code 18.
                var request = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
                if (null != request)
                {
                    request.Add(req);

                    return req;
                }
                else
                {
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = NoSessionErrorCode,
                        Description = "GetSoftwareVersion() no session."
                    };

                    onError?.Invoke(result);
                }
            }

            // Also returned after a gateway request has been started.
            return null;
        }


        /// <summary>
        /// Uninstalls one package by name. Port 16674 sends an HTTP PUT to the gateway; any other
        /// port queues an ObjectRequest with leading numbers 4, 4, 4, 0.
        /// </summary>
        public IRequest UnInstallSoftware(string sn, string packageName, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = -1, string token = "")
        {
            // The payload serializes only the package name, under "packageName".
            var data = new PackageInfo();
            data.PackageName = packageName;
            // One result object is created up front. The same instance is passed to whichever
            // callback fires. onSuccess gets it with ErrorCode and Description at their defaults,
            // while the error paths set them on this instance before passing it on.
            var result = new ResultInfo<object>
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            if (port == GatewayPort)
            {
                // The package name is sent as the PUT body. The reply content is not inspected, so
                // success means only that the call completed.
                GatewayHttpRequest.HttpPutRequestAsync("/terminal/emergency/v1/uninstallApp/app", ip,
                    port, token, data, (o, c) =>
                    {
                        onSuccess?.Invoke(result);
                    },
                    (erroInfo, code) =>
                    {
                        // ErrorCode is always set. Description is set only when error info exists
                        // and otherwise keeps the value from construction.
                        result.ErrorCode = code;
                        if (erroInfo != null)
                        {
                            result.Description = erroInfo.ToString();
                        }

                        onError?.Invoke(result);
                    });
            }
            else
            {
                // The reply type is object and is never read. The success callback reports the
                // pre-built result.
                ObjectRequest<PackageInfo, object> req = new ObjectRequest<PackageInfo, object>(
                    4, 4, 4, 0, data, (o, c) =>
                    {
                        onSuccess?.Invoke(result);
                    }, (erroInfo, code) =>
                    {
                        // Queue errors read errorDiscription rather than ToString.
                        result.ErrorCode = code;
                        if (erroInfo != null)
                        {
                            result.Description = erroInfo.errorDiscription;
                        }

                        onError?.Invoke(result);
                    });

                // A missing queue means no session for sn.
                var request = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
                if (null != request)
                {
                    request.Add(req);

                    return req;
                }
                else
                {
                    // Sets code 18 and a fixed description on the shared result. onError is then
                    // called synchronously before null is returned.
                    result.ErrorCode = NoSessionErrorCode;
                    result.Description = "SetCorrectTimeConfig() no session.";

                    onError?.Invoke(result);
                }
            }


            // Returned after a gateway request is started and after a no-session failure.
            return null;
        }

        /// <summary>
        /// Stops one package by name. Port 16674 sends a gateway PUT to the stop path; otherwise an
        /// ObjectRequest with leading numbers 4, 4, 5, 0 is queued.
        /// </summary>
        public IRequest StopSoftware(string sn, string packageName, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = -1, string token = "")
        {
            var data = new PackageInfo();
            data.PackageName = packageName;
            // Shared by both callbacks and the no-session branch, as in UnInstallSoftware.
            var result = new ResultInfo<object>
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            if (port == GatewayPort)
            {
                // The reply body is ignored, and the method returns null after starting this
                // request.
                GatewayHttpRequest.HttpPutRequestAsync("/terminal/emergency/v1/stop/app", ip,
                    port, token, data, (o, c) =>
                    {
                        onSuccess?.Invoke(result);
                    },
                    (erroInfo, code) =>
                    {
                        // Description changes only when error info is present.
                        result.ErrorCode = code;
                        if (erroInfo != null)
                        {
                            result.Description = erroInfo.ToString();
                        }

                        onError?.Invoke(result);
                    });
            }
            else
            {
                // Same package payload as the uninstall request. The reply is not read.
                ObjectRequest<PackageInfo, object> req = new ObjectRequest<PackageInfo, object>(
                    4, 4, 5, 0, data, (o, c) =>
                    {
                        onSuccess?.Invoke(result);
                    }, (erroInfo, code) =>
                    {
                        // ErrorCode comes from the callback's code. errorDiscription fills
                        // Description when available.
                        result.ErrorCode = code;
                        if (erroInfo != null)
                        {
                            result.Description = erroInfo.errorDiscription;
                        }

                        onError?.Invoke(result);
                    });

                // With no queue for sn, the request is never sent.
                var request = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
                if (null != request)
                {
                    request.Add(req);

                    return req;
                }
                else
                {
                    // Reports code 18 synchronously on the shared result.
                    result.ErrorCode = NoSessionErrorCode;
                    result.Description = "SetCorrectTimeConfig() no session.";

                    onError?.Invoke(result);
                }
            }

            // Also reached after a gateway request has been started.
            return null;
        }

        /// <summary>
        /// Starts one package by name. Port 16674 sends a gateway PUT to the start path; otherwise
        /// an ObjectRequest with leading numbers 4, 4, 9, 0 is queued.
        /// </summary>
        public IRequest RunSoftware(string sn, string packageName, Action<ResultInfo<object>> onSuccess,
            Action<ResultInfo<object>> onError, object obj = null, string ip = "", int port = -1, string token = "")
        {
            var data = new PackageInfo();
            data.PackageName = packageName;
            // One instance is reused by every callback path of this call.
            var result = new ResultInfo<object>
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            if (port == GatewayPort)
            {
                // Sends the package name as the PUT body. The reply is not inspected.
                GatewayHttpRequest.HttpPutRequestAsync("/terminal/emergency/v1/start/app", ip,
                    port, token, data, (o, c) =>
                    {
                        onSuccess?.Invoke(result);
                    },
                    (erroInfo, code) =>
                    {
                        // Sets ErrorCode and, when error info exists, Description from ToString.
                        result.ErrorCode = code;
                        if (erroInfo != null)
                        {
                            result.Description = erroInfo.ToString();
                        }

                        onError?.Invoke(result);
                    });
            }
            else
            {
                // Queue branch carrying the package name. Success reports the pre-built result
                // unchanged.
                ObjectRequest<PackageInfo, object> req = new ObjectRequest<PackageInfo, object>(
                    4, 4, 9, 0, data, (o, c) =>
                    {
                        onSuccess?.Invoke(result);
                    }, (erroInfo, code) =>
                    {
                        // Description stays null when the callback gets no error info.
                        result.ErrorCode = code;
                        if (erroInfo != null)
                        {
                            result.Description = erroInfo.errorDiscription;
                        }

                        onError?.Invoke(result);
                    });

                // Looks up the per-device queue for sn.
                var request = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
                if (null != request)
                {
                    request.Add(req);

                    return req;
                }
                else
                {
                    // No session: onError receives code 18 and a fixed description before the
                    // method returns null.
                    result.ErrorCode = NoSessionErrorCode;
                    result.Description = "SetCorrectTimeConfig() no session.";

                    onError?.Invoke(result);
                }
            }

            // Null here covers both a started gateway request and a no-session failure.
            return null;
        }

        #endregion
    }
}
