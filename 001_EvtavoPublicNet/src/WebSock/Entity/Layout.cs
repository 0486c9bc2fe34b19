/*
 * Position and size, with all four values held as strings.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Layout
    {
        public string x;
        public string y;
        public string width;
        public string height;

    }
}
