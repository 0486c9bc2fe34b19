using Evtavo.Platform.Gateway;
using Evtavo.Platform.Helper;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtavo.Public.Net.Ftp
{
    public class HttpClientHelper
    {

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="path">文件下载的URL中API路径</param>
        /// <param name="ip">平台IP</param>
        /// <param name="port">平台端口号</param>
        /// <param name="token">令牌</param>
        /// <param name="localPath">本地保存的文件目录</param>
        /// <param name="romatePath">服务器文件目录</param>
        /// <param name="onSuccess">下载文件 成功 回调函数 (filePath,下载进度)</param>
        /// <param name="onError">下载文件 失败 回调函数 (错误原因,能区分是http错误码还是其他错误标记的int)</param>
        /// <param name="isCancel">true:下载文件中途中断</param>
        /// <returns></returns>
        public static Task<string> DownloadFile(string path, string ip, int port, string token, string localPath, string romatePath, Action<string, double> onSuccess, Action<object, int> onError, bool isCancel = false)
        {
            // A fresh source per call, so cancelling one transfer never affects another; with
            // isCancel true the token is already cancelled before the request starts.
            var source = new CancellationTokenSource();
            if (isCancel)
            {
                source.Cancel();
            }

            // The source is handed over and not disposed here, because the async download may
            // still be observing its token.
            return GatewayHttpRequest.HttpDownloadFileAsync(path, ip, port, token, localPath, romatePath, onSuccess, onError, source);
        }
        /// <summary>
        /// 上传文件（逐一上传）
        /// </summary>
        /// <param name="path">上传文件的URL中API路径</param>
        /// <param name="ip">平台IP</param>
        /// <param name="port">平台端口号</param>
        /// <param name="token">令牌</param>
        /// <param name="localPath">本地文件路径</param>
        /// <param name="targetPath">服务器文件目录</param>
        /// <param name="targetFileName">服务器文件名</param>
        /// <param name="onSuccess">上传文件 成功 回调函数</param>
        /// <param name="onError">上传文件 失败 回调函数 (错误原因,能区分是http错误码还是其他错误标记的int)</param>
        /// <param name="isCancel">true:上传文件中途中断</param>
        /// <param name="onTransferTransferred">进度委托(transferredBytes已传输文件大小,进度)</param>
        /// <returns></returns>
        public static Task<string> UploadOneFile2(string path, string ip, int port, string token, string localPath, string targetPath, string targetFileName, Action onSuccess, Action<object, int> onError, bool isCancel = false, Action<long, double> onTransferTransferred = null)
        {
            // Same rule as DownloadFile: isCancel true passes an already cancelled token into the
            // upload.
            var source = new CancellationTokenSource();
            if (isCancel)
            {
                source.Cancel();
            }
            return GatewayHttpRequest.HttpUploadOneFile2Async(path, ip, port, token, localPath, targetPath, targetFileName, onSuccess, onError, onTransferTransferred, source);
        }

        #region 获取文件MD5值(校验文件)
        /// <summary>
        /// 获取MD5
        /// </summary>
        /// <param name="filePath">目标:文件路径</param>
        /// <param name="onSuccess">成功时回调(返回:MD5)</param>
        /// <param name="onError">失败时回调(返回:错误编码,描述)</param>
        /// <param name="ip">平台IP</param>
        /// <param name="port">平台Port</param>
        /// <param name="token">平台Token</param>
        /// <returns></returns>
        public static void GetMD5(string filePath, Action<string> onSuccess, Action<int, string> onError, string ip = "", int port = 0, string token = "")
        {
            // The file is named by the "filePath" query parameter; the MD5 arrives as the success
            // payload and is passed on as text.
            GatewayHttpRequest.HttpGetRequestAsync("/terminal/tools/v1/file/download/quick/key", ip, port, token,
                    (o, errorCode) =>
                    {
                        onSuccess?.Invoke(o.ToString());
                    },
                    (description, errorCode) =>
                    {
                        // The callback arguments are reordered so callers receive (errorCode,
                        // description).
                        onError?.Invoke(errorCode, description.ToString());
                    },
                    "filePath", filePath);
        }

        /// <summary>
        /// 获取文件MD5并与给定值比较:0是一致,1是不一致,2获取MD5失败
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="md5Temp"></param>
        /// <returns></returns>
        public static int IsFileExsist(string filePath, string md5Temp, string ip, int port, string token)
        {
            // result starts at 2 (MD5 failed) and keeps that value if no callback runs before the
            // wait ends; flag counts how many callbacks have fired.
            int flag = 0, result = 2;
            GetMD5(filePath, (md5) =>
              {
                  // Plain string equality, so case or whitespace differences between the two MD5
                  // strings give 1 (mismatch).
                  result = md5 == md5Temp ? 0 : 1; flag += 1;
              },
                (errorCode, description) =>
                {
                    flag += 1;
                }, ip, port, token);
            // Blocks the calling thread until flag reaches 1 or the wait gives up, using the 200
            // and 100 arguments; do not call this on a thread the callbacks depend on.
            WaitForFlag.WaitForSomeFlag(1, ref flag, 200, 100);
            return result;
        }
        #endregion
    }
}
