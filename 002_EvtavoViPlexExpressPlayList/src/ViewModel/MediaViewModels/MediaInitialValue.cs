using System.Linq;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.Data;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels
{
    /// <summary>
    /// 媒体初始值：a new widget starts with what the user last set on a widget of its type (kept by
    /// WidgetData.UpdateConfigValue in the media settings file): duration, repeat count and animations.
    /// </summary>
    public static class MediaInitialValue
    {
        public static void SetMediaInitialValue(ref WidgetData widget)
        {
            string type = widget.type;
            var last = ConfigFileManager.MediaDateConfigFile.MediaDateConfig?
                .FirstOrDefault(x => x.MediaType.ToString() == type)?.MediaData as WidgetData;
            if (last == null)
                return;
            widget.duration = last.duration;
            widget.repeatCount = last.repeatCount;
            if (last.inAnimation != null)
                widget.inAnimation = last.inAnimation;
            if (last.outAnimation != null)
                widget.outAnimation = last.outAnimation;
        }
    }
}
