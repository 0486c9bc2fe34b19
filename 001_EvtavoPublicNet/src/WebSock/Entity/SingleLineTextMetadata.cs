/*
 * Look of a single line of text: colors as strings, a font, and shadow enable, radius, offsets and
 * color.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class SingleLineTextMetadata
    {
        public string backgroundColor;
        public string textColor;
        public Font font;
        public bool shadowEnable;
        public int shadowRadius;
        public int shadowDx;
        public int shadowDy;
        public string shadowColor;
    }
}
