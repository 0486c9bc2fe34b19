/*
 * A text string with an enable flag and its attributes.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Text
    {
        public bool enable;
        public string text;
        public TextAttribute textAttribute;
    }
}
