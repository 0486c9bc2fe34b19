/*
 * Passes this video item to MediaConfigValue.SetMetadata as the metadata for the VIDEO type.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Source.Data;

namespace Evtavo.Platform.Model.JsonModel
{
    public partial class VideoMediaData
    {
        private void UpdateConfigValue()
        {
            MediaConfigValue.SetMetadata(MediaTypeEnum.VIDEO, this);
        }
    }
}
