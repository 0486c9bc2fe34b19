/*
 * Exposes a static entry point that takes playlist data for conversion and returns nothing.
 */
using Evtavo.Platform.Source.Data;

namespace Evtavo.Platform.Source.Bll.Convert
{
    public static class ConvertFoldToNormal
    {

        public static void ConvertToNormal(PlayListData foldPlaylistData)
        {
        }
    }
}
