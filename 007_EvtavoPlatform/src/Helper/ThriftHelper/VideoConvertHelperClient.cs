using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Helper.ThriftHelper
{
    /// <summary>
    /// Runs the video converter, ffmpeg (the one under VideoConverter beside the program, else the
    /// one on the PATH), one conversion at a time; killProcess stops the running one. The converter
    /// was once a service reached over Thrift on a port; the port arguments are no longer used.
    /// </summary>
    public class VideoConvertHelperClient
    {
        private static readonly VideoConvertHelperClient _instance = new VideoConvertHelperClient();
        private static readonly object _lock = new object();
        private static Process _converting;

        public static VideoConvertHelperClient GetInstance()
        {
            return _instance;
        }

        private static string ToolPath(string name)
        {
            string local = Path.Combine(ConfigFileManager.AppWorkPath, "VideoConverter", name + ".exe");
            return File.Exists(local) ? local : name;
        }

        /// <summary>
        /// Runs ffmpeg or ffprobe to its end and returns the exit code (-1 when it cannot start), with
        /// its standard output; each output line also goes to onLine.
        /// </summary>
        internal static int Run(string tool, string arguments, out string output, Action<string> onLine = null)
        {
            var text = new StringBuilder();
            output = "";
            try
            {
                using (var process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo(ToolPath(tool), arguments)
                    {
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true
                    };
                    process.OutputDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                        {
                            text.AppendLine(e.Data);
                            onLine?.Invoke(e.Data);
                        }
                    };
                    process.ErrorDataReceived += (sender, e) => { };
                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    if (tool == "ffmpeg")
                    {
                        lock (_lock) { _converting = process; }
                    }
                    process.WaitForExit();
                    lock (_lock) { if (_converting == process) _converting = null; }
                    output = text.ToString();
                    return process.ExitCode;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>Stops the running conversion; false when none runs.</summary>
        public static bool killProcess()
        {
            lock (_lock)
            {
                if (_converting == null)
                {
                    return false;
                }
                try
                {
                    _converting.Kill();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Saves one frame of the video as an image of the given size ("W*H"), taken startSeconds in,
        /// or half way when the video (videoLength, a TimeSpan string) is shorter than twice that.
        /// </summary>
        public bool ConvertImage(string sourceFile, string imgpath, string videoLength, string imageSize = "1920*1080",
            int startSeconds = 5, int port = 15500)
        {
            double at = startSeconds;
            if (TimeSpan.TryParse(videoLength, out TimeSpan length) && length.TotalSeconds < at * 2)
            {
                at = length.TotalSeconds / 2;
            }
            string size = string.IsNullOrWhiteSpace(imageSize) ? "" : " -s " + imageSize.Replace("*", "x");
            string args = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "-y -v error -ss {0:0.###} -i \"{1}\" -frames:v 1{2} \"{3}\"", at, sourceFile, size, imgpath);
            return Run("ffmpeg", args, out _) == 0 && File.Exists(imgpath);
        }
    }

    /// <summary>Makes a video's preview image; returns the image's path, or "" when none was made.</summary>
    public class FormatConverter
    {
        public string ConvertImage(string sourceFile, string imgpath, string videoLength, string imageSize = "1920*1080")
        {
            return VideoConvertHelperClient.GetInstance().ConvertImage(sourceFile, imgpath, videoLength, imageSize) ? imgpath : "";
        }

        /// <summary>Stops the conversion that is running (the editor closes while a video is converted).</summary>
        public void StopProcss()
        {
            VideoConvertHelperClient.killProcess();
        }
    }
}
