/*
 * Settings for one picture: id, source string, enable flag, duration, and entry and exit
 * animations.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class PictureMetadata
    {
        public int id;
        public string dataSource;
        public bool enable;
        public long duration;
        public Animation inAnimation;
        public Animation outAnimation;
    }
}
