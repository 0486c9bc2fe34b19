/*
 * Offers methods to send a byte array, read data and list port names; the port-name list comes
 * back as null.
 */
using System;
using System.Collections.Generic;

namespace Evtavo.Platform.Model.Dal.Helper
{
    public class ISerialPortHelper
    {
        public void SendData(byte[] byteList)
        {

        }

        public void GetData()
        {

        }

        public List<String> GetPortNames()
        {
            return null;
        }
    }
}
