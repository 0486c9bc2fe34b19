/*
 * Holds a decoded response header with its payload and splits the packed 32-bit parameter: bits
 * 24–31 give the type, bits 16–23 the action and bits 0–15 the argument, so 0x02050007 yields type
 * 2, action 5, argument 7.
 */
namespace Evtavo.Public.Net.Tcp
{
    public class NetworkResponse
    {
        public readonly short What;
        public readonly byte Action;
        public readonly short Arg;

        public readonly byte[] Data;
        public readonly int DataLength;


        public NetworkResponse(short what, byte action, short arg, byte[] buffer, int dataLength)
        {
            this.What = what;
            this.Action = action;
            this.Arg = arg;
            this.Data = buffer;
            this.DataLength = dataLength;
        }

        public static byte ParseType(int value)
        {
            return (byte)((value >> 24) & 0xFF);
        }

        public static byte ParseAction(int value)
        {
            return (byte)((value >> 16) & 0xFF);
        }

        public static short ParseArgument(int value)
        {
            return (short)(value & 0xFFFF);
        }
    }
}
