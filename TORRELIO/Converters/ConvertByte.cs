/*
 * Builds numbers and dates from separate byte or word values, and converts temperatures and byte
 * arrays to other forms, all through BitConverter. Results therefore follow the host's byte order;
 * the examples below assume a little-endian host. In each method OrderValue1 goes to the lowest
 * array index and is the least significant part.
 */
using System;
using System.Linq;
using System.Text;

namespace TORRELIO.Converters
{
    public static class ConvertByte
    {
        /// <summary>
        /// Keeps only the low byte of each ushort and reads the four bytes as a 32-bit float, with
        /// OrderValue1 as the least significant byte.
        /// </summary>
        public static float GetSingle(ushort OrderValue4, ushort OrderValue3, ushort OrderValue2, ushort OrderValue1)
        {
            float result = 0;
            try
            {
                byte[] lBytes = new byte[4];
                lBytes[3] = (byte)OrderValue4;
                lBytes[2] = (byte)OrderValue3;
                lBytes[1] = (byte)OrderValue2;
                lBytes[0] = (byte)OrderValue1;
                result = BitConverter.ToSingle(lBytes, 0);
            }
            catch
            {
                result = Single.NaN;
            }
            return result;
        }

        /// <summary>
        /// Puts the low byte first in the buffer, so the result is high*256 + low.
        /// </summary>
        public static UInt16 GetUInt16(byte highOrderValue, byte lowOrderValue)
        {
            byte[] bytes = new byte[2];
            bytes[0] = lowOrderValue;
            bytes[1] = highOrderValue;
            return BitConverter.ToUInt16(bytes, 0);
        }

        public static string ByteArrayToString(byte[] ba)
        {
            string hex = BitConverter.ToString(ba);
            return hex.Replace("-", " ");
        }

        /// <summary>
        /// Puts the low word's bytes first, so the result is high*65536 + low.
        /// </summary>
        public static UInt32 GetUInt32(UInt16 highOrderValue, UInt16 lowOrderValue)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(lowOrderValue).Concat(BitConverter.GetBytes(highOrderValue)).ToArray(), 0);
        }

        public static UInt32 GetUInt32(byte OrderValue4, byte OrderValue3, byte OrderValue2, byte OrderValue1)
        {
            byte[] lBytes = new byte[4];
            lBytes[3] = OrderValue4;
            lBytes[2] = OrderValue3;
            lBytes[1] = OrderValue2;
            lBytes[0] = OrderValue1;
            return BitConverter.ToUInt32(lBytes, 0);
        }

        public static DateTime ParseDateTimeUInt32(byte OrderValue4, byte OrderValue3, byte OrderValue2, byte OrderValue1)
        {
            // Counts seconds from midnight one day before the constructed date, so 86400 seconds
            // lands exactly on that date. UInt32.MaxValue is treated as no value and returns the
            // base date unchanged.
            var lDateTime = new DateTime(2000, 1, 1);
            lDateTime = lDateTime.AddDays(-1);
            UInt32 lTime = GetUInt32(OrderValue4, OrderValue3, OrderValue2, OrderValue1);
            if (lTime < UInt32.MaxValue)
                lDateTime = lDateTime.AddSeconds(lTime);
            return lDateTime;
        }


        // Convert float to byte[]
        public static byte[] TemperatureFloatToByteArray(float temperature)
        {

            // Works in tenths of a degree. Convert.ToInt16 rounds to the nearest integer, with
            // halfway values going to even, and throws OverflowException outside the Int16 range.
            // For example, 21.5 gives 215, returned as [215,0].
            temperature *= 10;

            Int16 value = Convert.ToInt16(temperature);

            return BitConverter.GetBytes(value);
        }
        // Convert byte[] to float
        public static float TemperatureByteArrayToFloat(byte OrderValue2, byte OrderValue1)
        {
            // Convert back from results

            byte[] convBytes = new byte[2];
            // OrderValue1 is the low byte, so (0, 215) reads back as 21.5.
            convBytes[1] = OrderValue2;
            convBytes[0] = OrderValue1;


            Int16 convValue = BitConverter.ToInt16(convBytes, 0);

            return convValue / 10f;

        }
    }
}
