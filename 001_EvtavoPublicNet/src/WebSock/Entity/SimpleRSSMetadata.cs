/*
 * Settings for an RSS feed: the update period, which parts of an item to show, text attributes,
 * and a nested display style that combines a type string with page-switch and scroll attributes.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class SimpleRSSMetadata
    {
        public long updatePeriod;
        public bool titleEnable;
        public bool pubTimeEnable;
        public bool bodyEnable;
        public bool bodyImageEnable;
        public TextAttribute textAttributes;
        public DisplayStyle displayStyle;

        public class DisplayStyle
        {
            public string type;
            public PageSwitchAttribute pageSwitchAttributes;
            public ScrollAttribute scrollAttributes;
        }
    }
}
