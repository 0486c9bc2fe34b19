/*
 * String names for the kinds of media content, covering pictures and video as well as clocks, RSS,
 * weather, borders, streams and HDMI input. They are const, so they can serve as case labels when
 * switching on a type string, where matching is case-sensitive.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class MediaType
    {
        public const string PICTURE = "PICTURE";
        public const string VIDEO = "VIDEO";
        public const string GIF = "GIF";
        public const string HTML = "HTML";
        public const string PLUGIN_H5 = "PLUGIN_H5";
        public const string RICH_TEXT = "RICH_TEXT";
        public const string ARCH_TEXT = "ARCH_TEXT";
        public const string ANALOG_CLOCK = "ANALOG_CLOCK";
        public const string DIGITAL_CLOCK = "DIGITAL_CLOCK";
        public const string SIMPLE_RSS = "SIMPLE_RSS";
        public const string SIMPLE_WEATHER = "SIMPLE_WEATHER";
        public const string BORDER = "BORDER";
        public const string STREAM_MEDIA = "STREAM_MEDIA";
        public const string HDMI = "HDMI";
        public const string PICTURE_GROUP = "PICTURE_GROUP";
    }
}
