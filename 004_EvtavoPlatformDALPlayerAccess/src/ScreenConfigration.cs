/*
 * Pushes a receive card configuration file to a device in three chained steps and reports the
 * outcome through one callback. SendReceiveCardConfig stores the serial number, file and callback
 * in fields, then asks the device for its receive card directory unless one is already cached.
 * UploadFile then sends the file over FTP to that directory. When the transfer completes,
 * SetReceiveCardConfig sends the device the file name and OnSetRePathSucceed reports success,
 * while failing steps report false with the serial number and error code. Because the chain reads
 * instance fields, a second SendReceiveCardConfig call replaces the serial number, file and
 * callback that pending steps will use.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.ScreenConfig;
using Evtavo.Platform.DAL.Player.Access.ScreenConfig.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Ftp;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access
{
    public class ScreenConfigration
    {
        /// <summary>
        /// Used as the FTP user name in UploadFile; the password comes from the device's channel
        /// info.
        /// </summary>
        private const string SystemSetName = "admin";
        private string _reDesPath;
        private string _reSrcPath;
        private string _reSrcFileName;
        private string _sn;
        private Action<bool, string,int> _result;
        /// <summary>
        /// Set once the directory has been fetched and never cleared, so later
        /// SendReceiveCardConfig calls on this instance upload straight to the cached _reDesPath.
        /// </summary>
        private bool _hasGetReDesPath;

        #region 亮度接口

        /// <summary>
        /// The reply reaches onSucess only when it casts to ReceiveCardFilePath; any other reply
        /// object produces no callback at all.
        /// </summary>
        public IRequest GetReceiveCardFilePath(string sn, Action<ResultInfo<ReceiveCardFilePath>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            var tempRequest = new ObjectRequest<object, ReceiveCardFilePath>((short) CommandKind.ScreenConfig,
                (short) DataAction.Get,
                (short) CommandType.FileName, 0, null,
                (o, c) =>
                {
                    var r = o as ReceiveCardFilePath;
                    if (null != r)
                    {
                        var result = new ResultInfo<ReceiveCardFilePath>()
                        {
                            t = r,
                            obj = obj,
                            Sn = sn
                        };
                        onSucess?.Invoke(result);
                    }
                },
                (description, errorCode) =>
                {
                    error = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = errorCode
                    };
                    if (null != description)
                        error.Description = description.errorDiscription;
                    onError?.Invoke(error);
                });
            // Requests go on the device's main business session queue; with no session, onError
            // runs synchronously and null is returned.
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (null != queue)
            {
                queue.Add(tempRequest);
                return tempRequest;
            }
            else
            {
                error = new ResultInfo<object>()
                {
                    t = null,
                    obj = obj,
                    Sn = sn,
                    ErrorCode = SysDefine.ERROR_NO_SESSION,
                    Description = "GetScreenBrightness() no session."
                };
                onError?.Invoke(error);
                return null;
            }
        }

        public void SendReceiveCardConfig(string sn, string filePath, string fileName, Action<bool, string,int> result)
        {
            _sn = sn;
            // The result delegate is called without a null check at every reported outcome, so
            // callers must supply one.
            _result = result;
            _reSrcPath = filePath;
            _reSrcFileName = fileName;
            if (_hasGetReDesPath)
            {
                UploadFile(filePath);
                return;
            }
            // A no-session failure reaches OnError, and through it the result delegate, before
            // this method returns.
            GetReceiveCardFilePath(_sn, OnGetPathSucceed, OnError);
        }

        public IRequest SetSendCardConfig(string sn, ScreenConfigPara configInfo, Action<ResultInfo<object>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            // One ResultInfo serves both outcomes; success always reports t as null, and failure
            // adds the error code and, when given, the description text.
            var result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };
            var tempRequest = new ObjectRequest<ScreenConfigPara, object>((short) CommandKind.ScreenConfig,
                (short) DataAction.Set,
                (short) CommandType.ScreenConfig, 0, configInfo,
                (o, c) =>
                {
                    onSucess?.Invoke(result);
                },
                (description, errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (null != description)
                        result.Description = description.errorDiscription;
                    onError?.Invoke(result);
                });
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (null != queue)
            {
                queue.Add(tempRequest);
                return tempRequest;
            }
            else
            {
                result.Description = "SetSendCardConfig() no session.";
                result.ErrorCode = SysDefine.ERROR_NO_SESSION;
                onError?.Invoke(result);
                return null;
            }
        }

        private void UploadFile(string srcFilePath)
        {
            // If FtpChannelInfoManager has nothing for _sn, no upload starts and the result
            // delegate is never called.
            var channelInfo = FtpChannelInfoManager.Instance.Fetch(_sn);
            FileTransferListener listener = null;
            if (null != channelInfo)
            {
                var tempFtpClient = new FtpClientHelper(channelInfo.IpAddress, channelInfo.MainPort, SystemSetName, channelInfo.Password, channelInfo.IsPrivacy);
                listener = new FileTransferListener(OnStarted, OnTransferTransferred, OnAborted, OnCompleted, OnFailed);
                // The target is the device directory, a slash, then the original file name; for
                // example, directory /cfg and file a.rcfg give /cfg/a.rcfg.
                tempFtpClient.UploadFileAsync(srcFilePath, _reDesPath + "/" + _reSrcFileName, 
                    listener);
            }
        }

        public IRequest SetReceiveCardConfig(string sn, string fileName, Action<ResultInfo<object>> onSucess,
            Action<ResultInfo<object>> onError, object obj = null)
        {
            var result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };
            // Uses the same CommandType.FileName as GetReceiveCardFilePath; DataAction.Set instead
            // of Get turns it into a write of the uploaded file's name.
            var fileNamePara = new ReceiveCardFileName(fileName);
            var tempRequest = new ObjectRequest<ReceiveCardFileName, object>((short)CommandKind.ScreenConfig,
                (short)DataAction.Set,
                (short)CommandType.FileName, 0, fileNamePara,
                (o, c) =>
                {
                    onSucess?.Invoke(result);
                },
                (description, errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (null != description)
                        result.Description = description.errorDiscription;
                    onError?.Invoke(result);
                });
            var queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (null != queue)
            {
                queue.Add(tempRequest);
                return tempRequest;
            }
            else
            {
                result.Description = "SetAdjustSolution() no session.";
                result.ErrorCode = SysDefine.ERROR_NO_SESSION;
                onError?.Invoke(result);
                return null;
            }
        }

        private void OnStarted()
        {
        }

        private void OnTransferTransferred(long length)
        {
        }

        private void OnCompleted()
        {
            // Final step: only after the FTP transfer finishes is the device sent the file name.
            SetReceiveCardConfig(_sn, _reSrcFileName, OnSetRePathSucceed, OnSetRePathFailed);
        }

        private void OnFailed(string error,int code)
        {
            
            // Reports the FTP failure code with the stored serial number; the error text is not
            // passed on.
            _result(false,_sn,code);
        }

        private void OnAborted()
        {
        }

        private void OnError(ResultInfo<object> obj)
        {
            // Handles failures of the path query; the code is ERROR_NO_SESSION when the device had
            // no session.
            _result(false,obj.Sn,obj.ErrorCode);
        }

        private void OnGetPathSucceed(ResultInfo<ReceiveCardFilePath> obj)
        {
            // Caches the directory before uploading so the next call can skip the query.
            _reDesPath = obj.t.FilePath;
            _hasGetReDesPath = true;
            UploadFile(_reSrcPath);
        }

        private void OnSetRePathSucceed(ResultInfo<object> obj)
        {
            _result(true,obj.Sn,obj.ErrorCode);
        }

        private void OnSetRePathFailed(ResultInfo<object> obj)
        {
            _result(false,obj.Sn,obj.ErrorCode);
        }

        #endregion
    }
}
