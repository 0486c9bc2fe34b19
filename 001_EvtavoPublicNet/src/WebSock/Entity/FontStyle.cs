/*
 * Font weight and slant codes; BOLD is zero, not NORMAL.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    internal enum FontStyle
    {
        BOLD = 0,
        NORMAL = 1,
        ITALIC = 2,
        BOLD_ITALIC = 3,
    }
}
