using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Evtavo.Public.Net.Common
{
    /// <summary>
    /// Helpers of the terminal packet protocol (TCP and UDP share the 24-byte header).
    /// Header, little-endian: 0 flag 0x4E4F5641 (int), 4 sequence (int), 8 type (short: 'RQ' 0x5251,
    /// 'PO' 0x504F, 'RP' 0x5250), 10 what (short), 12 arg (int), 16 body length (int), 20 body
    /// checksum (short, UDP only, else 0), 22 header checksum (short) over bytes 0..21.
    /// </summary>
    public static class Misc
    {
        /// <summary>
        /// The packet flag at offset 0, written by XBitConverter.IntToBytes (bytes 41 56 4F 4E).
        /// </summary>
        public const int PACKET_FLAG = 1313822273;

        /// <summary>
        /// The protocol checksum: the unsigned bytes buffer[offset .. offset+count) summed and kept to
        /// 16 bits (unchecked), as a short. Header: CheckSum(packet, 0, 22); body: CheckSum(packet, 24, len).
        /// </summary>
        public static short CheckSum(byte[] buffer, int offset, int count)
        {
            int sum = 0;
            for (int i = offset; i < offset + count; i++)
            {
                sum += buffer[i];
            }
            return unchecked((short)sum);
        }

        /// <summary>
        /// True when the datagram holds at least a header and starts with the packet flag.
        /// </summary>
        public static bool IsFlagValid(byte[] buffer)
        {
            return buffer != null && buffer.Length >= 24 && System.BitConverter.ToInt32(buffer, 0) == PACKET_FLAG;
        }

        /// <summary>
        /// Adds the IPv4 unicast address of every interface that is not down (loopback included, so a
        /// terminal on this machine is found too) and returns how many were added.
        /// </summary>
        public static int GetAvaliableIPv4Address(List<string> ipList)
        {
            int count = 0;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Down)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation info in ni.GetIPProperties().UnicastAddresses)
                {
                    if (info.Address.AddressFamily == AddressFamily.InterNetwork && !ipList.Contains(info.Address.ToString()))
                    {
                        ipList.Add(info.Address.ToString());
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
