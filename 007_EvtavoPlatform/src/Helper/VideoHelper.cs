/*
 * Produces a JPEG thumbnail for a video file and hands its path, or an empty string, to one or
 * more callbacks. A request first checks its input, then joins any pending or running job for the
 * same source file, or adds a new entry to the waiting list and calls Start. Start moves each
 * waiting entry into the running list and runs the work on a background task. That task names the
 * image after the file's MD5, reuses an existing image or extracts one through the video info and
 * converter helpers, and then calls Callback. Callback notifies every queued caller on the WPF
 * dispatcher, drops the running entry and calls Start again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evtavo.Platform.Global;
using Evtavo.Platform.LogFile;
using Evtavo.Platform.Helper.ThriftHelper;

namespace Evtavo.Platform.Helper
{
    public class VideoHelper
    {
        private static VideoHelper _instance;

        /// <summary>
        /// Source files that have been requested but not yet started, each mapped to the callbacks
        /// waiting for its thumbnail.
        /// </summary>
        private volatile Dictionary<string, List<Action<string>>> _waitRunningVideoList = new Dictionary<string, List<Action<string>>>();
        /// <summary>
        /// Source files whose background job is in progress. The stored list is the same object the
        /// job later passes to Callback, so a callback added here joins that job's result.
        /// </summary>
        private volatile Dictionary<string, List<Action<string>>> _runningVideoList = new Dictionary<string, List<Action<string>>>();
        /// <summary>
        /// Each accepted request replaces this value, and the background task reads its current
        /// value when it builds the image path.
        /// </summary>
        private string _thumbDir = ConfigFileManager.ConfigPath;
        private VideoHelper()
        {
        }
        public static VideoHelper GetInstance()
        {
            // Created on the first call and reused after that.
            return _instance ?? (_instance = new VideoHelper());
        }
        public void GetThumbImageAsync(string sourceFile, string thumbDir, Action<string> callback)
        {
            // Bad input is answered at once on the caller's thread with an empty string, and no
            // job is queued.
            if (string.IsNullOrWhiteSpace(sourceFile) || string.IsNullOrWhiteSpace(thumbDir) || !Directory.Exists(thumbDir))
            {
                callback.Invoke("");
                return;
            }
            _thumbDir = thumbDir;
            if (!File.Exists(sourceFile))
            {
                callback.Invoke("");
                return;
            }
            // A duplicate request only adds its callback, so a single extraction serves every
            // caller of the same file.
            if (_waitRunningVideoList.ContainsKey(sourceFile))
            {
                _waitRunningVideoList[sourceFile].Add(callback);
                return;
            }
            if (_runningVideoList.ContainsKey(sourceFile))
            {
                _runningVideoList[sourceFile].Add(callback);
                return;
            }
            _waitRunningVideoList.Add(sourceFile, new List<Action<string>> { callback });
            Start();
        }

        private void Start()
        {
            if (_waitRunningVideoList.Count == 0)
            {
                return;
            }
            // Iterates over a snapshot because GetThumbAsyncImpl removes entries from the waiting
            // dictionary during the loop.
            foreach (var waitTast in _waitRunningVideoList.ToList())
            {
                GetThumbAsyncImpl(waitTast.Key, waitTast.Value);
            }
        }

        private void GetThumbAsyncImpl(string sourceFile, List<Action<string>> actionList)
        {
            // Skips a file that is already being processed, so no file ever has two jobs.
            if (_runningVideoList.ContainsKey(sourceFile))
            {
                return;
            }
            // Moves the callback list itself from waiting to running, so the same list is kept
            // throughout.
            _runningVideoList.Add(sourceFile, actionList);
            _waitRunningVideoList.Remove(sourceFile);

            TaskAsyncHelper.RunAsync(() =>
            {
                try
                {
                var md5 = FileManager.GetMD5WithFilePath(sourceFile, true);
                // Naming the image by content hash makes files with the same content share one
                // thumbnail and lets an existing image act as a cache.
                var imagePath = _thumbDir + "\\" + md5 + ".jpg";
                if (File.Exists(imagePath))
                {
                    Callback(sourceFile, actionList, imagePath);
                    return;
                }

                var frame = DateTime.Now;
                TimeSpan videoLength;
                string duration, size, encode, bitRate;
                bool interlaced;
                Helper.ThriftHelper.FFmpegHelper.TrpGetVideoInfo(sourceFile, out duration, out size, out encode, out bitRate, out interlaced, 0);
                NvLogHelper.LogInfo(LogModuleType.PreviewLog, "preview parse video TrpGetVideoInfo use time" + DateTime.Now.Subtract(frame).TotalMilliseconds + "ms");
                // If the duration cannot be parsed, no image is made. Callback still runs, and it
                // sends an empty string when the image file is missing.
                if (!TimeSpan.TryParse(duration, out videoLength))
                {
                    NvLogHelper.LogInfo(LogModuleType.PreviewLog, "preview parse video TrpGetVideoInfo fail");
                    Callback(sourceFile, actionList, imagePath);
                    return;
                }

                if (!string.IsNullOrWhiteSpace(size))
                {
                    // A size such as "1920x1080" is passed as "1920*1080", together with the full
                    // video length as text.
                    new FormatConverter().ConvertImage(sourceFile, imagePath, videoLength.ToString(), size.Replace("x", "*"));
                }
                Callback(sourceFile, actionList, imagePath);
                }
                catch (Exception e)
                {
                    NvLogHelper.LogInfo(LogModuleType.PreviewLog, "preview parse video fail " + e.Message);
                    // Any failure still releases the waiting callbacks, each receiving an empty
                    // string.
                    Callback(sourceFile, actionList, "");
                }
            }, null, null);
        }

        private void Callback(string sourceFile, List<Action<string>> actionList, string imagePath)
        {
            // Callbacks and the bookkeeping below run on the WPF UI thread.
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
                NvLogHelper.LogDebug(LogModuleType.PreviewLog, $"convert {imagePath} {File.Exists(imagePath)}");
                foreach (var item in actionList)
                {
                    try
                    {
                        // The image file is checked again here, so callers get a path only if the
                        // image really exists.
                        item.Invoke(File.Exists(imagePath) ? imagePath : "");
                    }
                    catch (Exception e)
                    {
                        // One throwing callback is logged to the console and does not stop the
                        // remaining callbacks.
                        Console.WriteLine(e);
                    }
                }
                // The entry is removed before Start so that a later request for the same file
                // starts a fresh job.
                _runningVideoList.Remove(sourceFile);
                Start();
            });
        }
    }
}
