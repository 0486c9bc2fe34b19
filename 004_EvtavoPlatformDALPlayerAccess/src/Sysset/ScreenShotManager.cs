/*
 * Gets a screenshot from a terminal and saves it to a local file. The five-argument GetScreenShot
 * queues a request on the main business session. When the reply carries a path,
 * SaveImagToLocalPath downloads that path over FTP, using the channel info registered for the
 * serial number. Listeners kept in static fields receive the outcome. The gateway overload posts
 * over HTTP and then uses the gateway file download when the port is SGPT_PORT_16674; for any
 * other port it hands off to the first overload. ImageInfo is the payload sent, and Path is the
 * reply.
 */
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Ftp;
using Evtavo.Public.Net.Tcp;
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// 终端截图管理类
    /// </summary>
    public class ScreenShotManager
    {
        /// <summary>
        /// This is the FTP login name; the password comes from the channel info for the terminal.
        /// </summary>
        private const string _userName = "admin";

        /// <summary>
        /// Every outcome of one call reports through this single per-instance result, and its t is
        /// always null.
        /// </summary>
        private ResultInfo<object> _result = null;

        /// <summary>
        /// These fields are static, so all instances share them. Each GetScreenShot call overwrites
        /// them, and the FTP step reads whatever the latest call stored.
        /// </summary>
        private static string _sn;
        private static ImageInfo _imageInfo;

        private static Action<ResultInfo<object>> _errorListener;
        private static Action<ResultInfo<object>> _sucessListener;

        /// <summary>
        /// 截屏
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="imageInfo"></param>
        /// <param name="onSucess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        public void GetScreenShot(string sn, ImageInfo imageInfo, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            _result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            // These must be stored before the request is queued, because the reply callback reads
            // them.
            _sn = sn;
            _imageInfo = imageInfo;
            _errorListener = onError;
            _sucessListener = onSucess;
            ObjectRequest<ImageInfo, Path> request = new ObjectRequest<ImageInfo, Path>(23,
                5,
                0,
                0,
                imageInfo,
                (o, p1) =>
                {
                    Path item = o as Path;
                    // The FTP download runs synchronously inside the reply callback.
                    SaveImagToLocalPath(item.ImageFtpPath);
                },
                (p0, p1) =>
                {
                    _result.ErrorCode = (int)p1;
                    if (p0 != null)
                    {
                        _result.Description = p0.errorDiscription;
                    }
                    _errorListener?.Invoke(_result);
                });

            // The method returns no request handle. A missing session is reported only through the
            // error listener, with code 18.
            var requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(request);
            }
            else
            {
                _result.ErrorCode = 18;
                _result.Description = "GetScreenShot() no session.";
                _errorListener?.Invoke(_result);
            }
        }

        /// <summary>
        /// 网关形式（16674）：POST /terminal/core/v1/screen/shot/get 得到图片在终端上的路径，再经网关的文件下载保存到 ImageSavePath；其他端口走上面的 TCP 23/5/0 加 FTP。
        /// </summary>
        public void GetScreenShot(string sn, ImageInfo imageInfo, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Every port except 16674 falls back to the TCP request plus FTP download, and the ip
            // and token are dropped.
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
            {
                GetScreenShot(sn, imageInfo, onSucess, onError, obj);
                return;
            }
            TerminalRequest.Send<ImageInfo, Path>(sn, 23, 5, 0, "POST", Gateway.Url.GetScreenShot, imageInfo, r =>
            {
                // A local result is built here, so gateway calls leave the static fields and
                // _result untouched.
                var result = new ResultInfo<object>() { obj = obj, Sn = sn };
                // If the reply has no payload, the remote path passed on is null.
                Gateway.GatewayHttpRequest.HttpDownloadFileAsync(Gateway.Url.DownloadFile, ip, port, token, imageInfo.ImageSavePath, r.t?.ImageFtpPath,
                    (localPath, percent) => { if (percent >= 100) onSucess?.Invoke(result); },
                    (description, code) => { result.ErrorCode = code; result.Description = description?.ToString(); onError?.Invoke(result); }, null);
            }, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 将图片保存到本地
        /// </summary>
        /// <param name="ftpPath"></param>
        private void SaveImagToLocalPath(string ftpPath)
        {
            FtpChannelInfoItem item = FtpChannelInfoManager.Instance.Fetch(_sn);
            if (item == null)
            {
                // A missing channel and a failed download both report code 3, and only the
                // description tells them apart.
                _result.Description = "FtpChannelInfoItem is empty"; _result.ErrorCode = 3;
                _errorListener.Invoke(_result);
            }
            else
            {
                FtpClientHelper ftpClient = new FtpClientHelper(item.IpAddress, item.MainPort, _userName, item.Password);
                // A return of -1 is treated as failure; any other value counts as a completed
                // download.
                long result = ftpClient.DownloadFile(ftpPath, _imageInfo.ImageSavePath);
                if (result == -1)
                {
                    _result.Description = "DownloadFile error"; _result.ErrorCode = 3;
                    _errorListener.Invoke(_result);
                }
                else
                {
                    // The success listener receives the same _result, with t still null.
                    _sucessListener.Invoke(_result);
                }
            }
        }

        /// <summary>
        /// 图片下载时传给终端的参数
        /// </summary>
        [DataContract]
        public class ImageInfo
        {
            /// <summary>
            /// 图片宽
            /// </summary>
            [DataMember(Name = "width")]
            public int ImageWidth { get; set; }

            /// <summary>
            /// 图片高
            /// </summary>
            [DataMember(Name = "height")]
            public int ImageHeight { get; set; }

            /// <summary>
            /// 图片类型
            /// </summary>
            [DataMember(Name = "type")]
            public ImageType ImageType { get; set; }

            /// <summary>
            /// 图片保存本地的路径
            /// </summary>
            [IgnoreDataMember]
            public string ImageSavePath { get; set; }

            public ImageInfo()
            {
            }

            /// <summary>
            /// This constructor leaves ImageType at its default, PNG, the enum member with value 0.
            /// </summary>
            public ImageInfo(int width, int height, string savePath)
            {
                ImageWidth = width;
                ImageHeight = height;
                ImageSavePath = savePath;
            }

            public ImageInfo(int width, int height, ImageType type, string savePath)
            {
                ImageWidth = width;
                ImageHeight = height;
                ImageType = type;
                ImageSavePath = savePath;
            }
        }

        /// <summary>
        /// 截屏路径
        /// </summary>
        [DataContract]
        private class Path
        {
            /// <summary>
            /// 图片在ftp服务器上的路径
            /// </summary>
            [DataMember(Name = "path")]
            public string ImageFtpPath { get; set; }
        }

        /// <summary>
        /// 截图类型
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum ImageType
        {
            /// <summary>
            /// With StringEnumConverter, Newtonsoft writes these as the names "PNG" and "JPG"
            /// rather than as 0 and 1.
            /// </summary>
            PNG,
            JPG
        }
    }

    
}
