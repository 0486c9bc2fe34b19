using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Evtavo.Platform.Helper.ThriftHelper
{
    /// <summary>
    /// Video probe (ffprobe) and conversion (ffmpeg) for the playlists. The conversions run to their
    /// end on the caller's thread and report their percentage through the progress action.
    /// </summary>
    public static class FFmpegHelper
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>ffprobe's format and first video stream, or null when the file is no video.</summary>
        private static JToken Probe(string path, out JToken format)
        {
            format = null;
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path)
                || VideoConvertHelperClient.Run("ffprobe", "-v error -print_format json -show_format -show_streams \"" + path + "\"", out string json) != 0)
            {
                return null;
            }
            try
            {
                JObject probe = JObject.Parse(json);
                format = probe["format"];
                return probe["streams"]?.FirstOrDefault(s => (string)s["codec_type"] == "video");
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static double Number(JToken token)
        {
            string text = (string)token ?? "";
            string[] parts = text.Split('/');
            double.TryParse(parts[0], NumberStyles.Float, Invariant, out double value);
            if (parts.Length == 2 && double.TryParse(parts[1], NumberStyles.Float, Invariant, out double divisor))
            {
                value = divisor == 0 ? 0 : value / divisor;
            }
            return value;
        }

        /// <summary>
        /// Duration (a TimeSpan string), size ("WxH"), bit rate, frame rate and whether it is larger than
        /// 1920x1080; returns the video codec, or null when the file is no video.
        /// </summary>
        private static string ReadInfo(string videoPath, out string duration, out string videoSize, out string byteRate, out string fps, out bool isHD)
        {
            JToken video = Probe(videoPath, out JToken format);
            duration = videoSize = byteRate = fps = "";
            isHD = false;
            if (video == null)
            {
                return null;
            }
            int width = (int?)video["width"] ?? 0, height = (int?)video["height"] ?? 0;
            duration = TimeSpan.FromSeconds(Number(format?["duration"])).ToString();
            videoSize = width + "x" + height;
            byteRate = (string)format?["bit_rate"] ?? (string)video["bit_rate"] ?? "";
            fps = Number(video["avg_frame_rate"]).ToString("0.##", Invariant);
            isHD = width * height > 1920 * 1080;
            return (string)video["codec_name"];
        }

        /// <summary>True when the terminal plays the video as it is: H.264, or also H.265 for a target type other than 0.</summary>
        public static bool TrpGetVideoInfo(string videoPath, out string duration, out string videoSize, out string byteRate, out string fps, out bool isHD, int targetType = 0)
        {
            string codec = ReadInfo(videoPath, out duration, out videoSize, out byteRate, out fps, out isHD);
            return codec == "h264" || (targetType != 0 && codec == "hevc");
        }

        /// <summary>The stand-alone player plays whatever ffmpeg reads: true for any video.</summary>
        public static bool TrpGetVideoInfoVplayer(string videoPath, out string duration, out string videoSize, out string byteRate, out string fps, out bool isHD)
        {
            return ReadInfo(videoPath, out duration, out videoSize, out byteRate, out fps, out isHD) != null;
        }

        /// <summary>The video codec's name (e.g. "h264"); "" and false when the file is no video.</summary>
        public static bool TryGetVideoDecodeType(string videoPath, out string decodeType)
        {
            decodeType = Probe(videoPath, out _)?["codec_name"]?.ToString() ?? "";
            return decodeType != "";
        }

        /// <summary>Fills data with the video's size, frame rate, rate (kbit/s), codec, container and encoder type.</summary>
        public static void GetVideoData(string videoPath, ref VideoData data)
        {
            data = data ?? new VideoData();
            JToken video = Probe(videoPath, out JToken format);
            if (video == null)
            {
                data.type = En3566EncoderType.Other;
                return;
            }
            data.width = (int?)video["width"] ?? 0;
            data.height = (int?)video["height"] ?? 0;
            data.fps = (float)Number(video["avg_frame_rate"]);
            data.rate = (int)(Number(video["bit_rate"] ?? format?["bit_rate"]) / 1000);
            data.encoder = (string)video["codec_name"];
            data.format = (string)format?["format_name"];
            data.type = EncoderType(data.encoder);
        }

        private static En3566EncoderType EncoderType(string codec)
        {
            switch (codec)
            {
                case "mpeg1video": return En3566EncoderType.MPEG1;
                case "mpeg2video": return En3566EncoderType.MPEG2;
                case "mpeg4": return En3566EncoderType.MPEG_4;
                case "h264": return En3566EncoderType.H264_AVC;
                case "hevc": return En3566EncoderType.H265_HEVC;
                case "vp8": return En3566EncoderType.GOOGLEVP8;
                case "vp9": return En3566EncoderType.GOOGLEVP9;
                case "h263": return En3566EncoderType.H263;
                case "vc1": return En3566EncoderType.VC1;
                case "mjpeg": return En3566EncoderType.MJPEG;
                case "cavs": case "avs2": return En3566EncoderType.AVS;
                default: return En3566EncoderType.Other;
            }
        }

        private static string VideoEncoder(En3566EncoderType type)
        {
            switch (type)
            {
                case En3566EncoderType.H265_HEVC: return "libx265";
                case En3566EncoderType.MPEG_4: return "mpeg4";
                case En3566EncoderType.MPEG1: return "mpeg1video";
                case En3566EncoderType.MPEG2: return "mpeg2video";
                default: return "libx264";
            }
        }

        /// <summary>Re-encodes to the size, frame rate, rate and codec of data, audio as AAC; completed gets whether the output was made.</summary>
        public static void ConvertVideoFormat(string srcFilePath, string desFilePath, VideoData data, Action<ResultModel> progress, Action<bool> completed)
        {
            string args = string.Format(Invariant, "-c:v {0} -s {1}x{2} -r {3:0.###} -b:v {4}k", VideoEncoder(data.type), data.width, data.height, data.fps, data.rate);
            completed?.Invoke(Convert(srcFilePath, desFilePath, args, progress));
        }

        /// <summary>H.265; videoSize ("W*H") sets the output size.</summary>
        public static void VideoConverterToH265(string srcFilePath, string desFilePath, Action<ResultModel> progress, string videoSize = null, int itemType = 1, bool isLongScreen = false)
        {
            Convert(srcFilePath, desFilePath, "-c:v libx265" + Size(videoSize, false), progress);
        }

        /// <summary>H.264 at 20 frames/s and 1.2 Mbit/s.</summary>
        public static void VideoConverterToH264(string srcFilePath, string desFilePath, Action<ResultModel> progress, string videoSize = null, bool isLongScreen = false)
        {
            Convert(srcFilePath, desFilePath, "-c:v libx264 -r 20 -b:v 1200k" + Size(videoSize, false), progress);
        }

        /// <summary>H.264 at 30 frames/s and 3 Mbit/s, at most 1920x1080 (a long screen keeps its size).</summary>
        public static void VideoConverterToH264For1080(string srcFilePath, string desFilePath, Action<ResultModel> progress, string videoSize = null, bool isLongScreen = false)
        {
            Convert(srcFilePath, desFilePath, "-c:v libx264 -r 30 -b:v 3000k" + Size(videoSize, !isLongScreen), progress);
        }

        /// <summary>The A40's template: as VideoConverterToH264For1080.</summary>
        public static void VideoConverterToH264For1080ForA40(string srcFilePath, string desFilePath, Action<ResultModel> progress, string videoSize = null)
        {
            VideoConverterToH264For1080(srcFilePath, desFilePath, progress, videoSize);
        }

        private static string Size(string videoSize, bool fit1080)
        {
            if (!string.IsNullOrWhiteSpace(videoSize))
            {
                return " -s " + videoSize.Replace("*", "x");
            }
            return fit1080 ? " -vf \"scale='min(1920,iw)':'min(1080,ih)':force_original_aspect_ratio=decrease,scale=trunc(iw/2)*2:trunc(ih/2)*2\"" : "";
        }

        /// <summary>Runs ffmpeg with the video options, audio as AAC; reports the percentage done; true when the output exists.</summary>
        private static bool Convert(string srcFilePath, string desFilePath, string videoOptions, Action<ResultModel> progress)
        {
            double total = Number(Probe(srcFilePath, out JToken format) == null ? null : format?["duration"]);
            string args = "-y -v error -nostats -progress pipe:1 -i \"" + srcFilePath + "\" " + videoOptions + " -pix_fmt yuv420p -c:a aac \"" + desFilePath + "\"";
            int code = VideoConvertHelperClient.Run("ffmpeg", args, out _, line =>
            {
                if (progress != null && total > 0 && line.StartsWith("out_time_ms=") && long.TryParse(line.Substring(12), out long done))
                {
                    progress(new ResultModel { Data = Math.Min(100, (int)(done / 10000.0 / total)).ToString() });
                }
            });
            return code == 0 && File.Exists(desFilePath);
        }
    }
}
