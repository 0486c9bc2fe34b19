namespace Evtavo.Platform.Helper.ThriftHelper
{
    /// <summary>A conversion's progress report: Data is the percentage done.</summary>
    public class ResultModel
    {
        public string Data { get; set; }
    }

    /// <summary>A probe's outcome: Reslut is true when the target plays the video as it is.</summary>
    public class GetVideoDurationResModel
    {
        public bool Reslut { get; set; }
        /// <summary>As a TimeSpan string, e.g. "00:01:30.5000000".</summary>
        public string Duration { get; set; }
        /// <summary>"WxH", e.g. "1920x1080".</summary>
        public string VideoSize { get; set; }
        /// <summary>Bits per second.</summary>
        public string ByteRate { get; set; }
        public string FPS { get; set; }
        /// <summary>Larger than 1920x1080.</summary>
        public bool IsHD { get; set; }
    }

    /// <summary>A video's stream parameters; rate in kbit/s.</summary>
    public class VideoData
    {
        public int width;
        public int height;
        public float fps;
        public int rate;
        public string encoder;
        public string format;
        public En3566EncoderType type;

        public VideoData()
        {
        }

        public VideoData(VideoData data)
        {
            width = data.width;
            height = data.height;
            fps = data.fps;
            rate = data.rate;
            encoder = data.encoder;
            format = data.format;
            type = data.type;
        }
    }
}
