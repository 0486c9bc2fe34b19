/*
 * Converts between primitive values, byte arrays, hex text and JSON. The integer writers store
 * values little-endian into a caller's buffer at an offset. The hex helpers map each 4-bit nibble
 * through hexDigits. The JSON helpers use Json.NET, except ObjectfromJsonString, which uses
 * DataContractJsonSerializer. Every member is static, and the digit table is the only state.
 */
using Newtonsoft.Json;
using Nova.LCT.GigabitSystem.Log;
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Evtavo.Public.Util
{
    public static class XBitConverter
    {
        /// <summary>
        /// Lowercase digit table indexed by nibble value 0 to 15; both ToHexString overloads read
        /// it.
        /// </summary>
        public static char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
        /// <summary>
        /// Writes the low byte first: 0x1234 gives buffer[offset]=0x34 and buffer[offset+1]=0x12.
        /// The buffer needs two bytes of room from offset, or the indexing throws.
        /// </summary>
        public static void ShortToBytes(byte[] buffer, int offset, short value)
        {
            buffer[offset] = (byte)(value);
            buffer[offset + 1] = (byte)(value >> 8);
        }

        /// <summary>
        /// Same little-endian order over four bytes: 0x01020304 is written as 04 03 02 01, starting
        /// at offset.
        /// </summary>
        public static void IntToBytes(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value);
            buffer[offset + 1] = (byte)(value >> 8);
            buffer[offset + 2] = (byte)(value >> 16);
            buffer[offset + 3] = (byte)(value >> 24);
        }

        /// <summary>
        /// Each byte becomes two lowercase hex chars, high nibble first, so 0xAB gives "ab". The
        /// result is twice the array length, and an empty array gives an empty string.
        /// </summary>
        public static String ToHexString(byte[] b)
        {
            StringBuilder sb = new StringBuilder(b.Length * 2);
            for (int i = 0; i < b.Length; i++)
            {
                sb.Append(hexDigits[(b[i] & 0xf0) >> 4]);
                sb.Append(hexDigits[b[i] & 0x0f]);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Single-byte form of the same mapping; it always returns two chars, so 0x0F gives "0f".
        /// </summary>
        public static String ToHexString(byte b)
        {
            StringBuilder sb = new StringBuilder(2);
            sb.Append(hexDigits[(b & 0xf0) >> 4]);
            sb.Append(hexDigits[b & 0x0f]);
            return sb.ToString();
        }

        //对象转换Json
        public static string ObjectToJsonString(Object obj)
        {
            string input = null;
            try
            {
                // Json.NET failures reach the caller unchanged; the catch only rethrows.
                input = JsonConvert.SerializeObject(obj);
            }
            catch (Exception)
            {
                throw;
            }
            // The serialized text is encoded to UTF-8 and decoded back before it is returned.
            byte[] bytes = Encoding.UTF8.GetBytes(input);
            return Encoding.UTF8.GetString(bytes); 
        }
        //Json转换对象
        public static object ObjectfromJsonString(string jstring,Type objtype)
        {
            object objectobj;
            // Null or empty text returns null without creating a serializer. Otherwise the UTF-8
            // bytes are read by DataContractJsonSerializer for objtype, which follows
            // data-contract rules rather than Json.NET's.
            if (!string.IsNullOrEmpty(jstring))
            {
                using (MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jstring)))
                {
                    DataContractJsonSerializer dataContractJsonSerializer = new DataContractJsonSerializer(objtype);
                    objectobj = dataContractJsonSerializer.ReadObject(mStream);
                }
            }
            else
            {
                return null;
            }
            return objectobj;
        }

        /// <summary>
        /// Json Serialize.
        /// </summary>
        /// <typeparam name="T">The class type.</typeparam>
        /// <param name="jsonObject">The class object.</param>
        /// <returns></returns>
        public static string DataContractJsonSerialize<T>(T jsonObject)
        {
            string input = null;
            try
            {
                input = JsonConvert.SerializeObject(jsonObject);
            }
            catch (Exception ex)
            {
                // A serialization failure is logged through SystemLogCtrl and then rethrown to the
                // caller.
                SystemLogCtrl.Error("Json To Model" + ex.ToString());
                throw;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(input);
            return Encoding.UTF8.GetString(bytes);
        }
        /// <summary>
        /// Json Deserialize.
        /// </summary>
        /// <typeparam name="T">The class type.</typeparam>
        /// <param name="json">The json text.</param>
        /// <returns></returns>
        public static T DataContractJsonDeserialize<T>(string json)
        {
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(json);
                // Deserialization goes through Json.NET, and its exceptions reach the caller.
                return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }
        public static sbyte[] BytesToSBytes(byte[] buffer, int offset, int count)
        {
            // Returns null instead of throwing when the buffer is null or empty, count is not
            // positive, offset is negative, or offset+count runs past the end. Example: length 10,
            // offset 8 and count 3 fail because 3 > 10-8.
            if (buffer == null || buffer.Length == 0 || count <= 0 || count > buffer.Length || offset < 0 || count > buffer.Length - offset)
            {
                return null;
            }
            sbyte[] sbyteBuff = new sbyte[count];
            for (int i = 0; i < count; i++)
            {
                byte tempByte = buffer[i + offset];
                // Bytes above 0x7F map to their two's-complement value: 0xFF becomes 255-256 = -1,
                // and 0x80 becomes -128.
                if (tempByte > 0x7F)
                {
                    sbyteBuff[i] = (sbyte)(tempByte - 256);
                }
                else
                {
                    sbyteBuff[i] = (sbyte)tempByte;
                }
            }
            return sbyteBuff;
        } 
    }
}
