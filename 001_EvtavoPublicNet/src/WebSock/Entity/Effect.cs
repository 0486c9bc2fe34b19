/*
 * Animation effect made of a float speed and an AnimationType value.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Effect
    {
        public float speed;
        public AnimationType animation;
    }
}
