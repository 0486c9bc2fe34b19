/*
 * Full description of one widget: identity, type, timing, layout, animations, sources, background,
 * stacking order and constraints. metadata is typed as object, so each reader must cast it to the
 * class it expects, and constraints is null until assigned.
 */
using System.Collections.Generic;

namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Widget
    {
        public int id;
        public int mid;
        public string name;
        public bool enable;
        public string type;
        public long duration;
        public int repeatCount;
        public DisplayRect layout;
        public DisplayRatio displayRatio;
        public Animation inAnimation;
        public Animation outAnimation;
        public string dataSource;
        public string originalDataSource;
        public string backgroundMusic;
        public string backgroundColor;
        public string backgroundDrawable;
        public int zOrder;
        public List<Constraint> constraints;
        public object metadata;
    }
}
