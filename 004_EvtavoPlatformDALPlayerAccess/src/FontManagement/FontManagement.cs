/*
 * Manages fonts on the device named by sn: it queries the upload path and the supported fonts,
 * registers and deletes fonts, and uploads font files. Each call takes one of two routes: gateway
 * HTTP when the port passed in is 16674, or otherwise a job on the main business session's request
 * queue. UpdateFontFileInfo starts a chained upload whose state lives in fields. The path query's
 * success handler stores the destination and uploads the first file, each finished file triggers
 * the next, and after the last one the font list is registered. A second call on the same instance
 * resets that shared state while an upload may still be running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.JsonConvert;
using Evtavo.Public.Net.Ftp;
using Evtavo.Public.Net.Tcp;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Evtavo.Platform.DAL.Player.Access.FontManagement
{
    public class FontManagement
    {
        /// <summary>
        /// User name passed to CurlHelper together with the password from the FTP channel info.
        /// </summary>
        private const string SystemSetName = "admin";

        /// <summary>
        /// Fonts to register after all uploads finish; AddUpdateFontfileList appends to this list.
        /// </summary>
        private UpdateFontInfo _updateFontInfo = new UpdateFontInfo();
        string _srcFontPath = null;
        string _desFontPath = null;
        string _sn = null;
        int _port = 0;
        string _ip = null;
        string _token = null;
        /// <summary>
        /// The name and path lists are parallel: index i holds a file name and the folder of its
        /// font. _completedFileNum doubles as the index of the next file to send.
        /// </summary>
        private List<string> _fontFileNameList = new List<string>();
        private List<string> _fontFilePathList = new List<string>();
        private int _fontFileNum = 0;
        private int _completedFileNum = 0;

        /// <summary>
        /// _result receives (status, value). Status 0 comes with -1 on start, 1 comes with a
        /// progress percentage, and 2 comes with an error code or -1 on failure. _updateEnd
        /// receives the final outcome.
        /// </summary>
        Action<int, int> _result = null;
        Action<bool> _updateEnd = null;
        private FtpClientHelper _ftpHelper;
        private FileTransferListener fileListener = null;
        private CurlHelper _curlHelper = null;

        /// <summary>
        /// The finalizer closes a curl connection left open, for example after a failed upload,
        /// which OnCompleted never reaches to release it.
        /// </summary>
        ~FontManagement()
        {
            _curlHelper?.CloseCurl();
            _curlHelper = null;
        }

        /// <summary>
        /// Entry point for the chained upload. It returns before any file is sent; the outcome
        /// arrives later through result and updateEnd.
        /// </summary>
        public void UpdateFontFileInfo(string sn, string srcPath, ObservableCollection<FontInfo> fontInfoList, Action<int, int> result, Action<bool> updateEnd,
            string ip = "", int port = 0, string token = "")
        {
            _sn = sn;
            _srcFontPath = srcPath;
            _result = result;
            _updateEnd = updateEnd;
            // Counters and file lists are reset here, so the file count covers only the new fonts.
            _completedFileNum = 0;
            _fontFileNum = 0;
            _fontFileNameList.Clear();
            _fontFilePathList.Clear();
            AddUpdateFontfileList(fontInfoList); 
            // Only port 16674 keeps the gateway address and token. Any other port sets _port to 0,
            // which later sends UpdateFontFile down the FTP route and the final registration down
            // the session route.
            if (port == 16674)
            {
                this._port = port;
                this._ip = ip;
                this._token = token;
            }
            else
            {
                this._port = 0;
            }
            // Errors from the path query go to OnError, which reports status 2 with -1 and then
            // false.
            GetFontUpdatePath(_sn, OnGetPathSucceed, OnError, null, ip, port, token);
        }

        /// <summary>
        /// On the HTTP route the request runs asynchronously and null is returned; only the session
        /// route returns the queued IRequest.
        /// </summary>
        public IRequest GetFontUpdatePath(string sn, Action<ResultInfo<FontPath>> onSucess, Action<ResultInfo<Object>> onError, object obj = null,
            string ip = "", int port = 0, string token = "")
        {
            ResultInfo<Object> error = null;
            if (port == 16674)
            {
                GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/font/path", ip, port, token,
                    (o, c) =>
                    {
                        // If the body does not deserialize to a FontPath, neither callback runs
                        // and the upload chain does not continue.
                        FontPath t = iJsonConvert.DeserializeObject<FontPath>(o);
                        if (t != null)
                        {
                            var resultInfo = new ResultInfo<FontPath>() { t = t, obj = obj, Sn = sn };
                            onSucess?.Invoke(resultInfo);
                        }
                    },
                    (description, errorCode) =>
                    {
                        error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                        if (description != null)
                            error.Description = description.ToString();
                        onError?.Invoke(error);
                    });
            }
            else
            {
                var request = new ObjectRequest<Object, FontPath>((int)JobType.JTYPE_FONT_MANAGEMENT,
                    (int)FontManagementType.FM_GET_FONT_UPDATE_PATH, 0, 0, null, (FontPath o, int c) =>
                    {
                        FontPath t = o as FontPath;
                        if (t != null)
                        {
                            var resultInfo = new ResultInfo<FontPath>() { t = t, obj = obj, Sn = sn };
                            onSucess?.Invoke(resultInfo);
                        }
                    },
                    (ErrorResult description, int errorCode) =>
                    {
                        error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                        if (description != null)
                            error.Description = description.errorDiscription;
                        onError?.Invoke(error);
                    });
                // No queue for sn means no session, so onError runs at once with NOT_CONNECTED.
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
                        t = null, obj = obj, Sn = sn, ErrorCode = (int)EmErrorCode.NOT_CONNECTED,
                        Description = "GetScreenBrightness() no session."
                    };
                    onError?.Invoke(error);
                }
            }

            return null;
        }
        
        /// <summary>
        /// Works like GetFontUpdatePath, but with the supported-fonts endpoint and FontNames as the
        /// reply type. A reply that yields no FontNames triggers neither callback.
        /// </summary>
        public IRequest GetFontInfo(string sn, Action<ResultInfo<FontNames>> onSucess, Action<ResultInfo<Object>> onError, object obj = null,
            string ip = "", int port = 0, string token = "")
        {
            ResultInfo<Object> error = null;
            if (port == 16674)
            {
                GatewayHttpRequest.HttpGetRequestAsync("/terminal/core/v1/font/support", ip, port, token,
                    (o, c) =>
                    {
                        FontNames t = iJsonConvert.DeserializeObject<FontNames>(o);
                        if (t != null)
                        {
                            var resultInfo = new ResultInfo<FontNames>() { t = t, obj = obj, Sn = sn };
                            onSucess?.Invoke(resultInfo);
                        }
                    },
                    (description, errorCode) =>
                    {
                        error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                        if (description != null)
                            error.Description = description.ToString();
                        onError?.Invoke(error);
                    });
            }
            else
            {
                var request = new ObjectRequest<Object, FontNames>((int)JobType.JTYPE_FONT_MANAGEMENT,
                    (int)FontManagementType.FM_GET_FONT_UPDATE_PATH, 1, 0, null, (FontNames o, int c) =>
                    {
                        FontNames t = o as FontNames;
                        if (t != null)
                        {
                            var resultInfo = new ResultInfo<FontNames>() { t = t, obj = obj, Sn = sn };
                            onSucess?.Invoke(resultInfo);
                        }
                    },
                    (ErrorResult description, int errorCode) =>
                    {
                        error = new ResultInfo<object>() { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                        if (description != null)
                            error.Description = description.errorDiscription;
                        onError?.Invoke(error);
                    });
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
                        t = null, obj = obj, Sn = sn, ErrorCode = (int)EmErrorCode.NOT_CONNECTED,
                        Description = "GetScreenBrightness() no session."
                    };
                    onError?.Invoke(error);
                }
            }
            return null;
        }

        /// <summary>
        /// Session-only overload. One ResultInfo object is passed to onSucess, or filled with the
        /// error code and description and passed to onError; its t is left null.
        /// </summary>
        public IRequest UpdateFontInfo(string sn, UpdateFontInfo fontInfo, Action<ResultInfo<Object>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<Object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };

            var request = new ObjectRequest<UpdateFontInfo, Object>((int)JobType.JTYPE_FONT_MANAGEMENT,
                (int)FontManagementType.FM_UPDATE_FONT, 2, 0, fontInfo, (Object o, int c) =>
                {
                    onSucess?.Invoke(result);
                },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                        result.Description = description.errorDiscription;
                    onError?.Invoke(result);
                });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            result.Description = "SetAdjustSolution() no session.";
            result.ErrorCode = (int)EmErrorCode.NOT_CONNECTED;
            onError?.Invoke(result);
            return null;
        }
        /// <summary>
        /// Port 16674 sends the font list with an HTTP PUT; any other port falls back to the
        /// session overload. Both branches return null, so the queued request is not handed back to
        /// the caller.
        /// </summary>
        public IRequest UpdateFontInfo(string sn, UpdateFontInfo fontInfo, Action<ResultInfo<Object>> onSucess,
            Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port == 16674)
            {
                var result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };
                GatewayHttpRequest.HttpPutRequestAsync("/terminal/core/v1/update/font", ip, port, token, fontInfo,
                    (o, c) =>
                    {
                        onSucess?.Invoke(result);
                    },
                    (description, errorCode) =>
                    {
                        result.ErrorCode = errorCode;
                        if (description != null)
                            result.Description = description.ToString();
                        onError?.Invoke(result);
                    });
            }
            else
            {
                UpdateFontInfo(sn, fontInfo, onSucess, onError, obj);
            }
            return null;
        }
        
        /// <summary>
        /// Same route split as the gateway UpdateFontInfo overload. Here the session branch returns
        /// the queued request, while the HTTP branch returns null.
        /// </summary>
        public IRequest DeleteFontInfo(string sn, DeleteFontList deleteFontInfo, Action<ResultInfo<Object>> onSucess,
            Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            ResultInfo<Object> result = new ResultInfo<object>() { t = null, obj = obj, Sn = sn };

            if (port == 16674)
            {
                GatewayHttpRequest.HttpPutRequestAsync("/terminal/core/v1/delete/font", ip, port, token, deleteFontInfo,
                    (o, c) =>
                    {
                        onSucess?.Invoke(result);
                    },
                    (description, errorCode) =>
                    {
                        result.ErrorCode = errorCode;
                        if (description != null)
                            result.Description = description.ToString();
                        onError?.Invoke(result);
                    });
                return null;
            }

            var request = new ObjectRequest<DeleteFontList, Object>((int)JobType.JTYPE_FONT_MANAGEMENT,
                (int)FontManagementType.FM_DELETE_FONT, 2, 0, deleteFontInfo, (Object o, int c) =>
                {
                    onSucess?.Invoke(result);
                },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                        result.Description = description.errorDiscription;
                    onError?.Invoke(result);
                });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
                return request;
            }
            result.Description = "SetAdjustSolution() no session.";
            result.ErrorCode = (int)EmErrorCode.NOT_CONNECTED;
            onError?.Invoke(result);
            return null;
        }
        
        /// <summary>
        /// First copies every FontInfo into _updateFontInfo, then collects file names together with
        /// their font's folder. A name is skipped only when it equals the name added just before
        /// it. Example: files [a.ttf, a.ttf, b.ttf] give names [a.ttf, b.ttf] and a count of 2,
        /// while [a.ttf, b.ttf, a.ttf] give 3 entries.
        /// </summary>
        private void AddUpdateFontfileList(ObservableCollection<FontInfo> fontInfoList)
        {
            for (int i = 0; i < fontInfoList.Count; i++)
            {
                _updateFontInfo.FontList.Add(fontInfoList[i]);
            }
            for (int i = 0; i < fontInfoList.Count; i++)
            {
                for (int j = 0; j < fontInfoList[i].FontFileName.Count(); j++)
                {
                    if (_fontFileNameList.Count() == 0)
                    {
                        _fontFileNum++;
                        _fontFileNameList.Add(fontInfoList[i].FontFileName[j]);
                        _fontFilePathList.Add(fontInfoList[i].FontPath);
                    }
                    else
                    {
                        if (_fontFileNameList[_fontFileNameList.Count()-1] != fontInfoList[i].FontFileName[j])
                        {
                            _fontFileNum++;
                            _fontFileNameList.Add(fontInfoList[i].FontFileName[j]);
                            _fontFilePathList.Add(fontInfoList[i].FontPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Failure handler for the path query and for missing FTP channel info: reports status 2
        /// with -1, then false.
        /// </summary>
        private void OnError(ResultInfo<object> obj)
        {
            _result(2, -1);
            _updateEnd(false);
        }

        private void OnGetPathSucceed(ResultInfo<FontPath> obj)
        {
            // Expects the success result to carry a FontPath. The destination stored here is
            // reused for every later file.
            _desFontPath = obj.t.FontUpdatePath;
            UpdateFontFile();
        }

        private void UpdateFontFile()
        {
            // Reports status 0 before the first file is sent.
            OnStarted();
            if (_port == 16674)
            {
                // On the gateway route the source is folder and name joined by plain
                // concatenation, so FontPath must already end with a separator. The curl route
                // uses Path.Combine instead.
                HttpClientHelper.UploadOneFile2("/terminal/tools/v1/file/uploadUseBinary", _ip, _port, _token,
                    _fontFilePathList[0] + _fontFileNameList[0], _desFontPath, _fontFileNameList[0], OnCompleted,
                    (o, d) =>
                    {
                        OnFailed(o?.ToString(), d);
                    }, false, (lenght, total) =>
                    {
                        OnTransferTransferred(lenght);
                    });
                return;
            }
            // Without FTP channel info for this sn nothing is uploaded and the upload is reported
            // as failed.
            FtpChannelInfoItem item = FtpChannelInfoManager.Instance.Fetch(_sn);
            if (item != null)
            {
                // The curl connection is kept in a field, reused by OnCompleted for the remaining
                // files and closed after the last one.
                _curlHelper = new CurlHelper(item.IpAddress, int.Parse(item.MainPort), SystemSetName, item.Password);
                _curlHelper.InitCurl();
                _curlHelper.ConnectCurl(20, 6000);

                // The curl progress callback reports a cumulative byte count, and subtracting the
                // previous value passes on only the new bytes. Example: callbacks with 100 and
                // then 250 pass 100 and then 150.
                long lenTemp = 0;
                _curlHelper.UploadFileForCurl(Path.Combine(_fontFilePathList[0], _fontFileNameList[0]),
                    Path.Combine(_desFontPath, _fontFileNameList[0]),
                    (len, total) =>
                    {
                        OnTransferTransferred(len - lenTemp);
                        lenTemp = len;
                    },
                    (code, data) =>
                    {
                        // Code 0 means the file finished. Any other code ends the chain through
                        // OnFailed with that code.
                        if (code == 0)
                            OnCompleted();
                        else
                            OnFailed(data.ToString(), code);
                    });
            }
            else
            {
                OnError(null);
            }
        }

        private void OnTransferTransferred(long length)
        {

        }

        private void OnAborted()
        {
        }

        private void OnStarted()
        {
            _result(0, -1);
        }

        /// <summary>
        /// Called once per finished file. After the increment, _completedFileNum both counts the
        /// files done and indexes the next file to send.
        /// </summary>
        private void OnCompleted()
        {
            _completedFileNum++;
            // After the last file, progress stops at 98 and the font list is registered. onSuccess
            // then reports 100 and true, while onError reports status 2 and false.
            if (_completedFileNum == _fontFileNum)
            {
                _result(1, 98);
                UpdateFontInfo(_sn, _updateFontInfo, onSuccess, onError, _ip, _port, _token);
                _ftpHelper = null;
                fileListener = null;

                _curlHelper?.CloseCurl();
                _curlHelper = null;
            }
            else
            {
                // Progress scales to 98 with integer division. Example: 4 files give 24, 49 and 73
                // after the first three, then 98 after the fourth.
                _result(1, 98 * _completedFileNum / _fontFileNum);
                if (_port == 16674)
                {
                    HttpClientHelper.UploadOneFile2("/terminal/tools/v1/file/uploadUseBinary", _ip, _port, _token,
                        _fontFilePathList[_completedFileNum] + _fontFileNameList[_completedFileNum], _desFontPath,
                        _fontFileNameList[_completedFileNum], OnCompleted,
                        (o, d) => { OnFailed(o?.ToString(), d); }, false, (lenght, total) => { OnTransferTransferred(lenght); });
                    return;
                }
                else
                {
                    // lenTemp starts at 0 for each file, so the byte deltas restart with every new
                    // upload.
                    long lenTemp = 0;
                    _curlHelper.UploadFileForCurl(Path.Combine(_fontFilePathList[_completedFileNum],
                            _fontFileNameList[_completedFileNum]),
                        Path.Combine(_desFontPath, _fontFileNameList[_completedFileNum]),
                        (len, total) =>
                        {
                            OnTransferTransferred(len - lenTemp);
                            lenTemp = len;
                        },
                        (code, data) =>
                        {
                            if (code == 0)
                                OnCompleted();
                            else
                                OnFailed(data.ToString(), code);
                        });
                }
            }
        }

        /// <summary>
        /// Upload failure stops the chain here: false is sent first, then status 2 with the
        /// transfer's error code.
        /// </summary>
        private void OnFailed(string error, int code)
        {
            _updateEnd(false);
            _result(2, code);
        }
        
        /// <summary>
        /// Failure handler for the final registration: reports status 2 with -1, then false.
        /// </summary>
        private void onError(ResultInfo<object> obj)
        {
            _result(2, -1);
            _updateEnd(false);
        }

        /// <summary>
        /// Success handler for the final registration: reports progress 100, then true.
        /// </summary>
        private void onSuccess(ResultInfo<object> obj)
        {
            _result(1, 100);
            _updateEnd(true);
        }
    }

    /// <summary>
    /// Body of the registration request: the font list under the key "fonts".
    /// </summary>
    [DataContract]
    public class UpdateFontInfo
    {
        [DataMember(Name = "fonts")]
        public List<FontInfo> FontList { get; set; }

        public UpdateFontInfo()
        {
            FontList = new List<FontInfo>();
        }
    }

    [DataContract]
    public class FontInfo
    {
        [DataMember(Name = "name")]
        public string FontName { get; set; }
        /// <summary>
        /// Not a DataMember, so the local folder is available for uploads but is left out of the
        /// serialized font info.
        /// </summary>
        public string FontPath { get; set; }

        [DataMember(Name = "style")]
        public List<string> FontStyle { get; set; }
        [DataMember(Name = "file")]
        public List<string> FontFileName { get; set; }

        public FontInfo()
        {
            FontStyle = new List<string>();
            FontFileName = new List<string>();
        }

        /// <summary>
        /// The copy shares the FontStyle and FontFileName lists with item rather than copying them,
        /// so a change through either object shows in both.
        /// </summary>
        public FontInfo(FontInfo item)
        {
            FontName = item.FontName;
            FontPath = item.FontPath;
            FontStyle = item.FontStyle;
            FontFileName = item.FontFileName;
        }
    }

    [DataContract]
    public class FontPath
    {
        [DataMember(Name = "fontPath")]
        public string FontUpdatePath { get; set; }
    }

    [DataContract]
    public class FontNames
    {
        [DataMember(Name = "supportFonts")]
        public List<SupportFontInfo> FontNameList { get; set; }

        public FontNames()
        {
            FontNameList = new List<SupportFontInfo>();
        }
    }

    [DataContract]
    public class SupportFontInfo
    {
        [DataMember(Name = "name")]
        public string FontName { get; set; }
        [DataMember(Name = "src")]
        public string Src { get; set; }
    }

    [DataContract]
    public class DeleteFont
    {
        [DataMember(Name = "name")]
        public string DeleteFontName { get; set; }

        public DeleteFont(string name)
        {
            DeleteFontName = name;
        }
    }

    /// <summary>
    /// Body of the delete request: font names wrapped as DeleteFont entries under the key "fonts".
    /// </summary>
    [DataContract]
    public class DeleteFontList
    {
        [DataMember(Name = "fonts")]
        public List<DeleteFont> DeleteFontNameList { get; set; }

        public DeleteFontList()
        {
            DeleteFontNameList = new List<DeleteFont>();
        }
    }
}
