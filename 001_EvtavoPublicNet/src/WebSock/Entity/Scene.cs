/*
 * Plain settings for a scene: identity, type and rule strings, duration and repeat count,
 * background, constraints, its page and an item source id.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Scene
    {
        public int id;
        public string name;
        public bool enable;
        public string type;
        public string rule;
        public long duration;
        public int repeatCount;
        public string backgroundColor;
        public string backgroundDrawable;
        public string backgroundMusic;
        public Constraint constraints;
        public Page page;
        public string itemSourceId;
    }
}
