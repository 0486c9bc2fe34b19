/*
 * Payload types. BetaData holds sequencing fields, an Arg and a body that starts as an empty
 * array, and Arg splits a packed 32-bit argument into its parts.
 */
using System;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Text;

namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    public class BetaData
    {
        public byte reserved;
        public int sequence;
        public byte pType;
        public Arg arg;
        public int sourceAdd = 0x00000000;
        public short what = 0x40;
        public byte[] body = new byte[] { };

        public BetaData()
        {
            this.arg = new Arg();
        }
    }


    public class Arg
    {
        public byte action;
        public byte type;
        public short param;

        /// <summary>
        /// Reverses the machine-order bytes, so on a little-endian machine 0x01020304 gives type
        /// 0x01 and action 0x02, and param is read from the bytes 03 04 as 0x0403.
        /// </summary>
        public Arg(int arg)
        {
            var bytes =  BitConverter.GetBytes(arg);
            Array.Reverse(bytes);
            this.action = bytes[1];
            this.type = bytes[0];
            this.param = BitConverter.ToInt16(bytes, 2);
        }

        public Arg() { }
    }

    public class ReturnData
    {
        public int result;
        public string detail;
    }
}
