/*
 * Placement of a widget container within a player, task, layer and page, with its stacking order,
 * rectangle, background and a sync flag.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class WidgetContainer
    {
        public int playerId;
        public int taskId;
        public int layer;
        public int pageId;
        public int containerId;
        public int zOrder;
        public DisplayRect displayRect;
        public string backgroundColor;
        public bool isSync;
    }
}
