using System.Linq;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Source.Data
{
    /// <summary>
    /// The remembered defaults of each media type (ConfigFileManager.MediaDateConfigFile): the
    /// media classes' UpdateConfigValue puts a copy of the changed metadata into the widget kept
    /// for that type by WidgetData.UpdateConfigValue.
    /// </summary>
    public static class MediaConfigValue
    {
        public static void SetMetadata(MediaTypeEnum mediaType, object metadata)
        {
            var item = ConfigFileManager.MediaDateConfigFile?.MediaDateConfig?.FirstOrDefault(x => x.MediaType == mediaType);
            var widget = item?.MediaData as WidgetData;
            if (widget != null)
            {
                widget.metadata = Newtonsoft.Json.JsonConvert.DeserializeObject(JsonConvert.iJsonConvert.SerializeObject(metadata), metadata.GetType());
            }
        }
    }
}
