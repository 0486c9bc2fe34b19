/*
 * Reads software, firmware, device and storage information from a terminal identified by serial
 * number. The TCP forms wrap a payload in an ObjectRequest, add it to a session request queue and
 * report through onSuccess or onError. With no queue, they call onError with ERROR_NO_SESSION and
 * return null. The gateway-form overloads send to the gateway URL through TerminalRequest.Send
 * when the port is the gateway constant, and otherwise fall back to the TCP forms. Results reach
 * callers only through the callbacks, tagged with the caller's obj and sn.
 */
using System;
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Session;

namespace Evtavo.Platform.DAL.Player.Access.Version
{
    public class VersionManager : IVersionManager
    {
        /// <summary>
        /// Request payload for GetSoftwareVersion: the requested names go out as a list under the
        /// packageName key. The setter replaces the list, so a null packageNames from the caller
        /// leaves Names null.
        /// </summary>
        [DataContract()]
        class PackageNames
        {
            [DataMember(Name = "packageName")]
            public List<string> Names
            {
                get { return _names; }
                set { _names = value; }
            }

            List<string> _names = new List<string>();
        }

        /// <summary>
        /// Reply wrapper: the version entries arrive as a list under the result key.
        /// </summary>
        [DataContract()]
        class SoftwareVersionInfoData
        {
            [DataMember(Name = "result")]
            public List<SoftwareVersionInfo> VersionList
            {
                get;
                set;
            }
        }
        /// <summary>
        /// TCP form: bytes 1, 5, 1, 0 with the name list as payload, queued on the main business
        /// session.
        /// </summary>
        public IRequest GetSoftwareVersion(string sn, List<string> packageNames, Action<ResultInfo<List<SoftwareVersionInfo>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            PackageNames param = new PackageNames();
            param.Names = packageNames;

            ResultInfo<object> error = null;

            ObjectRequest <PackageNames, SoftwareVersionInfoData> request = new ObjectRequest<PackageNames, SoftwareVersionInfoData>((Byte)1,
                                                                                (Byte)5,
                                                                                (Byte)1,
                                                                                (Byte)0,
                                                                                param,
                                                                                (o, c) =>
                                                                                { 
                                                                                    // The reply is passed on only when it is a
                                                                                    // SoftwareVersionInfoData. For a null reply or any
                                                                                    // other type, neither callback runs.
                                                                                    SoftwareVersionInfoData ret = o as SoftwareVersionInfoData;
                                                                                    // Entries are copied into a new list, so the caller
                                                                                    // gets a list separate from the reply object.
                                                                                    var retList = new List<SoftwareVersionInfo>();
                                                                                    if (ret != null)
                                                                                    {
                                                                                        // A reply with no "result" list yields an empty
                                                                                        // list.
                                                                                        foreach (var item in ret.VersionList ?? new List<SoftwareVersionInfo>())
                                                                                        {
                                                                                            retList.Add(item);
                                                                                        }
                                                                                        var getResult = new ResultInfo<List<SoftwareVersionInfo>>() { t = retList, obj = obj, Sn = sn };
                                                                                        if (onSuccess != null)
                                                                                            onSuccess(getResult);
                                                                                    }
                                                                                   
                                                                                },
                                                                                (description,errorCode) =>
                                                                                {
                                                                                    // Both branches build the same error result.
                                                                                    // Description comes from the reply when there is one
                                                                                    // and is null otherwise.
                                                                                    if(description != null)
                                                                                    {
                                                                                        error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode, Description = description.errorDiscription };
                                                                                        if (onError != null)
                                                                                            onError(error);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode, Description = null };
                                                                                        if (onError != null)
                                                                                            onError(error);
                                                                                    }
                                                                                });
            // Software versions use the main business queue, while GetFirmwareVersion looks its
            // queue up by the Lct login type.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // The no-session error is raised synchronously inside this call, before null is
                // returned.
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = (int)ErrorCode.ERROR_NO_SESSION, Description="GetSoftwareVersion() no session." };
                if (onError != null)
                    onError(error);
            }

            return null;


        }

        /// <summary>
        /// TCP form with bytes 1, 5, 2, 0 and no payload. Only a reply that is a
        /// FirmwareVersionInfo reaches onSuccess; a null reply reaches neither callback.
        /// </summary>
        public IRequest GetFirmwareVersion(string sn, Action<ResultInfo<FirmwareVersionInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            ObjectRequest<object, FirmwareVersionInfo> request = new ObjectRequest<object, FirmwareVersionInfo>((Byte)1,
                                                                                (Byte)5,
                                                                                (Byte)2,
                                                                                (Byte)0,
                                                                                null,
                                                                                (o, c) =>
                                                                                {
                                                                                    FirmwareVersionInfo ret = o as FirmwareVersionInfo;
                                                                                    if (ret != null)
                                                                                    {
                                                                                        var getResult = new ResultInfo<FirmwareVersionInfo>() { t = ret, obj = obj, Sn = sn };
                                                                                        if (onSuccess != null)
                                                                                            onSuccess(getResult);
                                                                                    }

                                                                                },
                                                                                (description, errorCode) =>
                                                                                {
                                                                                    if (description != null)
                                                                                    {
                                                                                        error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode, Description = description.errorDiscription };
                                                                                        if (onError != null)
                                                                                            onError(error);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode, Description = null };
                                                                                        if (onError != null)
                                                                                            onError(error);
                                                                                    }
                                                                                });

            // The queue is fetched through CommonUtils for the Lct login type, not from
            // MainBusinessSessionManager. This call therefore needs that session to exist for the
            // serial number.
            RequestQueue requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Lct);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                error = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = (int)ErrorCode.ERROR_NO_SESSION,
                    Description = "GetFirmwareVersion() no session."
                };

                if (onError != null)
                    onError(error);
            }

            return null;
        }

        #region 网关形式（16674 走网关，其他端口走 TCP what 1：type 1 软件包、2 固件、3 设备信息；内存 what 33 type 5）
        public IRequest GetSoftwareVersion(string sn, List<string> packageNames, Action<ResultInfo<List<SoftwareVersionInfo>>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Other ports go to the TCP overload, which takes no ip, port or token.
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetSoftwareVersion(sn, packageNames, onSuccess, onError, obj);
            // The payload is built only on the gateway path; the TCP overload builds its own.
            PackageNames param = new PackageNames();
            param.Names = packageNames;
            // Sends the PackageNames payload by POST with the TCP bytes 1, 5, 1. The success
            // wrapper unpacks r.t?.VersionList. So a reply without a list gives t = null here,
            // whereas the TCP form gives an empty list. The list is also handed on without
            // copying, and no LoginType is passed, unlike the upgrade calls.
            return TerminalRequest.Send<PackageNames, SoftwareVersionInfoData>(sn, 1, 5, 1, "POST", Gateway.Url.GetSoftwareVersion, param,
                r => onSuccess?.Invoke(new ResultInfo<List<SoftwareVersionInfo>>() { t = r.t?.VersionList, obj = obj, Sn = sn }), onError, obj, ip, port, token);
        }

        public IRequest GetFirmwareVersion(string sn, Action<ResultInfo<FirmwareVersionInfo>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetFirmwareVersion(sn, onSuccess, onError, obj);
            // Firmware is read by GET with no payload. onSuccess goes to Send unwrapped, unlike
            // the software version call.
            return TerminalRequest.Send<object, FirmwareVersionInfo>(sn, 1, 5, 2, "GET", Gateway.Url.GetFirmwareVersion, null, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// Device info has no port check and no TCP overload. ip, port and token go straight to
        /// TerminalRequest.Send with the bytes 1, 5, 3. Here obj comes last and is optional.
        /// </summary>
        public IRequest GetDeviceInfo(string sn, Action<ResultInfo<DeviceInfo>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            return TerminalRequest.Send<object, DeviceInfo>(sn, 1, 5, 3, "GET", Gateway.Url.get_Device_Path, null, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 存储空间：t 为 DeviceStorageInfo
        /// </summary>
        public IRequest GetSoftwareMenory(string sn, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // The reply is read as TerminalMonitor.DeviceStorageInfo but handed to onSuccess
            // inside a ResultInfo<object>, so callers must cast t back. The first byte is
            // Contract.WHAT_MONITOR rather than a literal.
            return TerminalRequest.Send<object, TerminalMonitor.DeviceStorageInfo>(sn, Contract.WHAT_MONITOR, 5, 5, "GET", Gateway.Url.GetSoftwareMenory, null,
                r => onSuccess?.Invoke(new ResultInfo<object>() { t = r.t, obj = obj, Sn = sn }), onError, obj, ip, port, token);
        }
        #endregion
    }
}
