/*
 * Describes the correction-mode payloads and CorrectionManager, which sends each correction
 * command to a terminal over its LCT session. The payloads cover a DVI coefficient upload and a
 * screen layout of boards, modules and a DVI region. Every method builds an ObjectRequest, mostly
 * with command 60, queues it on the LCTSessionManager queue for sn, and returns it. Results arrive
 * only through onSucess or onError, with sn and the caller's obj attached. When no queue exists,
 * onError fires at once with code 18 and the method returns null. Nothing here checks that
 * EnterCorrection ran before the display or upload calls, so ordering rests with the caller.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.SyveTra.CommonData;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.Correction
{
          /// <summary>
    /// 上传data数据结构
    /// </summary>
    [DataContractAttribute(Name = "dviCoefUploadInfo")]
    public class DviUploadInfo
    {
        /// <summary>
        /// The upload region is given as separate x, y, width and height fields rather than a
        /// CRectangle, so these keys sit flat at the top level of the payload.
        /// </summary>
        [DataMemberAttribute(Name = "x")]
        public int X { get; set; }

        [DataMemberAttribute(Name = "y")]
        public int Y { get; set; }

        [DataMemberAttribute(Name = "width")]
        public int Width { get; set; }

        [DataMemberAttribute(Name = "height")]
        public int Height { get; set; }

        /// <summary>
        /// Sent under screenPortInfos. Each entry names a sender and a port by byte index.
        /// </summary>
        [DataMemberAttribute(Name = "screenPortInfos")]
        public List<PortInfo> PortInfos { get; set; }

        /// <summary>
        /// Sent under coefFileName. The string is passed through as given.
        /// </summary>
        [DataMemberAttribute(Name = "coefFileName")]
        public string FileName { get; set; }

        /// <summary>
        /// An integer sent under perCoefSaveTime. No range or unit is enforced in this code.
        /// </summary>
        [DataMemberAttribute(Name = "perCoefSaveTime")]
        public int PerCoefSaveTime { get; set; }
    }

    /// <summary>
    /// The full screen layout sent by SetDisplayInfo: the screen rectangle, colour and mode, the
    /// scan-board topology list, and one DVI region. The nested types each carry their own rect and
    /// colour.
    /// </summary>
    [DataContractAttribute(Name = "screenInfo")]
    public class DisplayInfo
    {
        [DataMemberAttribute(Name = "rect")]
        public CRectangle Rect { get; set; }

        /// <summary>
        /// The colour is held as a plain int and sent as is. This code does not split it into
        /// channels.
        /// </summary>
        [DataMemberAttribute(Name = "backgroundColor")]
        public int BackColor { get; set; }

        [DataMemberAttribute(Name = "screenMode")]
        public DisplayType DisplayMode { get; set; }

        /// <summary>
        /// Each entry is one board area, and each board area nests its own module areas, so the
        /// layout is a two-level tree below the screen.
        /// </summary>
        [DataMemberAttribute(Name = "scanBDTopology")]
        public List<BoardAreaInfo> ScanBDTopology { get; set; }

        /// <summary>
        /// A single DVI region per screen, as opposed to the list used for boards.
        /// </summary>
        [DataMemberAttribute(Name = "dviRegion")]
        public DviRegionInfo DviRegionInfo { get; set; }
    }

    /// <summary>
    /// One board in the topology, with its own rectangle, colour, border, coordinate display, and a
    /// list of module areas under moduleAreas.
    /// </summary>
    [DataContractAttribute(Name = "boardArea")]
    public class BoardAreaInfo
    {
        [DataMemberAttribute(Name = "rect")]
        public CRectangle Rect { get; set; }

        [DataMemberAttribute(Name = "backgroundColor")]
        public int BackColor { get; set; }

        [DataMemberAttribute(Name = "borderLine")]
        public BorderLineInfo BorderLine { get; set; }

        [DataMemberAttribute(Name = "coordsInfo")]
        public CoordsInfo CoordsInfo { get; set; }

        [DataMemberAttribute(Name = "moduleAreas")]
        public List<ModuleAreaInfo> ModuleAreaInfo { get; set; }
    }

    /// <summary>
    /// Visible is serialized as showPoint, and Row and Col as curRow and curCol. The C# names
    /// differ from the keys, so match by key when comparing with the terminal's data.
    /// </summary>
    [DataContract]
    public class CoordsInfo
    {
        [DataMemberAttribute(Name = "showPoint")]
        public bool Visible { get; set; }

        [DataMemberAttribute(Name = "curRow")]
        public int Row { get; set; }

        [DataMemberAttribute(Name = "curCol")]
        public int Col { get; set; }

        [DataMemberAttribute(Name = "color")]
        public int Color { get; set; }

        [DataMemberAttribute(Name = "size")]
        public int Size { get; set; }
    }

    /// <summary>
    /// Uses the same curRow and curCol keys as CoordsInfo, plus its own rectangle, colour and
    /// border.
    /// </summary>
    [DataContract]
    public class ModuleAreaInfo
    {
        [DataMemberAttribute(Name = "curRow")]
        public int Row { get; set; }

        [DataMemberAttribute(Name = "curCol")]
        public int Col { get; set; }

        [DataMemberAttribute(Name = "rect")]
        public CRectangle Rect { get; set; }

        [DataMemberAttribute(Name = "backgroundColor")]
        public int BackColor { get; set; }

        [DataMemberAttribute(Name = "borderLine")]
        public BorderLineInfo BorderLine { get; set; }
    }

    /// <summary>
    /// Shared by board areas and module areas. Colour and size are ints with no range checked here.
    /// </summary>
    [DataContract]
    public class BorderLineInfo
    {
        [DataMemberAttribute(Name = "color")]
        public int Color { get; set; }

        [DataMemberAttribute(Name = "size")]
        public int Size { get; set; }
    }

    /// <summary>
    /// The DVI area of the screen: rectangle, colour, brightness, display mode, and the image sent
    /// with it.
    /// </summary>
    [DataContract]
    public class DviRegionInfo
    {
        [DataMemberAttribute(Name = "rect")]
        public CRectangle Rect { get; set; }

        [DataMemberAttribute(Name = "backgroundColor")]
        public int BackColor { get; set; }

        /// <summary>
        /// Sent as an int under brightPercent. No clamp to 0 through 100 is applied in this code.
        /// </summary>
        [DataMemberAttribute(Name = "brightPercent")]
        public int BrightPercent { get; set; }

        [DataMemberAttribute(Name = "displayMode")]
        public DviDisplayType Mode { get; set; }

        [DataMemberAttribute(Name = "bitMapFileName")]
        public string BitMapFileName { get; set; }

        /// <summary>
        /// Sent as a string under imageData, next to bitMapFileName. No encoding or decoding is
        /// done in this code.
        /// </summary>
        [DataMemberAttribute(Name = "imageData")]
        public string ImageBase64Data { get; set; }
    }

    /// <summary>
    /// Reply shape read by GetDviUploadPath. Only its path string is passed on to the caller.
    /// </summary>
    [DataContract]
    public class DviPath
    {
        [DataMemberAttribute(Name = "path")]
        public string Path { get; set; }
    }


    /// <summary>
    /// Its six methods share one pattern: build an ObjectRequest, queue it on the LCT session for
    /// sn, and return it. They differ only in command, subcommand, operation type, payload and
    /// reply type.
    /// </summary>
    public class CorrectionManager : ICorrectionManager
    {
        /// <summary>
        /// Command 60, subcommand 9, GET, with an empty string as payload. The reply body is
        /// ignored, and success reports only the status handed to the callback.
        /// </summary>
        public IRequest EnterCorrection(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Stays null on success. It is filled either by the error lambda or by the no-session
            // branch below.
            ResultInfo<object> result = null;
            ObjectRequest<string, object> request = new ObjectRequest<string, object>(60,
                                                                                        9,
                                                                                        chkOperType.CHK_OPER_GET,
                                                                                        chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                                        "",
                                                                                        (T, error) =>
                                                                                       {
                                                                                           // t is left unset, and ErrorCode carries the
                                                                                           // callback's second argument, so the caller sees a
                                                                                           // status but no data.
                                                                                           ResultInfo<object> ret = new ResultInfo<object>()
                                                                                           {
                                                                                               ErrorCode = error,
                                                                                               obj = obj,
                                                                                               Sn = sn
                                                                                           };
                                                                                           onSucess?.Invoke(ret);
                                                                                       },
                                                                                       (errorDicroption, errorCode) =>
                                                                                       {
                                                                                           // Rebuilt on each failure from the terminal's
                                                                                           // errorCode. t stays null because a failed command
                                                                                           // returns nothing.
                                                                                           result = new ResultInfo<object>()
                                                                                           {
                                                                                               t = null,
                                                                                               obj = obj,
                                                                                               Sn = sn,
                                                                                               ErrorCode = errorCode
                                                                                           };
                                                                                           // onError fires in both cases. The check only avoids
                                                                                           // reading errorDiscription from a null description.
                                                                                           if (errorDicroption != null)
                                                                                           {
                                                                                               result.Description = errorDicroption.errorDiscription;
                                                                                           }
                                                                                           onError?.Invoke(result);
                                                                                       });

            // The queue is looked up per call from the LCT session manager, the same one the
            // acquisition settings use.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Error 18 with the description "CorrectTime" marks that no LCT queue exists for
                // sn. onError runs before the null return, so the caller gets no request object to
                // track.
                result = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "CorrectTime"
                };
                onError?.Invoke(result);
                return null;
            }
        }

        /// <summary>
        /// Mirrors EnterCorrection with subcommand 13 in place of 9. The empty payload, the ignored
        /// reply and the no-session code are identical.
        /// </summary>
        public IRequest ExitCorrection(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            ObjectRequest<string, object> request = new ObjectRequest<string, object>(60,
                                                                                        13,
                                                                                        chkOperType.CHK_OPER_GET,
                                                                                        chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                                        "",
                                                                                        (T, error) =>
                                                                                        {
                                                                                            // As in EnterCorrection, only the status, obj and sn
                                                                                            // reach onSucess. No reply data is passed on.
                                                                                            ResultInfo<object> ret = new ResultInfo<object>()
                                                                                            {
                                                                                              ErrorCode = error,
                                                                                              obj = obj,
                                                                                              Sn = sn
                                                                                           };
                                                                                            onSucess?.Invoke(ret);
                                                                                        },
                                                                                        (errorDicroption, errorCode) =>
                                                                                        {
                                                                                            // Each failure gets a new result carrying the
                                                                                            // terminal's errorCode, with t null.
                                                                                            result = new ResultInfo<object>()
                                                                                            {
                                                                                                t = null,
                                                                                                obj = obj,
                                                                                                Sn = sn,
                                                                                                ErrorCode = errorCode
                                                                                            };
                                                                                            // onError is called after this check either way. A
                                                                                            // null description only leaves Description unset.
                                                                                            if (errorDicroption != null)
                                                                                            {
                                                                                                result.Description = errorDicroption.errorDiscription;
                                                                                            }
                                                                                            onError?.Invoke(result);
                                                                                        });

            // A null queue here means the LCT session for sn is gone, and the branch below reports
            // it without queuing anything.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Same no-session result as the other calls in this class: code 18, description
                // "CorrectTime", t null.
                result = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "CorrectTime"
                };
                onError?.Invoke(result);
                return null;
            }
        }

        /// <summary>
        /// Uploads coefficient info with command 60, subcommand 6, as an UPLOAD operation.
        /// SetDisplayInfo uses the same 60/6 pair as a SET with a DisplayInfo payload, so the
        /// operation type and payload are what tell the two apart.
        /// </summary>
        public IRequest DviUpload(string sn, DviUploadInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            // info is handed to the request unchanged. Its region, port list, file name and save
            // time are not checked here.
            ObjectRequest<DviUploadInfo, object> request = new ObjectRequest<DviUploadInfo, object>(60,
                                                                                        6,
                                                                                        chkOperType.CHK_OPER_UPLOAD,
                                                                                        chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                                        info,
                                                                                        (T, error) =>
                                                                                        {
                                                                                            // Success reports the status only, with t unset,
                                                                                            // even though the request carried a payload.
                                                                                            ResultInfo<object> ret = new ResultInfo<object>()
                                                                                            {
                                                                                                ErrorCode = error,
                                                                                                obj = obj,
                                                                                                Sn = sn
                                                                                            };
                                                                                            onSucess?.Invoke(ret);
                                                                                        },
                                                                                        (errorDicroption, errorCode) =>
                                                                                        {
                                                                                            // Failure carries the terminal's errorCode, with t
                                                                                            // null and the caller's obj echoed back.
                                                                                            result = new ResultInfo<object>()
                                                                                            {
                                                                                                t = null,
                                                                                                obj = obj,
                                                                                                Sn = sn,
                                                                                                ErrorCode = errorCode
                                                                                            };
                                                                                            // The description is copied only when the terminal
                                                                                            // supplied one, and onError runs regardless.
                                                                                            if (errorDicroption != null)
                                                                                            {
                                                                                                result.Description = errorDicroption.errorDiscription;
                                                                                            }
                                                                                            onError?.Invoke(result);
                                                                                        });

            // The upload is queued on the same LCT session as EnterCorrection and ExitCorrection
            // for this sn.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Without a queue the upload never leaves this method. onError gets code 18 and
                // the method returns null.
                result = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "CorrectTime"
                };
                onError?.Invoke(result);
                return null;
            }
        }

        /// <summary>
        /// Uses command 68, subcommand 0, unlike the 60 used by the rest of this class. The reply
        /// is read as DviPath, and only its Path string is handed to onSucess as a
        /// ResultInfo&lt;string&gt;.
        /// </summary>
        public IRequest GetDviUploadPath(string sn, Action<ResultInfo<string>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            ObjectRequest<string, DviPath> request = new ObjectRequest<string, DviPath>(68,
                                                                                        0,
                                                                                        chkOperType.CHK_OPER_GET,
                                                                                        chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                                        "",
                                                                                        (T, error) =>
                                                                                        {
                                                                                            // The reply object is cast to DviPath, and its Path
                                                                                            // becomes the result's t along with the callback's
                                                                                            // status as ErrorCode.
                                                                                            var data = T as DviPath;
                                                                                            ResultInfo<string> ret = new ResultInfo<string>()
                                                                                            {
                                                                                                t = data.Path,
                                                                                                ErrorCode = error,
                                                                                                obj = obj,
                                                                                                Sn = sn
                                                                                            };
                                                                                            onSucess?.Invoke(ret);
                                                                                        },
                                                                                        (errorDicroption, errorCode) =>
                                                                                        {
                                                                                            // The error path still produces a
                                                                                            // ResultInfo<object>, so onError has the same
                                                                                            // signature here as in the other methods, even
                                                                                            // though success returns a string.
                                                                                            result = new ResultInfo<object>()
                                                                                            {
                                                                                                t = null,
                                                                                                obj = obj,
                                                                                                Sn = sn,
                                                                                                ErrorCode = errorCode
                                                                                            };
                                                                                            // Description is copied only when present, and
                                                                                            // onError is invoked either way.
                                                                                            if (errorDicroption != null)
                                                                                            {
                                                                                                result.Description = errorDicroption.errorDiscription;
                                                                                            }
                                                                                            onError?.Invoke(result);
                                                                                        });

            // Looked up per call. A null queue sends the method into the no-session branch.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Code 18 and "CorrectTime" again. onSucess never runs in this branch, so no path
                // string is produced.
                result = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "CorrectTime"
                };
                onError?.Invoke(result);
                return null;
            }
        }

        /// <summary>
        /// Sends the whole DisplayInfo layout with command 60, subcommand 6, as a SET. The reply
        /// body is ignored, and success carries only the status.
        /// </summary>
        public IRequest SetDisplayInfo(string sn, DisplayInfo info, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            // info goes into the request as given. No part of the nested board, module or DVI
            // region data is checked here.
            ObjectRequest<DisplayInfo, object> request = new ObjectRequest<DisplayInfo, object>(60,
                                                                                        6,
                                                                                        chkOperType.CHK_OPER_SET,
                                                                                        chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                                        info,
                                                                                        (T, error) =>
                                                                                        {
                                                                                            // As in the other calls, t is unset and the
                                                                                            // callback's second argument becomes ErrorCode.
                                                                                            ResultInfo<object> ret = new ResultInfo<object>()
                                                                                            {
                                                                                                ErrorCode = error,
                                                                                                obj = obj,
                                                                                                Sn = sn
                                                                                            };
                                                                                            onSucess?.Invoke(ret);
                                                                                        },
                                                                                        (errorDicroption, errorCode) =>
                                                                                        {
                                                                                            // Failure builds a fresh result from the terminal's
                                                                                            // errorCode, with t null.
                                                                                            result = new ResultInfo<object>()
                                                                                            {
                                                                                                t = null,
                                                                                                obj = obj,
                                                                                                Sn = sn,
                                                                                                ErrorCode = errorCode
                                                                                            };
                                                                                            // Only the copy of errorDiscription depends on this
                                                                                            // check. onError always follows.
                                                                                            if (errorDicroption != null)
                                                                                            {
                                                                                                result.Description = errorDicroption.errorDiscription;
                                                                                            }
                                                                                            onError?.Invoke(result);
                                                                                        });

            // Queued on the LCT session for sn, the same queue the upload and mode-switch calls
            // use.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // No LCT queue for sn: code 18 with "CorrectTime" is reported synchronously before
                // the null return.
                result = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "CorrectTime"
                };
                onError?.Invoke(result);
                return null;
            }
        }

        /// <summary>
        /// Command 60, subcommand 7, GET, with an empty string payload, the same shape as
        /// EnterCorrection. Success carries only the status.
        /// </summary>
        public IRequest CloseDisplay(string sn, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            ObjectRequest<string, object> request = new ObjectRequest<string, object>(60,
                                                                                        7,
                                                                                        chkOperType.CHK_OPER_GET,
                                                                                        chkObjSelType.CHK_OBJ_SEL_GLOBAL,
                                                                                        "",
                                                                                        (T, error) =>
                                                                                        {
                                                                                            // No reply data is read. onSucess gets the status,
                                                                                            // obj and sn.
                                                                                            ResultInfo<object> ret = new ResultInfo<object>()
                                                                                            {
                                                                                                ErrorCode = error,
                                                                                                obj = obj,
                                                                                                Sn = sn
                                                                                            };
                                                                                            onSucess?.Invoke(ret);
                                                                                        },
                                                                                        (errorDicroption, errorCode) =>
                                                                                        {
                                                                                            // Each failure yields a new result with the
                                                                                            // terminal's errorCode and a null t.
                                                                                            result = new ResultInfo<object>()
                                                                                            {
                                                                                                t = null,
                                                                                                obj = obj,
                                                                                                Sn = sn,
                                                                                                ErrorCode = errorCode
                                                                                            };
                                                                                            // The description is copied when present, and
                                                                                            // onError runs in either case.
                                                                                            if (errorDicroption != null)
                                                                                            {
                                                                                                result.Description = errorDicroption.errorDiscription;
                                                                                            }
                                                                                            onError?.Invoke(result);
                                                                                        });

            // A null queue means no LCT session for sn, so nothing is queued.
            RequestQueue requestQueue = SessionGroupManager.Instance.LCTSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            else
            {
                // Code 18 and "CorrectTime" are passed to onError before the method returns null.
                result = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = 18,
                    Description = "CorrectTime"
                };
                onError?.Invoke(result);
                return null;
            }
        }
    }
}
