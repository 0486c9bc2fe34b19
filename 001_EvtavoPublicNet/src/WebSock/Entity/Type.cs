/*
 * String names PAGE_SWITCH and SCROLL; inside this namespace, the name Type hides System.Type.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Type
    {
        public static string PAGE_SWITCH = "PAGE_SWITCH";
        public static string SCROLL = "SCROLL";
    }
}
