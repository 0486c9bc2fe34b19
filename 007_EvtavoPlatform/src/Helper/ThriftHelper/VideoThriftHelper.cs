/*
 * Gives callers one object for video work: probing a file for duration, size, byte rate, frame
 * rate and an HD flag, running several preset conversion methods, and extracting images from a
 * video. Probing and conversion go to static FFmpegHelper methods. Image extraction and
 * killProcess go through VideoConvertHelperClient. Conversions report back through
 * ResultModelAction, so that property should be set before a conversion is started.
 */
using System;

namespace Evtavo.Platform.Helper.ThriftHelper {
    /// <summary>
    ///     客户端调用
    /// </summary>
    public class VideoThriftHelper {
        private static Action<ResultModel> ErrorDataAction;

        /// <summary>
        ///     接收转换结果反馈信息
        /// </summary>
        public Action<ResultModel> ResultModelAction { get; set; }

        public VideoThriftHelper(int port = 15500) {
        }

        public GetVideoDurationResModel TryPlayDuration(string videoPath, int targetType = 0) {
            string videoSize;
            string duration;
            string byteRate;
            string fps;
            bool isHD;
            // TrpGetVideoInfo fills the five out variables, and they are copied together with its
            // return value into the result model; targetType is passed through unchanged.
            var reslut = FFmpegHelper.TrpGetVideoInfo(videoPath, out duration, out videoSize, out byteRate, out fps,
                out isHD, targetType);
            return new GetVideoDurationResModel {
                Duration = duration,
                IsHD = isHD,
                Reslut = reslut,
                VideoSize = videoSize,
                ByteRate = byteRate,
                FPS = fps
            };
        }

        /// <summary>
        /// Works like TryPlayDuration but calls the Vplayer probe, which takes no targetType.
        /// </summary>
        public GetVideoDurationResModel TryPlayDurationVplayer(string videoPath) {
            string videoSize;
            string duration;
            string byteRate;
            string fps;
            bool isHD;
            var reslut = FFmpegHelper.TrpGetVideoInfoVplayer(videoPath, out duration, out videoSize, out byteRate,
                out fps, out isHD);
            return new GetVideoDurationResModel {
                Duration = duration,
                IsHD = isHD,
                Reslut = reslut,
                VideoSize = videoSize,
                ByteRate = byteRate,
                FPS = fps
            };
        }

        public bool killProcess() {
            return VideoConvertHelperClient.killProcess();
        }

        /// <summary>
        ///     转换视频格式为H265
        /// </summary>
        public void VideoConverterToH265(string srcFilePath, string desFilePath, string videoSize = null, int itemType = 1, bool isLongScreen = false) {
            // The delegate currently held in ResultModelAction is passed as a value, so
            // reassigning the property after this call does not change where this conversion
            // reports.
            FFmpegHelper.VideoConverterToH265(srcFilePath, desFilePath, ResultModelAction, videoSize, itemType, isLongScreen);
        }

        /// <summary>
        ///     转换视频格式为h.264，音频格式为aac ，视频帧数为 20
        ///     码率1.3
        ///     时长60分钟以内
        ///     比特率1200000
        /// </summary>
        public void VideoConverterToH264(string srcFilePath, string desFilePath, string videoSize = null, bool isLongScreen = false) {
            FFmpegHelper.VideoConverterToH264(srcFilePath, desFilePath, ResultModelAction, videoSize, isLongScreen);
        }


        /// <summary>
        ///     转换视频格式为h.264，音频格式为aac ，视频帧数为 30
        ///     码率3
        ///     时长60分钟以内
        ///     比特率1200000
        /// </summary>
        public void VideoConverterToH264For1080(string srcFilePath, string desFilePath, string videoSize = null, bool isLongScreen = false) {
            FFmpegHelper.VideoConverterToH264For1080(srcFilePath, desFilePath, ResultModelAction, videoSize, isLongScreen);
        }

        /// <summary>
        ///     A40视频转换模板
        ///     帧数为 30
        ///     码率3
        ///     时长60分钟以内
        ///     比特率1200000
        /// </summary>
        public void VideoConverterToH264For1080ForA40(string srcFilePath, string desFilePath, string videoSize = null) {
            FFmpegHelper.VideoConverterToH264For1080ForA40(srcFilePath, desFilePath, ResultModelAction, videoSize);
        }

        /// <summary>
        ///     视频转换为png图片
        /// </summary>
        public void VideoConverterToH264(string sourceFile, string imgpath, string videoLength,
            string imageSize = "1920*1080", int startSeconds = 5) {
            // Despite sharing the H264 method name, this overload takes image arguments and
            // forwards to ConvertImage with the port fixed at 15500; call ConvertImage to choose
            // another port.
            VideoConvertHelperClient.GetInstance().ConvertImage(sourceFile, imgpath, videoLength,
                imageSize, startSeconds, 15500);
        }

        public void ConvertImage(string sourceFile, string imgpath, string videoLength, string imageSize = "1920*1080",
            int startSeconds = 5, int port = 15500) {
            VideoConvertHelperClient.GetInstance().ConvertImage(sourceFile, imgpath, videoLength,
                imageSize, startSeconds, port);
        }

        public void ViedoConvertCommon(string sourceFile, string destFile, VideoData data) {
            // Conversion settings come from data, results go to ResultModelAction, and null is
            // passed as the final argument.
            FFmpegHelper.ConvertVideoFormat(sourceFile, destFile, data, ResultModelAction, null);
        }
    }
}
