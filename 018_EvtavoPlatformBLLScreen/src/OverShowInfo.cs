/*
 * Carries one media item's format details for display: the current frame rate, byte rate, codec,
 * size, suffix and resolution as strings, a matching set of old-prefixed strings, page and
 * pragramName names, actual and maximum window counts, and a list of error codes. The Visibility
 * flags let a WPF view show or hide each detail, and all of them except HiddenImage start
 * Collapsed.
 */
using System.Collections.Generic;
using System.Windows;

namespace Evtavo.Platform.BLL.Screen
{
    public class OverShowInfo
    {
        public int pageId { get; set; }
        
        public int uuid { get; set; }

        public string FPS { get; set; }

        public string byteRate { get; set; }

        public string codec { get; set; }

        public string height { get; set; }

        public string width { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until assigned, and readers must check it before
        /// enumerating.
        /// </summary>
        public List<int> overSpecErrorCode { get; set; }

        public string postfix { get; set; }

        public string mediaPath { get; set; }

        public string ShowPic { get; set; }

        public string Resolution { get; set; }

        public string mediaName { get; set; }

        public string oldFPS { get; set; }

        public string oldByteRate { get; set; }

        public string oldCodec { get; set; }

        public string oldHeight { get; set; }

        public string oldWidth { get; set; }

        public string oldPostfix { get; set; }

        public string oldResolution { get; set; }

        public string pageName { get; set; }

        public string pragramName { get; set; }

        public int actualWindowCount { get; set; }

        public int maxWindowCount { get; set; }

        /// <summary>
        /// With no initializer this starts at the enum's zero value, Visibility.Visible, so the
        /// image shows by default while every flag below starts hidden.
        /// </summary>
        public Visibility HiddenImage { get; set; }

        /// <summary>
        /// 是否隐藏视频编码格式的显示
        /// </summary>
        public Visibility HiddenVideoFormat { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// 是否隐藏视频码率的显示
        /// </summary>
        public Visibility HiddenBitRate { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// 是否隐藏视频帧率的显示
        /// </summary>
        public Visibility HiddenFrameRate { get; set; } = Visibility.Collapsed;


        public Visibility HiddenResolution { get; set; } = Visibility.Collapsed;

        public Visibility HiddenEncodingFormat { get; set; } = Visibility.Collapsed;

        public Visibility HiddenWindowsCount { get; set; } = Visibility.Collapsed;
    }
}
