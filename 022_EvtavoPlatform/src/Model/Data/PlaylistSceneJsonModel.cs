/*
 * Carries a single flag, IsLongScreen, describing a playlist scene's screen shape.
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.Data
{
    public class PlaylistSceneJsonModel
    {
        /// <summary>
        /// 长宽屏
        /// </summary>
        public bool IsLongScreen { get; set; }
    }
}
