/*
 * Builds and sends player program commands for a device identified by its serial number: deleting,
 * listing, starting, stopping, pausing and resuming programs, and opening, confirming or aborting
 * a program transfer. Each call copies the caller's model objects into the nested data classes. It
 * then either wraps them in an ObjectRequest added to the request queue that SessionGroupManager's
 * main business session manager holds for that serial number, or hands them to
 * TerminalRequest.Send together with an ip, port and token. Replies are mapped back into
 * ResultInfo values that carry the caller's obj and serial number.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Model;

namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    /// <summary>
    /// Issues player program commands over a device's main business session, keyed by serial
    /// number. Every method either queues one request and returns it, or reports error code 18
    /// through onError and returns null when no queue exists for the serial number. The transfer
    /// and spot commands given port 16674 go over the terminal's gateway instead (and return null).
    /// </summary>
    public class PlaySolutionManager : IPlaySolutionManager
    {
        /// <summary>
        /// Body carrying one program identifier; used by every play-control command and as the base
        /// of SolutionData, so a named program serializes both identifier and name.
        /// </summary>
        public class IdentifierData
        {
            public string identifier;
        }

        /// <summary>
        /// Adds a name to the identifier; used for each Delete entry and for the single program
        /// inside PreloadInfoData.
        /// </summary>
        public class SolutionData:IdentifierData
        {
            public string name;
        }

        /// <summary>
        /// Delete body; the list is initialized, so an empty deleteList still serializes as an
        /// empty solutions array rather than null.
        /// </summary>
        public class SolutionListData
        {
            public List<SolutionData> solutions = new List<SolutionData>();
        }

        /// <summary>
        /// Program details sent when confirming a transfer, filled field by field from
        /// ConfirmedSolutionInformation in EndTransfer.
        /// </summary>
        public class TransferSolutionlData
        {
            public string identifier;
            public string name;
            public string planListUrl;
            public string thumbnailUrl;
        }

        /// <summary>
        /// EndTransfer body: the playImmediately flag plus the confirmed program.
        /// </summary>
        public class ConfirmedInfoData
        {
            public bool playImmediately;
            public TransferSolutionlData confirmedInfos;
        }

        /// <summary>
        /// One entry of the program list reply; statusCode is read directly as a PlayState value
        /// and copied to SolutionDiscription.PlayState.
        /// </summary>
        public class ReadSolutionlData : SolutionData
        {
            public string thumbnailUrl;
            public PlayState statusCode;
        }

        /// <summary>
        /// Program list reply wrapper; a reply lacking the programInfos key keeps the initialized
        /// empty list.
        /// </summary>
        public class ProgramInfosData
        {
            public List<ReadSolutionlData> programInfos = new List<ReadSolutionlData>();
        }


        /// <summary>
        /// StartTransfer body: type is written as its enum name through StringEnumConverter, while
        /// source carries AssignedStorage as a plain integer, and solutions holds exactly one
        /// program.
        /// </summary>
        public class PreloadInfoData
        {
            public string deviceIdentifier;
            public long totalSize;
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public SolutionType type;
            public int source;
            public SolutionData solutions = new SolutionData();
        }

        /// <summary>
        /// Program slot in the StartTransfer reply; its name, identifier and uploadUrl are copied
        /// into AppliedSolutionItem, and statusCode sets AlreadyExisted.
        /// </summary>
        public class ApplicationInfoData : SolutionData
        {
            public string uploadUrl;
            public int statusCode;
        }

        /// <summary>
        /// StartTransfer reply: canTranster decides whether appliedInfos and uploadMediaUrl are
        /// read or only errorCode.
        /// </summary>
        public class TransReplayData
        {
            public bool canTranster;
            public int errorCode;
            public string uploadMediaUrl;
            public ApplicationInfoData appliedInfos;
        }
      
        /// <summary>
        /// Queued with the numbers 30, 3, 1, 0 and one SolutionData per entry of deleteList; an
        /// empty list still sends a request with an empty solutions array.
        /// </summary>
        public IRequest Delete(string sn, List<BaseSolutionDiscription> deleteList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // One result object is captured by both callbacks and reused on the no-session path,
            // so onSuccess receives t = null and onError receives whatever code and description
            // were written into it.
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            SolutionListData data = new SolutionListData();
            foreach (BaseSolutionDiscription disc in deleteList)
            {
                SolutionData sol = new SolutionData();
                sol.name = disc.Name;
                sol.identifier = disc.Identifier;
                data.solutions.Add(sol);
            }
            // Success ignores the reply payload; failure copies the error code and, when a
            // description object arrives, its errorDiscription text.
            ObjectRequest<SolutionListData, object> request = new ObjectRequest<SolutionListData, object>(30, 3, 1, 0, data,
                (o, errorCode) => { if (onSuccess != null) { onSuccess(result); } },
                (description, errorCode) => { result.ErrorCode = errorCode; if (description != null) { result.Description = description.errorDiscription;  } if (onError != null) { onError(result); } });
            // A null queue means no session exists for this serial number, and the request is then
            // never sent.
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            else
            {
                // Error 18 is reported synchronously before null is returned, so onError runs
                // inside this call.
                result.ErrorCode = 18;
                result.Description = "Delete() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// Passes an empty ip, an empty token and port -1 in place of gateway details; everything
        /// else is done by the full overload.
        /// </summary>
        public IRequest EndTransfer(string sn, ConfirmInformation confirmInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return EndTransfer(sn, confirmInfo, onSuccess, onError, "", -1, "", obj);
        }

        /// <summary>
        /// The same over the terminal's gateway when port is 16674 (ip and its login token), else over TCP.
        /// </summary>
        public IRequest EndTransfer(string sn, ConfirmInformation confirmInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Flattens ConfirmInformation into the body; confirmInfo and its
            // ConfirmedSolutionInformation must be non-null, or a NullReferenceException is thrown
            // before anything is sent.
            ConfirmedInfoData data = new ConfirmedInfoData();
            TransferSolutionlData confirmInfos = new TransferSolutionlData();
            confirmInfos.identifier = confirmInfo.ConfirmedSolutionInformation.Identifier;
            confirmInfos.name = confirmInfo.ConfirmedSolutionInformation.Name;
            confirmInfos.planListUrl = confirmInfo.ConfirmedSolutionInformation.PlanListUrl;
            confirmInfos.thumbnailUrl = confirmInfo.ConfirmedSolutionInformation.ThumbnailUrl;

            data.playImmediately = confirmInfo.PlayImmediately;
            data.confirmedInfos = confirmInfos;

            // Sent as a POST to Gateway.Url.EndTransfer with the numbers 30, 13, 3; the reply is
            // typed as object and not inspected here.
            return TerminalRequest.Send<ConfirmedInfoData, object>(sn, 30, 13, 3, "POST", Gateway.Url.EndTransfer, data, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// Queued notice with no body (null data) using 30, 15, 3, built with the same
        /// shared-result callbacks as Delete.
        /// </summary>
        public IRequest ErrorTransfer(string sn, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            ObjectRequest<object, object> request = new ObjectRequest<object, object>(30, 15, 3, 0, null,
                (o, errorCode) => { if (onSuccess != null) { onSuccess(result); } },
                (description, errorCode) => { result.ErrorCode = errorCode; if (description != null) { result.Description = description.errorDiscription; } if (onError != null) { onError(result); } }
                );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);

                return request;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "ErrorTransfer() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// Queued program list request (30, 5, 1) with no body; the reply payload is expected to be
        /// a ProgramInfosData.
        /// </summary>
        public IRequest GetAllPlaySolutionDiscriptions(string sn, Action<ResultInfo<List<SolutionDiscription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Unlike the other commands, the result object starts null and is created only when an
            // error is reported.
            ResultInfo<object> error = null;
            ObjectRequest<object, ProgramInfosData> request = new ObjectRequest<object, ProgramInfosData>(30, 5, 1, 0,  null,
                (o, errorCode) =>
                {
                    // If the payload is not a ProgramInfosData, for example null, onSuccess is
                    // skipped, so the caller gets neither callback.
                    ProgramInfosData infos = o as ProgramInfosData;
                    List<SolutionDiscription> data = new List<SolutionDiscription>();
                    if (infos != null)
                    {
                        foreach (ReadSolutionlData item in infos.programInfos)
                        {
                            // Each ReadSolutionlData becomes one SolutionDiscription; an empty
                            // programInfos still calls onSuccess with an empty list.
                            SolutionDiscription pall = new SolutionDiscription();
                            pall.Name = item.name;
                            pall.ThumbnailUrl = item.thumbnailUrl;
                            pall.PlayState = item.statusCode;
                            pall.Identifier = item.identifier;
                            data.Add(pall);
                        }
                        ResultInfo<List<SolutionDiscription>> result = new ResultInfo<List<SolutionDiscription>>() { t = data, obj = obj, Sn = sn };
                        if (onSuccess != null)
                        {
                            onSuccess(result);
                        }
                    }
                },
                (description, errorCode) => { error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode }; if (description != null) { error.Description = description.errorDiscription; } if (onError != null) { onError(error); } }
                );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);

                return request;
            }
            else
            {
                error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetAllPlaySolutionDiscriptions() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }

        /// <summary>
        /// Queued pause of one program (30, 12, 2); the identifier is copied into the body exactly
        /// as given.
        /// </summary>
        public IRequest PausePlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            IdentifierData data = new IdentifierData();
            data.identifier = identifier;

            ObjectRequest<IdentifierData, object> request = new ObjectRequest<IdentifierData, object>(30, 12, 2, 0, data,
                (o, errorCode) => { if (onSuccess != null) { onSuccess(result); } },
                (description, errorCode) => { result.ErrorCode = errorCode; if (description != null) { result.Description = description.errorDiscription; } if (onError != null) { onError(result); } }
                );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);

                return request;
            }
            else
            {
                result.Description = "PausePlay() no session.";
                result.ErrorCode = 18;
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// Queued resume (30, 10, 2), shaped like PausePlay and differing only in the second
        /// number.
        /// </summary>
        public IRequest ResumePlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            IdentifierData data = new IdentifierData();
            data.identifier = identifier;

            ObjectRequest<IdentifierData, object> request = new ObjectRequest<IdentifierData, object>(30, 10, 2, 0, data,
                (o, errorCode) => { if (onSuccess != null) { onSuccess(result); } },
                (description, errorCode) => { result.ErrorCode = errorCode; if (description != null) { result.Description = description.errorDiscription; } if (onError != null) { onError(result); } }
                );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);

                return request;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "ResumePlay() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// 节目列表，网关（16674）GET 或 TCP 30/5/1
        /// </summary>
        public IRequest GetAllPlaySolutionDiscriptions(string sn, Action<ResultInfo<List<SolutionDiscription>>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Uses the same 30, 5, 1 numbers as the queued overload, but a missing payload or
            // program list becomes an empty list, so onSuccess still runs with zero entries.
            return TerminalRequest.Send<object, ProgramInfosData>(sn, 30, 5, 1, "GET", Gateway.Url.GetAllPlaySolutionDiscriptions, null, r => onSuccess?.Invoke(new ResultInfo<List<SolutionDiscription>>()
            {
                t = (r.t?.programInfos ?? new List<ReadSolutionlData>()).ConvertAll(item => new SolutionDiscription() { Name = item.name, ThumbnailUrl = item.thumbnailUrl, PlayState = item.statusCode, Identifier = item.identifier }),
                obj = obj, Sn = sn
            }), onError, obj, ip, port, token);
        }

        /// <summary>
        /// The four gateway-capable play-control overloads differ only in the number and path
        /// passed to Play: 9 start, 11 stop, 12 pause and 10 resume, matching the queued overloads'
        /// second numbers.
        /// </summary>
        public IRequest StartPlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            return Play(sn, 9, Gateway.Url.StartPlay, identifier, onSuccess, onError, ip, port, token, obj);
        }

        public IRequest StopPlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            return Play(sn, 11, Gateway.Url.StopPlay, identifier, onSuccess, onError, ip, port, token, obj);
        }

        public IRequest PausePlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            return Play(sn, 12, Gateway.Url.PausePlay, identifier, onSuccess, onError, ip, port, token, obj);
        }

        public IRequest ResumePlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            return Play(sn, 10, Gateway.Url.ResumePlay, identifier, onSuccess, onError, ip, port, token, obj);
        }

        /// <summary>
        /// 播放控制：网关（16674）POST path 或 TCP 30/action/2，都带节目 identifier
        /// </summary>
        private static IRequest Play(string sn, byte action, string path, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj)
        {
            // Every play-control command sends the same IdentifierData body as a POST with 30
            // first and 2 third.
            return TerminalRequest.Send<IdentifierData, object>(sn, 30, action, 2, "POST", path, new IdentifierData() { identifier = identifier }, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// Queued start (30, 9, 2), using the same shared-result pattern as PausePlay.
        /// </summary>
        public IRequest StartPlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            IdentifierData data = new IdentifierData();
            data.identifier = identifier;

            ObjectRequest<IdentifierData, object> request = new ObjectRequest<IdentifierData, object>(30, 9, 2, 0, data,
                (o, errorCode) => { if (onSuccess != null) { onSuccess(result); } },
                (description, errorCode) => { result.ErrorCode = errorCode; if (description != null) { result.Description = description.errorDiscription; } if (onError != null) { onError(result); } }
                );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);

                return request;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "StartPlay() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// Uses the same defaults as the short EndTransfer: an empty ip and token and port -1.
        /// </summary>
        public IRequest StartTransfer(string sn, PreloadInformation pulishInfos, Action<ResultInfo<CheckTransferResult>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            return StartTransfer(sn, pulishInfos, onSuccess, onError, "", -1, "", obj);
        }

        /// <summary>
        /// The same over the terminal's gateway when port is 16674 (ip and its login token), else over TCP.
        /// </summary>
        public IRequest StartTransfer(string sn, PreloadInformation pulishInfos, Action<ResultInfo<CheckTransferResult>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // PlaySolution must be non-null, since its Name and Identifier are read into the
            // single solutions entry.
            PreloadInfoData data = new PreloadInfoData();
            data.deviceIdentifier = pulishInfos.Identifier;
            data.totalSize = pulishInfos.TotalSize;
            data.type = pulishInfos.Type;
            data.source = (int)pulishInfos.AssignedStorage;
            data.solutions.name = pulishInfos.PlaySolution.Name;
            data.solutions.identifier = pulishInfos.PlaySolution.Identifier;
            // Shares the second number 9 with StartPlay but uses 3 third, like EndTransfer and
            // ErrorTransfer.
            return TerminalRequest.Send<PreloadInfoData, TransReplayData>(sn, 30, 9, 3, "POST", Gateway.Url.StartTransfer, data,
                reply =>
                {
                    TransReplayData replay = reply.t;
                    CheckTransferResult result = null;
                    // A null reply payload ends here without calling onSuccess.
                    if(replay != null)
                    {
                        // When the terminal accepts, the granted slot and uploadMediaUrl are
                        // returned; otherwise only the terminal's errorCode is kept.
                        if(replay.canTranster)
                        {
                            AppliedSolutionItem pall = new AppliedSolutionItem();
                            pall.Name = replay.appliedInfos.name;
                            pall.Identifier = replay.appliedInfos.identifier;
                            pall.UploadUrl = replay.appliedInfos.uploadUrl;
                            // statusCode 0 sets AlreadyExisted false and 23 sets it true (for
                            // example, a reply with 23 reports the program as already present);
                            // any other code leaves AlreadyExisted untouched.
                            switch (replay.appliedInfos.statusCode)
                            {
                                case 0: pall.AlreadyExisted = false; break;
                                case 23: pall.AlreadyExisted = true; break;
                            }
                            result = new CheckTransferResult(replay.canTranster, replay.uploadMediaUrl, pall);
                        }
                        else
                        {
                            result = new CheckTransferResult(replay.canTranster, replay.errorCode);
                        }

                        ResultInfo<CheckTransferResult> info = new ResultInfo<CheckTransferResult>() { t = result, obj = obj, Sn = sn };
                        if (onSuccess != null)
                        {
                            onSuccess(info);
                        }
                    }
                }, onError, obj, ip, port, token);
        }

        /// <summary>
        /// Queued stop (30, 11, 2), the same shape as StartPlay with a different second number.
        /// </summary>
        public IRequest StopPlay(string sn, string identifier, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
            IdentifierData data = new IdentifierData();
            data.identifier = identifier;

            ObjectRequest<IdentifierData, object> request = new ObjectRequest<IdentifierData, object>(30, 11, 2, 0, data,
                (o, errorCode) => { if (onSuccess != null) { onSuccess(result); } },
                (description, errorCode) => { result.ErrorCode = errorCode; if (description != null) { result.Description = description.errorDiscription; } if (onError != null) { onError(result); } }
                );
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);

                return request;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "StopPlay() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// 查询终端上的插播方案（30/5/4）；应答即 InterSolutionDiscription
        /// </summary>
        public IRequest GetInterSolutionDiscription(string sn, Action<ResultInfo<InterSolutionDiscription>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // Sent as a GET with 30, 5, 4; the reply is deserialized straight into
            // InterSolutionDiscription and passed on without mapping.
            return TerminalRequest.Send<object, InterSolutionDiscription>(sn, 30, 5, 4, "GET", Gateway.Url.GetInterSolutionDiscription, null, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 撤销插播（30/11/4）
        /// </summary>
        public IRequest RevokeSpots(string sn, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // POST with no body (30, 11, 4); it shares 11 with StopPlay, but the third number 4
            // tells them apart.
            return TerminalRequest.Send<object, object>(sn, 30, 11, 4, "POST", Gateway.Url.RevokeSpots, null, onSuccess, onError, obj, ip, port, token);
        }
    }
}
