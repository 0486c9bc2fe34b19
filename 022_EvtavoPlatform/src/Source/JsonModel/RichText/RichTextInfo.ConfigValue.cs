/*
 * Stores a JSON round-tripped copy of this info as the RICH_TEXT type's remembered defaults.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Source.Data;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    public partial class RichTextInfo
    {
        private void UpdateConfigValue()
        {
            MediaConfigValue.SetMetadata(MediaTypeEnum.RICH_TEXT, this);
        }
    }
}
