/*
 * Sends upgrade and package-verification commands to a terminal identified by serial number. Each
 * goes either as a queued TCP ObjectRequest or, for the gateway port, through
 * TerminalRequest.Send. Upgrades first pass the public UpgradeParameter through TransferData into
 * the private payload classes; if that mapping fails, onError gets CEC_METHOD_FAILED and nothing
 * is sent. The TCP methods attach success and error lambdas, look up a request queue for the
 * serial number and queue the request. When there is no queue, they call onError with
 * ERROR_NO_SESSION and return null. Results reach callers only through the callbacks.
 */
using System;
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using System.IO;
using System.Globalization;

namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    public class UpgradeManger : IUpgradeManager
    {
        /// <summary>
        /// Upgrade payload. type is fixed at UPDATE, source and tasks come from TransferData, and
        /// isLocal is copied from UpgradeParameter.
        /// </summary>
        private class UpgradeParameterData
        {
            public string type = "UPDATE";
            public SourceData source;
            public List<TasksData> tasks;
            public bool isLocal;
            public UpgradeParameterData(SourceData source, List<TasksData> tasks, bool islocal)
            {
                this.source = source;
                this.tasks = tasks;
                this.isLocal = islocal;
            }
        }

        /// <summary>
        /// Source of the upgrade as two integers, cast in TransferData from the TaskSource enums
        /// Type and TerminalType.
        /// </summary>
        private class SourceData
        {
            public int type;
            public int platform;
            public SourceData(int type, int platform)
            {
                this.type = type;
                this.platform = platform;
            }
        }

        /// <summary>
        /// One package to install, filled field by field from a Tasks item. conditions starts as an
        /// empty list, so a task that is not BY_CONDITIONS carries an empty list rather than null.
        /// </summary>
        private class TasksData
        {
            public string packageType;
            public string version;
            public long size;
            public string md5;
            public string source;
            public UpdateType updateType;
            public bool startupAfterInstalled;
            public bool startupAfterBoot;
            public ExecutionType executionType;

            //executionType == ExecutionType.BY_CONDITIONS 必填
            public List<UpdateConditionsData> conditions = new List<UpdateConditionsData>();         
        }

        /// <summary>
        /// Time window for a BY_CONDITIONS task. start and end hold the invariant-culture text of
        /// the condition times, and cron holds the TriggerConditions array.
        /// </summary>
        private class UpdateConditionsData
        {
            public string start;
            public string[] cron;
            public string end;
        }

        /// <summary>
        /// TCP form of the upgrade: the mapped payload goes out as ObjectRequest bytes 12, 8, 1, 0
        /// on the queue fetched for the Sysset login type. One ResultInfo is made up front and
        /// shared by both lambdas and the no-session path. Success therefore hands back t = null
        /// with the caller's obj and sn, and any error writes its code and description onto that
        /// same object.
        /// </summary>
        public IRequest UpgradeSoftware(string sn, UpgradeParameter param, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn};
            UpgradeParameterData request = TransferData(param);
            // TransferData returns null on any mapping exception. The request is then never built,
            // and onError runs synchronously before this method returns null.
            if (request == null)
            {
                result.ErrorCode = (int)CommonErrorCode.CEC_METHOD_FAILED;
                result.Description = "UpgradeParameter invalid";
                if (onError != null)
                    onError(result);
                return null;
            }
            
            ObjectRequest<UpgradeParameterData, object> objRequest = new ObjectRequest<UpgradeParameterData, object>((Byte)12,
                                                                        (Byte)8,
                                                                        (Byte)1,
                                                                        (Byte)0,
                                                                        request,
                                                                        (o, c) =>
                                                                        {
                                                                            if (onSuccess != null)
                                                                                onSuccess(result);
                                                                        },
                                                                        (description, errorCode) =>
                                                                        {
                                                                            // The error code is always stored. Description stays
                                                                            // null when the reply has no description, and
                                                                            // onError runs in both branches.
                                                                            result.ErrorCode = errorCode;
                                                                            if (description != null)
                                                                            {
                                                                              result.Description = description.errorDiscription;
                                                                              if (onError != null)
                                                                                  onError(result);
                                                                            }
                                                                            else
                                                                            {
                                                                                if (onError != null)
                                                                                    onError(result);
                                                                            }

                                                                            
                                                                        });

            // The queue comes from CommonUtils by login type, not from MainBusinessSessionManager
            // as in the TCP VerifyPackage, so the upgrade needs a Sysset session for this serial
            // number.
            RequestQueue requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Sysset);
            if (requestQueue != null)
            {
                requestQueue.Add(objRequest);
                return objRequest;
            }
            else
            {
                result.Description = "DeleteFile() no session.";
            }
            // Reached only when there is no queue, because the queue branch returns early.
            result.ErrorCode = (int)ErrorCode.ERROR_NO_SESSION;
            if (onError != null)
                onError(result);

            return null;
        }

        /// <summary>
        /// 网关（16674）PUT /terminal/emergency/v1/upgrade（isTierDown 为降级，同一路径），体同 TCP 12/8/1；其他端口走上面的 TCP 形式。
        /// </summary>
        public IRequest UpgradeSoftware(string sn, bool isTierDown, UpgradeParameter param, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Any port other than the gateway constant falls back to the TCP overload above, which
            // takes no isTierDown, ip or token.
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
            {
                return UpgradeSoftware(sn, param, onSuccess, onError, obj);
            }
            // The payload is mapped only after the port check, so on the TCP path TransferData
            // runs once, inside the other overload.
            UpgradeParameterData request = TransferData(param);
            if (request == null)
            {
                // Same validation failure as the TCP overload, reported with CEC_METHOD_FAILED
                // before any gateway call is made.
                onError?.Invoke(new ResultInfo<object>() { obj = obj, Sn = sn, ErrorCode = (int)CommonErrorCode.CEC_METHOD_FAILED, Description = "UpgradeParameter invalid" });
                return null;
            }
            // isTierDown only picks the gateway URL. The PUT method, the payload and the TCP bytes
            // 12, 8, 1 are the same for upgrade and downgrade.
            return TerminalRequest.Send<UpgradeParameterData, object>(sn, 12, 8, 1, "PUT", isTierDown ? Gateway.Url.TierDown : Gateway.Url.UpgradeSoftware,
                request, onSuccess, onError, obj, ip, port, token, LoginType.Sysset);
        }

        /// <summary>
        /// 校验升级包：TCP 12/19/0（系统设置会话），网关 POST /terminal/core/v1/upgrade/verify/feasibility（降级为 /terminal/emergency/v1/verifyFeasibilityOf/demote）
        /// </summary>
        public IRequest VerifyPackage(string sn, bool isTierDown, object data, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Unlike UpgradeSoftware, there is no port check here. The port goes to
            // TerminalRequest.Send together with the TCP bytes 12, 19, 0, the chosen URL and
            // Sysset as the login type. data is sent as given, without a TransferData step.
            return TerminalRequest.Send<object, object>(sn, 12, 19, 0, "POST", isTierDown ? Gateway.Url.TierDownVerifyPackage : Gateway.Url.VerifyPackage,
                data, onSuccess, onError, obj, ip, port, token, LoginType.Sysset);
        }

        /// <summary>
        /// Maps the public UpgradeParameter onto the private payload classes. Any exception is
        /// caught and becomes a null return, which both UpgradeSoftware overloads report as
        /// UpgradeParameter invalid. Such exceptions include a null param, Source or Tasks, or a
        /// BY_CONDITIONS task with null Conditions.
        /// </summary>
        private UpgradeParameterData TransferData(UpgradeParameter param)
        {
            UpgradeParameterData request = null;
            try
            {
                // The enums are cast to int, so the payload carries their numeric values.
                SourceData source = new SourceData((int)param.Source.Type, (int)param.Source.TerminalType);
                List<TasksData> tasksList = new List<TasksData>();
                foreach (var item in param.Tasks)
                {
                    TasksData tasks = new TasksData();
                    // PackageType is sent as its ToString text, while updateType and executionType
                    // keep their enum types.
                    tasks.packageType = item.PackageType.ToString();
                    tasks.version = item.Version;
                    tasks.size = item.Size;
                    tasks.md5 = item.Md5;
                    tasks.updateType = item.UpdataType;
                    tasks.startupAfterInstalled = item.StartupAfterInstalled;
                    tasks.startupAfterBoot = item.StartupAfterBoot;
                    // Only the file name of the local path is kept, placed under /cache/. A
                    // SourcePath ending in app.zip becomes /cache/app.zip.
                    tasks.source = "/cache/" + System.IO.Path.GetFileName(item.SourcePath);
                    tasks.executionType = item.ExecutionType;
                    // Conditions are copied only for BY_CONDITIONS. For other execution types, any
                    // conditions on the item are dropped and the empty list from TasksData stays.
                    if (tasks.executionType == ExecutionType.BY_CONDITIONS)
                    {
                        List<UpdateConditionsData> conList = new List<UpdateConditionsData>();
                        foreach (var cons in item.Conditions)
                        {
                            UpdateConditionsData data = new UpdateConditionsData();
                            // Times are formatted under the invariant culture, so the text the
                            // terminal receives does not depend on local settings.
                            data.start = Convert.ToString(cons.StartTime, CultureInfo.InvariantCulture);
                            data.end = Convert.ToString(cons.EndTime, CultureInfo.InvariantCulture);
                            data.cron = cons.TriggerConditions;
                            conList.Add(data);
                        }
                        tasks.conditions = conList;
                    }

                    tasksList.Add(tasks);

                }
                // The mapped tasks keep the order of param.Tasks.
                request = new UpgradeParameterData(source, tasksList, param.isLocal);
                return request;
            }
            catch (Exception e)
            {
                string s = e.ToString();
                return null;
            }
           
        }

        /// <summary>
        /// TCP verification with bytes 12, 19, 0, 0 on the main business queue. On success the
        /// reply object itself becomes t. On error a new ResultInfo is built with the error code
        /// and, when present, the description.
        /// </summary>
        public IRequest VerifyPackage(string sn, object data, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            ObjectRequest<object, object> request = new ObjectRequest<object, object>((Byte)12,
                                                                                        (Byte)19,
                                                                                        (Byte)0,
                                                                                        (Byte)0,
                                                                                        data,
                                                                                        (o, c) =>
                                                                                        {
                                                                                            var getResult = new ResultInfo<object>() { t = o, obj = obj, Sn = sn};
                                                                                            if (onSuccess != null)
                                                                                                onSuccess(getResult);

                                                                                        },
                                                                                        (description, errorCode) =>
                                                                                        {
                                                                                            error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode};
                                                                                            if (description != null)
                                                                                            {
                                                                                                error.Description = description.errorDiscription;
                                                                                            }
                                                                                            

                                                                                            if (onError != null)
                                                                                                onError(error);
                                                                                        });
            // This queue comes from MainBusinessSessionManager rather than the login-type lookup
            // used by UpgradeSoftware.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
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
                    Sn = sn
                    ,ErrorCode = (int)ErrorCode.ERROR_NO_SESSION
                    ,Description = "GetCorrectTimeConfig() no session."
                };

                if (onError != null)
                    onError(error);
            }
            return null;
        }
    }
}
