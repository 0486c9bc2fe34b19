/*
 * Media type for a group of widgets that adds its own identity, timing, layout, animations,
 * background, border, stacking order and contents to AbstractMedia.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class WidgetGroup : AbstractMedia
    {
        public int id;
        public string name;
        public long duration;
        public int repeatCount;
        public Layout layout;
        public Animation inAnimation;
        public Animation outAnimation;
        public string backgroundMusic;
        public string backgroundColor;
        public string backgroundDrawable;
        public Border border;
        public int zOrder;
        public Content contents;
    }
}
