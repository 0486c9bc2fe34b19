/*
 * Internal message form with a header of fixed-width integer fields, Int16 for the two-byte ones
 * and int for the four-byte ones, followed by a raw data byte array.
 */
using System;

namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    class Alpha
    {
        public Header header;
        public byte[] data;
        public class Header
        {
            public int flag;
            public int sequence;
            public Int16 type;
            public Int16 arg1;
            public int arg2;
            public int length;
            public Int16 reserved;
            public Int16 checksum;
            public int sourceAddr;
        }
    }
}
