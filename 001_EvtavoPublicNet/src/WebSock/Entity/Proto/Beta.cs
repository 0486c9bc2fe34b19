/*
 * Message in three parts: a prefix with a flag and lengths, a header with type, source and
 * destination, and a BetaData payload. All three parts are null until assigned.
 */
namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public class Beta
    {
        public class Prefix
        {
            public short flag;
            public int totalLength;
            public short headerLength;
        }
        public class Header
        {
            public byte headerType;
            public int destination;
            public int source;
            public short type;
        }

        public Prefix prefix;
        public Header header;
        public BetaData data;
    }
}
