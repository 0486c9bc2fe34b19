/*
 * How content is scaled to its area; codes start at 1.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public enum DisplayRatio
    {
        FULL = 1,
        ORIGINAL_SIZE = 2,
        ORIGINAL_RATIO = 3,
        R16_9 = 4,
        R4_3 = 5,
        CUSTOM = 6 
    }

   
}
