/*
 * Queues file commands for a terminal, identified by serial number, on its sysset session: delete
 * a file, check that it exists, or get its MD5. Results come back through callbacks. Each method
 * wraps the path in a FileUrl payload and builds an ObjectRequest. The request's success handler
 * turns the reply into a ResultInfo for the caller, and its error handler copies the error code
 * and description. The request is then added to the queue that SyssetSessionManager returns for
 * sn. If there is no queue, onError runs synchronously with code 18 and the method returns null;
 * otherwise it returns the queued request.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    public class FileHelper : IFileHelper
    {
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="fileUri"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        public IRequest DeleteFile(string sn, string fileUri, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // This one result object is shared by the success handler, the error handler and the
            // no-session path, so each of them fills in the same instance that the caller
            // receives.
            ResultInfo<object> result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn
            };

            FileUrl url = new FileUrl(fileUri);
            // The reply type is object, so any successful reply counts as a deletion. The leading
            // constructor arguments (2, 3, 0, 0) differ from the existence query (2, 5, 2) and the
            // MD5 query (2, 5, 1).
            ObjectRequest<FileUrl, object> request = new ObjectRequest<FileUrl, object>(2,
                3,
                0,
                0,
                url,
                (o, p1) =>
                {
                    // Success carries t as null; only obj and Sn echo the caller's input.
                    onSuccess?.Invoke(result);
                },
                (p0, p1) =>
                {
                    result.ErrorCode = (int)p1;
                    // A null description still reports the error code, with Description left
                    // unset.
                    if (p0 != null)
                    {
                        result.Description = p0.errorDiscription;
                    }
                    onError?.Invoke(result);
                });


            // The queue lookup runs after the request is built, so a request object exists even
            // when nothing is queued.
            var queue = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }

            result.Description = "DeleteFile() no session.";
            // Code 18 means no session; the callback fires before the method returns null.
            result.ErrorCode = 18;
            onError?.Invoke(result);
            return null;
        }

        /// <summary>
        /// 获取文件是否存在
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="fileUri"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        public IRequest GetFileExisted(string sn, string fileUri, Action<ResultInfo<FileExist>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // This starts as null; the error handler and the no-session path each assign a fresh
            // instance before invoking onError.
            ResultInfo<object> result = null;
            FileUrl url = new FileUrl(fileUri);
            ObjectRequest<FileUrl, FileExist> request = new ObjectRequest<FileUrl, FileExist>(2,
                5,
                2,
                0,
                url,
                (o, p1) =>
                {
                    // If the reply is not a FileExist, neither callback runs.
                    FileExist fEixt = o as FileExist;
                    if (fEixt != null)
                    {
                        ResultInfo<FileExist> fEixtResult = new ResultInfo<FileExist>()
                        {
                            t = fEixt,
                            obj = obj,
                            Sn = sn
                        };

                        onSuccess?.Invoke(fEixtResult);
                    }
                },
                (p0, p1) =>
                {
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = (int)p1
                    };

                    if (p0 != null)
                    {
                        result.Description = p0.errorDiscription;
                    }
                    onError?.Invoke(result);
                });


            var queue = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }

            result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetFileExisted() no session."
            };

            onError?.Invoke(result);
            return null;
        }

        /// <summary>
        /// 获取文件MD5值
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="fileUri"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <param name="obj"></param>
        public IRequest GetFileMD5(string sn, string fileUri, Action<ResultInfo<string>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = null;
            FileUrl url = new FileUrl(fileUri);
            ObjectRequest<FileUrl, Md5> request = new ObjectRequest<FileUrl, Md5>(2,
                5,
                1,
                0,
                url,
                (o, p1) =>
                {
                    // The Md5 wrapper is unwrapped, so the caller receives the bare md5 string as
                    // t.
                    Md5 md5 = o as Md5;
                    if (md5 != null)
                    {
                        ResultInfo<string> md5Result = new ResultInfo<string>()
                        {
                            t = md5.md5,
                            obj = obj,
                            Sn = sn
                        };

                        onSuccess?.Invoke(md5Result);
                    }
                },
                (p0, p1) =>
                {
                    result = new ResultInfo<object>()
                    {
                        t = null,
                        obj = obj,
                        Sn = sn,
                        ErrorCode = (int)p1
                    };

                    if (p0 != null)
                    {
                        result.Description = p0.errorDiscription;
                    }
                    onError?.Invoke(result);
                });


            var queue = SessionGroupManager.Instance.SyssetSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(request);
                return request;
            }
            result = new ResultInfo<object>()
            {
                t = null,
                obj = obj,
                Sn = sn,
                ErrorCode = 18,
                Description = "GetFileMD5() no session."
            };

            onError?.Invoke(result);
            return null;
        }
    }

    /// <summary>
    /// 文件路径
    /// </summary>
    class FileUrl
    {
        /// <summary>
        /// 文件路径
        /// </summary>
        public string url;

        /// <summary>
        /// Wraps the file path as the request payload object.
        /// </summary>
        public FileUrl(string url)
        {
            this.url = url;
        }
    }

    /// <summary>
    /// The reply type for the MD5 query; only its md5 string is passed on.
    /// </summary>
    class Md5
    {
        /// <summary>
        /// 文件md5值
        /// </summary>
        public string md5;

        public Md5(string md5)
        {
            this.md5 = md5;
        }
    }
}
