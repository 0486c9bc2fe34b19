/*
 * Item selection orders; the codes run from 0 to 6 without gaps.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    internal enum PickPolicy
    {
        ORDER = 0,
        ORDER_N = 1,
        ORDER_ONE_ANOTHER_N = 2,
        RANDOM_ORDER = 3,
        RANDOM_ORDER_N = 4,
        RANDOM = 5,
        RANDOM_N = 6,
    }
}
