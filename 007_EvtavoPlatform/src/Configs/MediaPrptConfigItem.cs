/*
 * Pairs a MediaTypeEnum with an untyped payload. MediaData starts as a bare new object(), not
 * null, and nothing here keeps the payload consistent with MediaType.
 */
using Evtavo.Platform.Enums;

namespace Evtavo.Platform.Configs
{
    public class MediaPrptConfigItem
    {
        private MediaTypeEnum _mediaType;
        private object _mediaData;

        public MediaPrptConfigItem()
        {
            MediaData = new object();
        }

        public MediaTypeEnum MediaType
        {
            get { return _mediaType; }
            set { _mediaType = value; }
        }
        public object MediaData
        {
            get { return _mediaData; }
            set { _mediaData = value; }
        }       
    }
}
