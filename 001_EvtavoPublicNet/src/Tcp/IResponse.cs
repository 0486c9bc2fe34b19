/*
 * Callback delegate receiving a response text together with a numeric code.
 */
namespace Evtavo.Public.Net.Tcp
{
    public delegate void StringRequestResult(string text, int code);
}
