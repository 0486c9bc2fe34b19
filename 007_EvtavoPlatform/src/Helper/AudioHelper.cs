using System;
using System.Globalization;
using Evtavo.Platform.Helper.ThriftHelper;
using Newtonsoft.Json.Linq;

namespace Evtavo.Platform.Helper
{
    /// <summary>
    /// Audio file facts read with ffprobe (the converter's tools folder, as FFmpegHelper uses).
    /// </summary>
    public class AudioHelper
    {
        /// <summary>The play length of an audio file; zero when ffprobe cannot read it.</summary>
        public TimeSpan GetMP3DurationByffmpeg(string filePath)
        {
            if (VideoConvertHelperClient.Run("ffprobe", "-v error -print_format json -show_format \"" + filePath + "\"", out string json) != 0)
                return TimeSpan.Zero;
            double.TryParse((string)JObject.Parse(json)["format"]?["duration"], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds);
            return TimeSpan.FromSeconds(seconds);
        }
    }

    public static class AudioHelperExtension
    {
        /// <summary>Whole milliseconds of a duration, as the widgets store it.</summary>
        public static int ConverteToMillSecond(this TimeSpan duration)
        {
            return (int)duration.TotalMilliseconds;
        }
    }
}
