/*
 * UpdateConfigValue hands this instance to MediaConfigValue.SetMetadata under
 * MediaTypeEnum.STREAM_MEDIA; being private, only SteamMediaData's own code calls it.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Source.Data;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    public partial class SteamMediaData
    {
        private void UpdateConfigValue()
        {
            MediaConfigValue.SetMetadata(MediaTypeEnum.STREAM_MEDIA, this);
        }
    }
}
