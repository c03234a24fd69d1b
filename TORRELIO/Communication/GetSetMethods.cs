/*
 * Converts between device byte layouts and the strings, numbers and flags the rest of the program
 * uses. Each Set method builds bytes to send and each Get method parses bytes received, and many
 * pairs undo each other, such as dates, times, temperatures, mode lists, circle bitmaps and
 * offsets. Multi-byte numbers are mostly written high byte first. The value 255, or the pair
 * 255,255, is the usual marker for an unset value and maps back to -1 or an empty string. Flag
 * bytes are handled as 8-character binary strings in which string index 7 is bit 0. The two login
 * codecs share a private helper that XORs each byte with a value derived from the current day of
 * the month.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace TORRELIO.Communication
{
    public static class GetSetMethods
    {
        /*
         * Set Methods
         */
        public static byte[] SetDate(string date)
        {
            // Expects a dot-separated string whose third field fits in 16 bits; that field is
            // written high byte first, followed by the second and then the first field as single
            // bytes. For example, "15.3.2021" gives [7,229,3,15] because 2021 = 7*256 + 229. Null
            // or empty input returns four zero bytes. Fewer than three fields, or a first or
            // second field above 255, throws.
            var setDate = new byte[4];
            if (!String.IsNullOrEmpty(date))
            {
                var splitDate = date.Split('.');
                var daysNumber = Convert.ToInt32(splitDate[2]);
                setDate[0] = (byte)(daysNumber / 256);
                setDate[1] = (byte)(daysNumber % 256);
                setDate[2] = Convert.ToByte(splitDate[1]);
                setDate[3] = Convert.ToByte(splitDate[0]);
            }
            return setDate;
        }

        /// <summary>
        /// Packs "HH:mm" into [hour, minute], so "08:30" gives [8,30]. Null, empty or colon-less
        /// input yields the unset marker [255,255]. GetTime has no check for that marker and
        /// renders it as "255:255".
        /// </summary>
        public static byte[] SetTime(string time)
        {
            var setTime = new byte[2];
            if (!String.IsNullOrEmpty(time) && time.Contains(':'))
            {
                var splitTime = time.Split(':');
                setTime[0] = Convert.ToByte(splitTime[0]);
                setTime[1] = Convert.ToByte(splitTime[1]);
            }
            else
            {
                setTime[0] = 255;
                setTime[1] = 255;
            }

            return setTime;
        }

        /// <summary>
        /// Uses a two-byte form in which a high byte of 255 marks a negative value and the low byte
        /// holds 256 + temp, so -5 gives [255,251]. Non-negative values are plain high and low
        /// bytes, so 300 gives [1,44]. GetIntTemp reverses both forms.
        /// </summary>
        public static byte[] SetIntTemp(int temp)
        {
            var setInt = new byte[2];
            if (temp < 0)
            {
                setInt[0] = 255;
                setInt[1] = (byte)(256 + temp);
            }
            else
            {
                setInt[0] = (byte)(temp / 256);
                setInt[1] = (byte)(temp % 256);
            }
            return setInt;
        }

        public static byte SetBool(bool value)
        {
            return Convert.ToByte(value);
        }

        public static byte[] SetIp(string ipAdress)
        {
            var splitIp = ipAdress.Split('.');
            var ip = new byte[splitIp.Length];
            for (var i = 0; i < ip.Length; i++)
            {
                ip[i] = Convert.ToByte(splitIp[i]);
            }
            return ip;
        }


        /// <summary>
        /// BitConverter returns the int in host order. On a little-endian host the first two bytes
        /// are the low 16 bits, and reversing them puts the high byte first, so 502 gives [1,246].
        /// Bits above the low 16 are dropped.
        /// </summary>
        public static byte[] SetPort(int port)
        {
            var bytes = BitConverter.GetBytes(port);
            var outByte = new byte[2];
            Array.Copy(bytes, outByte, 2);

            Array.Reverse(outByte);
            return outByte;
        }

        /// <summary>
        /// Parsing with the invariant culture makes the dot the decimal separator. The value is
        /// scaled by ten, truncated toward zero and stored as a signed 16-bit value, high byte
        /// first. For example, 21.5 gives 215, which is [0,215]. For -2.5 the value is -25: the
        /// shift yields 255 and the unchecked byte cast yields 231, and GetFloatTemp reads that
        /// pair back as -2.5.
        /// </summary>
        public static byte[] SetFloatTemp(string temp)
        {
            var bytes = new byte[2];
            var t = (int)((Convert.ToSingle(temp, CultureInfo.InvariantCulture)) * 10);
            bytes[0] = (byte)(t >> 8);
            bytes[1] = (byte)(t % 256);

            return bytes;
        }

        /// <summary>
        /// Pads with spaces to 13 characters and copies only the first 13 ASCII bytes into a
        /// 14-byte buffer. Longer names are therefore cut, and the last byte stays zero. GetName
        /// strips the trailing spaces again.
        /// </summary>
        public static byte[] SetName(string name)
        {
            name = name.PadRight(13, ' ');
            var byteName = Encoding.ASCII.GetBytes(name);
            var output = new byte[14];
            Array.Copy(byteName, output, 13);
            return output;
        }

        // mFlags

        /// <summary>
        /// Bit 1 of byte counted from the right, zero based
        /// </summary>
        public static byte SetActivelow(bool status, byte mflagy)
        {
            // Treats the byte as an 8-character binary string in which index 6 is bit 1 (value 2).
            // The bit is rewritten only when it differs from status, and the other bits are kept.
            // For example, 5 (00000101) with status true becomes 00000111, which is 7.
            var mflag = Convert.ToString(mflagy, 2);
            mflag = mflag.PadLeft(8, '0');

            if (mflag.Substring(6, 1).Equals("1") && !status)
            {
                mflag = mflag.Substring(0, 6) + "0" + mflag.Substring(7, 1);
            }
            else if (mflag.Substring(6, 1).Equals("0") & status)
            {
                mflag = mflag.Substring(0, 6) + "1" + mflag.Substring(7, 1);
            }

            return Convert.ToByte(mflag, 2);
        }

        /// <summary>
        /// Last right bit of byte, zero based
        /// </summary>
        public static byte SetHeatseason(bool status, byte mflagy)
        {
            // Uses the same string approach as SetActivelow, but index 7 here is bit 0 (value 1).
            // So 6 with status true becomes 7, and 7 with status false becomes 6.
            var mflag = Convert.ToString(mflagy, 2);
            mflag = mflag.PadLeft(8, '0');
            if (mflag.Substring(7, 1).Equals("1") && !status)
            {
                mflag = mflag.Substring(0, 7) + "0";
            }
            else if (mflag.Substring(7, 1).Equals("0") & status)
            {
                mflag = mflag.Substring(0, 7) + "1";
            }
            return Convert.ToByte(mflag, 2);
        }

        /// <summary>
        /// Bit 2 of byte counted from the right, zero based
        /// </summary>
        public static byte SetTypeheating(int status, byte mflagy)
        {
            // Index 5 of the binary string is bit 2 (value 4). Only status 0 clears the bit and
            // only status 1 sets it; any other status returns the byte unchanged.
            var mflag = Convert.ToString(mflagy, 2);
            mflag = mflag.PadLeft(8, '0');
            if (mflag.Substring(5, 1).Equals("1") && status == 0)
            {
                mflag = mflag.Substring(0, 5) + "0" + mflag.Substring(6, 2);
            }
            else if (mflag.Substring(5, 1).Equals("0") && status == 1)
            {
                mflag = mflag.Substring(0, 5) + "1" + mflag.Substring(6, 2);
            }
            return Convert.ToByte(mflag, 2);
        }

        /// <summary>
        /// Builds the whole flags byte using the bit positions the single-bit setters and getters
        /// use: typeHeating 1 sets bit 2, activeLow sets bit 1 and heatSeason sets bit 0, while the
        /// upper five bits stay zero. For example, activeLow true, heatSeason false and typeHeating
        /// 1 give 00000110, which is 6.
        /// </summary>
        public static byte SetMflags(bool activeLow, bool heatSeason, int typeHeating)
        {
            var mflags = "00000";
            mflags += typeHeating == 1 ? "1" : "0";
            mflags += activeLow ? "1" : "0";
            mflags += heatSeason ? "1" : "0";

            return Convert.ToByte(mflags, 2);
        }

        //outputstatus

        /// <summary>
        /// First right bit of byte
        /// </summary>
        public static byte SetOutput(int output, bool pwm)
        {
            // An output of 1 sets bit 0 and pwm sets bit 7 (string index 0); all other bits are
            // zero. So output 1 with pwm gives 10000001, which is 129. Any output value other than
            // 1 leaves bit 0 clear.
            var outputStatus = "00000000";
            if (output == 1)
            {
                outputStatus = outputStatus.Substring(0, 7) + "1";      
            }
            if (pwm)
            {
                outputStatus = "1" + outputStatus.Substring(1, 7);
            }
            return Convert.ToByte(outputStatus, 2);
        }
        /// <summary>
        /// Last left bit of byte
        /// </summary>
        public static byte SetPwm(bool pwm, int output)
        {
            // Produces the same byte as SetOutput, with the arguments in the other order, so
            // SetPwm(true, 1) also gives 129.
            var outputStatus = "00000000";
            if (output == 1)
            {
                outputStatus = outputStatus.Substring(0, 7) + "1";
            }
            if (pwm)
            {
                outputStatus = "1" + outputStatus.Substring(1, 7);
            }
            return Convert.ToByte(outputStatus, 2);
        }

        /// <summary>
        /// Maps -1 to the unset marker 255 and casts every other value to byte, keeping only its
        /// low 8 bits. The -1 entries are also overwritten in the caller's array, which holds 255
        /// in their place after the call.
        /// </summary>
        public static byte[] SetModes(int[] modes)
        {
            var output = new byte[modes.Length];
            for (var i = 0; i < modes.Length; i++)
            {
                if (modes[i] == -1)
                {
                    modes[i] = 255;
                }
                output[i] = (byte)modes[i];
            }
            return output;
        }

        /// <summary>
        /// Performs the same conversion as SetModes, including the change to the caller's array.
        /// GetEightModes reads the result back and turns 255 into -1.
        /// </summary>
        public static byte[] SetEightModes(int[] modes)
        {
            var output = new byte[modes.Length];
            for (var i = 0; i < modes.Length; i++)
            {
                if (modes[i] == -1)
                {
                    modes[i] = 255;
                }
                output[i] = (byte)modes[i];
            }
            return output;
        }

        /// <summary>
        /// Converts the modes as SetModes does and appends beginWeek as an extra final byte, so
        /// five modes yield six bytes. GetFiveModes reads only the first five.
        /// </summary>
        public static byte[] SetFiveModes(int[] modes, byte beginWeek)
        {
            var output = new byte[modes.Length + 1];
            for (var i = 0; i < modes.Length; i++)
            {
                if (modes[i] == -1)
                {
                    modes[i] = 255;
                }
                output[i] = (byte)modes[i];
            }
            output[output.Length - 1] = beginWeek;
            return output;
        }


        /// <summary>
        /// Works as SetFiveModes does, but the appended final byte is central. GetSevenModes reads
        /// back only the seven mode bytes.
        /// </summary>
        public static byte[] SetSevenModes(int[] modes, byte central)
        {
            var output = new byte[modes.Length + 1];
            for (var i = 0; i < modes.Length; i++)
            {
                if (modes[i] == -1)
                {
                    modes[i] = 255;
                }
                output[i] = (byte)modes[i];
            }
            output[output.Length - 1] = central;
            return output; 
        }

        /// <summary>
        /// Accepts only a five-character "HH:mm" string and stores minutes since midnight, high
        /// byte first. For example, "07:30" is 7*60 + 30 = 450, which gives [1,194]. Any other
        /// length yields [255,255], which GetModeTime turns back into an empty string. The
        /// separator character is not checked.
        /// </summary>
        public static byte[] SetModeTime(string time)
        {
            var output = new byte[2];
            if (time.Length == 5)
            {
                var hour = Convert.ToInt32(time.Substring(0, 2));
                var min = Convert.ToInt32(time.Substring(3, 2));
                var timeInSec = min + hour * 60;
                output[0] = (byte)(timeInSec / 256);
                output[1] = (byte)(timeInSec % 256);
            }
            else
            {
                output[0] = 255;
                output[1] = 255;
            }
            return output;

        }

        /// <summary>
        /// An empty string becomes [255,255]. Any other text must parse as a signed byte, -128 to
        /// 127, or Convert throws. The low byte holds its two's-complement value, and the high byte
        /// is 255 for negatives and 0 otherwise. For example, "-5" gives [255,251] and "22" gives
        /// [0,22].
        /// </summary>
        public static byte[] SetModeTemp(string temp)
        {
            var output = new byte[2];
            if (temp == "")
            {
                output[0] = 255;
                output[1] = 255;
            }
            else
            {
                if (temp.StartsWith("-"))
                {
                    output[0] = 255;
                }

                output[1] = (byte)Convert.ToSByte(temp);
            }
            return output;

        }

        /// <summary>
        /// Writes the SetDate layout followed by [hour, minute] as in SetTime, six bytes in all.
        /// Neither input has an empty-value fallback, so both must be well formed. GetDateTime
        /// reads bytes 2 and 3 back as month and day.
        /// </summary>
        public static byte[] SetUnitDateTime(string date, string time)
        {
            var output = new byte[6];

            var splitDate = date.Split('.');
            var daysNumber = Convert.ToInt32(splitDate[2]);
            output[0] = (byte)(daysNumber / 256);
            output[1] = (byte)(daysNumber % 256);
            output[2] = Convert.ToByte(splitDate[1]);
            output[3] = Convert.ToByte(splitDate[0]);

            var splitTime = time.Split(':');
            output[4] = Convert.ToByte(splitTime[0]);
            output[5] = Convert.ToByte(splitTime[1]);

            return output;
        }

        /// <summary>
        /// Prepends one character per circle, so circles[0] ends up as the rightmost bit. The
        /// string is then left-padded to 64 characters, with '1' when groupIndex is -1 and '0'
        /// otherwise, and cut into eight bytes with the first byte holding the highest bits. For
        /// example, true,false,true with groupIndex 0 gives seven zero bytes followed by 5.
        /// </summary>
        public static byte[] SetCirclesToGroup(int groupIndex, bool[] circles)
        {
            var output = new byte[8];
            var bits = "";

            foreach (var circle in circles)
            {
                if (circle)
                {
                    bits = "1" + bits;
                }
                else
                {
                    bits = "0" + bits;
                }
            }

            bits = bits.PadLeft(64, groupIndex == -1 ? '1' : '0');

            for (var i = 0; i < output.Length; i++)
            {
                output[i] = Convert.ToByte(bits.Substring(i * 8, 8), 2);
            }

            return output;
        }

        /// <summary>
        /// Pads with NUL characters rather than spaces, keeps the first 13 ASCII bytes and leaves
        /// the 14th byte zero. GetWebLogin removes the NULs again.
        /// </summary>
        public static byte[] SetWebLogin(string value)
        {
            value = value.PadRight(13, '\0');
            var byteName = Encoding.ASCII.GetBytes(value);
            var output = new byte[14];
            Array.Copy(byteName, output, 13);
            return output;
        }          

        /// <summary>
        /// Uses the same layout as SetWebLogin, but every byte, padding included, is XORed with the
        /// day-based value before the copy, so the padding bytes are not zero once sent. Only a
        /// GetWebLoginShiftXor call made on the same day of the month restores the text.
        /// </summary>
        public static byte[] SetWebLoginShiftXor(string value)
        {
            value = value.PadRight(13, '\0');
            var byteName = Encoding.ASCII.GetBytes(value);

            byteName = MakeShiftAndXor(byteName);
            var output = new byte[14];
            Array.Copy(byteName, output, 13);
            return output;
        }

        /// <summary>
        /// Removes the colons and reads each pair of hex digits as one byte, so "00:1A:2B:3C:4D:5E"
        /// gives six bytes. With an odd digit count the last digit is ignored, and non-hex
        /// characters throw.
        /// </summary>
        public static byte[] SetMac(string mac)
        {
            var value = mac.Replace(":", string.Empty);
            var output = new byte[value.Length / 2];
            for (var i = 0; i < output.Length; i++)
            {
                output[i] = Convert.ToByte(value.Substring(i * 2, 2), 16);
            }
            return output;
        }

        /// <summary>
        /// Scales by ten, truncates toward zero to a signed byte and sends its two's-complement
        /// bits. For example, -1.5 becomes -15 and is sent as 241, which GetOffset reads back as
        /// -1.5. Values round-trip within -12.8 to 12.7.
        /// </summary>
        public static byte SetOffset(float offset)
        {
            offset *= 10;
            sbyte tmp = (sbyte)offset;
            return (byte)tmp;
        }

        /// <summary>
        /// Scales by ten and truncates into an unsigned byte, so 12.5 is sent as 125. The round
        /// trip through GetMaxRotationTime holds for 0 to 25.5.
        /// </summary>
        public static byte SetMaxRotationTime(float maxRotationTime)
        {
            maxRotationTime *= 10;
            return (byte)maxRotationTime;
        }

        /// <summary>
        /// Shifts each value down by one and maps 0 to the unset marker 255. The results go into a
        /// new array, so the input is left as it was; for example, [0,1,5] becomes [255,0,4].
        /// </summary>
        public static byte[] SetSwitchingModules(byte[] bytes)
        {
            var temperaturesToSend = new byte[bytes.Length];

            for (var i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                {
                    temperaturesToSend[i] = 255;
                    continue;
                }

                temperaturesToSend[i] = (byte)(bytes[i] - 1);
            }

            return temperaturesToSend;
        }

        /// <summary>
        /// Maps -1 to 255; other values keep only their low 8 bits.
        /// </summary>
        public static byte SetPosition(int position)
        {
            if (position == -1)
            {
                position = 255;
            }
            
            return (byte)position;
        }

        /// <summary>
        /// Packs rotation into the high nibble and position into the low nibble, so rotation 3 with
        /// position 5 gives 0x35, which is 53. Neither value is masked, so each must be 0 to 15 for
        /// GetRsReqRotation and GetRsReqPos to read it back.
        /// </summary>
        public static byte SetPositionAndRotation(int rotation, int position)
        {
            return (byte) (rotation << 4 | position);
        }

        /// <summary>
        /// heat sets bit 0 and cool sets bit 1, so both together give 3. GetGlobalHeatKc and
        /// GetGlobalCoolKc test the same bits.
        /// </summary>
        public static byte SetGlobalKc(bool heat, bool cool)
        {
            byte returnByte = 0;

            if (heat)
            {
                returnByte = (byte)(returnByte | 0x01);
            }

            if (cool)
            {
                returnByte = (byte)(returnByte | 0x02);
            }

            return returnByte;
        }

        /// <summary>
        /// Sends true as 1 and false as 2. GetOutputTypeTogether treats only 1 as true.
        /// </summary>
        public static byte SetOutputTypetogether(bool outputTypeTogether)
        {
            return outputTypeTogether ? (byte)0x01 : (byte)0x02;
        }

        /*
         * Get Methods 
         */

        public static string GetDate(byte[] b)
        {
            // Reverses SetDate: the first two bytes form the third field, high byte first, and the
            // fields are joined with dots without zero padding. So [7,229,3,15] gives "15.3.2021".
            var daysString = b[0] * 256 + b[1];
            return (b[3] + "." + b[2] + "." + daysString);
        }

        /// <summary>
        /// Pads the hour and minute to two digits, so [8,5] gives "08:05". Values of 10 or more are
        /// printed unchanged.
        /// </summary>
        public static string GetTime(byte[] b)
        {
            string hoursString;
            string minutesString;

            if (b[0] == 0)
            {
                hoursString = "00";
            }
            else if (b[0] < 10)
            {
                hoursString = "0" + b[0];
            }
            else
            {
                hoursString = b[0].ToString(CultureInfo.InvariantCulture);
            }

            if (b[1] == 0)
            {
                minutesString = "00";
            }
            else if (b[1] < 10)
            {
                minutesString = "0" + b[1];
            }
            else
            {
                minutesString = b[1].ToString(CultureInfo.InvariantCulture);
            }

            return (hoursString + ":" + minutesString);
        }

        /// <summary>
        /// A high byte of 255 marks a negative value, which is read as the low byte minus 256, so
        /// [255,251] gives -5. Otherwise the result is high*256 + low. The round trip through a
        /// binary string and Convert leaves each byte's value unchanged.
        /// </summary>
        public static int GetIntTemp(byte[] b)
        {
            string getTemp;
            int temp;
            if (b[0] == 255)
            {
                getTemp = Convert.ToString(b[1], 2);
                temp = Convert.ToInt16(getTemp, 2) - 256;
            }
            else
            {
                getTemp = Convert.ToString(b[0], 2);
                temp = Convert.ToInt16(getTemp, 2) * 256;
                getTemp = Convert.ToString(b[1], 2);
                temp += Convert.ToInt16(getTemp, 2);
            }
            return temp;
        }

        public static string GetIp(byte[] b)
        {
            var ip = "";
            for (var i = 0; i < 4; i++)
            {
                switch (b[i].ToString(CultureInfo.InvariantCulture).Length)
                {
                    case 0:
                        ip += "000";
                        break;
                    case 1:
                        ip = ip + "00" + b[i];
                        break;
                    case 2:
                        ip = ip + "0" + b[i];
                        break;
                    default:
                        ip = ip + b[i];
                        break;
                }
                if (i < 3)
                {
                    ip += ".";
                }
            }
            return ip;
        }

        /// <summary>
        /// Swaps the two received bytes into a four-byte little-endian buffer whose upper bytes are
        /// zero. On a little-endian host this gives b[0]*256 + b[1], so [1,246] gives 502.
        /// </summary>
        public static int GetPort(byte[] b)
        {
            var bytes = new byte[4];
            bytes[0] = b[1];
            bytes[1] = b[0];
            bytes[2] = 0;
            bytes[3] = 0;
            return BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>
        /// Reads the two bytes, high first, as a signed 16-bit value and divides by ten. For
        /// example, [255,231] is -25, which gives -2.5.
        /// </summary>
        public static float GetFloatTemp(byte[] b)
        {
            var bytes = new byte[2];
            bytes[0] = b[1];
            bytes[1] = b[0];
            var temp = BitConverter.ToInt16(bytes, 0);
            return (float)temp / 10;
        }

        /// <summary>
        /// Returns true when the second byte is 241 to 255.
        /// </summary>
        public static bool GetOnlineRoomData(byte[] b)
        {
            return b[1] > 240;
        }

        /// <summary>
        /// Returns true for byte values 241 to 255.
        /// </summary>
        public static bool GetValidity(byte b)
        {
            return b > 240;
        }

        /// <summary>
        /// Drops the final byte, then resizes to 13 bytes, cutting or zero-filling as needed. A
        /// zero first byte means no name and returns an empty string. Otherwise the bytes are
        /// decoded as ASCII and trailing spaces are removed; any zero bytes inside stay in the
        /// string.
        /// </summary>
        public static string GetName(byte[] b)
        {
            var output = new byte[b.Length - 1];
            Array.Copy(b, 0, output, 0, (b.Length - 1));
            Array.Resize(ref output, 13);

            if (Array.IndexOf(output, (byte)0) == 0) return String.Empty;
            
            return Encoding.ASCII.GetString(output).TrimEnd(' ');
        }

        // mFlags

        public static bool GetActivelow(byte[] b)
        {
            // The array overloads of the flag getters read the flags from b[0]. Bit 1 (string
            // index 6) is the flag written by SetActivelow.
            var mflags = Convert.ToString(b[0], 2);
            mflags = mflags.PadLeft(8, '0');
            if (mflags.Substring(6, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same bit-1 test as the array overload, but to a single byte.
        /// </summary>
        public static bool GetActivelow(byte b)
        {
            var mflags = Convert.ToString(b, 2);
            mflags = mflags.PadLeft(8, '0');

            return mflags.Substring(6, 1).Equals("1");
        }

        /// <summary>
        /// Bit 0 (string index 7) is the flag written by SetHeatseason.
        /// </summary>
        public static bool GetHeatseason(byte b)
        {
            var mflags = Convert.ToString(b, 2);
            mflags = mflags.PadLeft(8, '0');

            return mflags.Substring(7, 1).Equals("1");
        }

        public static bool GetHeatseason(byte[] b)
        {
            var mflags = Convert.ToString(b[0], 2);
            mflags = mflags.PadLeft(8, '0');
            if (mflags.Substring(7, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Bit 2 (string index 5) is the heating type, returned as 1 or 0. The byte overload below
        /// does the same.
        /// </summary>
        public static byte GetTypeheating(byte[] b)
        {
            var mflags = Convert.ToString(b[0], 2);
            mflags = mflags.PadLeft(8, '0');
            if (mflags.Substring(5, 1).Equals("1"))
            {
                return 1;
            }
            return 0;
        }

        public static byte GetTypeheating(byte b)
        {
            var mflags = Convert.ToString(b, 2);
            mflags = mflags.PadLeft(8, '0');
            if (mflags.Substring(5, 1).Equals("1"))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// The array overloads for output status read b[1], not b[0]. Bit 0 is the flag written by
        /// SetOutput.
        /// </summary>
        public static byte GetOutput(byte[] b)
        {
            var output = Convert.ToString(b[1], 2);
            output = output.PadLeft(8, '0');
            if (output.Substring(7, 1).Equals("1"))
            {
                return 1;
            }
            return 0;
        }

        public static byte GetOutput(byte b)
        {
            var output = Convert.ToString(b, 2);
            output = output.PadLeft(8, '0');
            if (output.Substring(7, 1).Equals("1"))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Bit 7 (string index 0) of b[1] is the PWM flag.
        /// </summary>
        public static bool GetPwm(byte[] b)
        {
            var output = Convert.ToString(b[1], 2);
            output = output.PadLeft(8, '0');
            if (output.Substring(0, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        public static bool GetPwm(byte b)
        {
            var output = Convert.ToString(b, 2);
            output = output.PadLeft(8, '0');
            if (output.Substring(0, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the unset marker 255 to -1 and returns every other byte unchanged.
        /// </summary>
        public static int GetIndex(byte b)
        {
            return b != 255 ? b : -1;
        }
        
        /// <summary>
        /// Copies the first eight bytes into ints, with Array.Copy widening each byte, and maps
        /// each 255 to -1, which undoes SetEightModes. The input must hold at least eight bytes.
        /// </summary>
        public static int[] GetEightModes(byte[] b)
        {
            var output = new int[8];
            Array.Copy(b, 0, output, 0, 8);
            for (var i = 0; i < output.Length; i++)
            {
                if (output[i] == 255)
                {
                    output[i] = -1;
                }
            }
            return output;
        }

        /// <summary>
        /// Works as GetEightModes does for seven entries. Any byte after the seventh, such as the
        /// value SetSevenModes appends, is not read.
        /// </summary>
        public static int[] GetSevenModes(byte[] b)
        {
            var output = new int[7];
            Array.Copy(b, 0, output, 0, 7);
            for (var i = 0; i < output.Length; i++)
            {
                if (output[i] == 255)
                {
                    output[i] = -1;
                }
            }
            return output;
        }

        /// <summary>
        /// Works as GetEightModes does for five entries, leaving the beginWeek byte appended by
        /// SetFiveModes unread.
        /// </summary>
        public static int[] GetFiveModes(byte[] b)
        {
            var output = new int[5];
            Array.Copy(b, 0, output, 0, 5);
            for (var i = 0; i < output.Length; i++)
            {
                if (output[i] == 255)
                {
                    output[i] = -1;
                }
            }
            return output;
        }

        /// <summary>
        /// A high byte of 255 is the unset marker and returns an empty string. Otherwise the two
        /// bytes give minutes since midnight, which are split into hours and minutes and
        /// zero-padded. For example, [1,194] is 450 minutes, which gives "07:30".
        /// </summary>
        public static string GetModeTime(byte[] b)
        {
            if (b[0] == 255)
            {
                return "";
            }
            var getMinutes = b[0] * 256 + b[1];
            var hours = getMinutes / 60;
            var minutes = getMinutes % 60;
            string hoursString;
            string minutesString;
            if (hours < 10)
            {
                hoursString = "0" + hours;
            }
            else
            {
                hoursString = hours.ToString(CultureInfo.InvariantCulture);
            }

            if (minutes < 10)
            {
                minutesString = "0" + minutes;
            }
            else
            {
                minutesString = minutes.ToString(CultureInfo.InvariantCulture);
            }

            return (hoursString + ":" + minutesString);
        }

        /// <summary>
        /// Reads only the second byte, as a signed value, so [255,251] gives "-5". The unset marker
        /// [255,255] from SetModeTemp therefore comes back as "-1".
        /// </summary>
        public static string GetModeTemp(byte[] b)
        {
            return ((sbyte)b[1]).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the SetUnitDateTime layout: the year from the first two bytes, high first, then
        /// month, day, hour and minute, with seconds set to zero. Values outside DateTime's ranges
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime GetDateTime(byte[] b)
        {
            var year = b[0] * 256 + b[1];

            return new DateTime(year, b[2], b[3], b[4], b[5], 0);
        }

        /// <summary>
        /// Prepending each character reverses the whole 64-bit string, so output[i] is bit i
        /// counted from the low end of the last byte; output[0] is bit 0 of b[7]. This undoes
        /// SetCirclesToGroup, which writes circles[0] to that same bit.
        /// </summary>
        public static bool[] GetCirclesToGroup(byte[] b)
        {
            var output = new bool[64];
            var bits = "";

            for (var i = 0; i < 8; i++)
            {
                var t = Convert.ToString(b[i], 2);
                t = t.PadLeft(8, '0');
                for (var j = 0; j < t.Length; j++)
                {
                    bits = t.Substring(j, 1) + bits;
                }
            }

            for (var i = 0; i < output.Length; i++)
            {
                output[i] = bits.Substring(i, 1).Equals("1") ? true : false;
            }

            return output;
        }

        /// <summary>
        /// Returns the second byte, with 255 mapped to -1.
        /// </summary>
        public static int GetWtrMode(byte[] b)
        {
            return b[1] != 255 ? b[1] : -1;
        }

        /// <summary>
        /// Drops the final byte and fits the rest to 13 bytes. It then removes every zero byte, not
        /// only trailing ones, before decoding as ASCII.
        /// </summary>
        public static string GetWebLogin(byte[] b)
        {
            var output = new byte[b.Length - 1];
            Array.Copy(b, 0, output, 0, (b.Length - 1));
            Array.Resize(ref output, 13);
            output = output.Where(val => val != 0).ToArray();

            return Encoding.ASCII.GetString(output);
        }

        /// <summary>
        /// Applies the same day-based XOR as SetWebLoginShiftXor, which undoes it because XORing
        /// twice with the same value restores each byte. Zero bytes are then dropped, as in
        /// GetWebLogin.
        /// </summary>
        public static string GetWebLoginShiftXor(byte[] b)
        {
            var output = new byte[b.Length - 1];
            Array.Copy(b, 0, output, 0, (b.Length - 1));
            Array.Resize(ref output, 13);

            output = MakeShiftAndXor(output);
            output = output.Where(val => val != 0).ToArray();

            return Encoding.ASCII.GetString(output);
        }

        /// <summary>
        /// Formats the first six bytes as upper-case hex pairs joined by colons, such as
        /// "00:1A:2B:3C:4D:5E".
        /// </summary>
        public static string GetMac(byte[] b)
        {
            var output = new byte[6];
            Array.Copy(b, 0, output, 0, 6);
            return BitConverter.ToString(output).Replace("-", ":");
        }

        /// <summary>
        /// Reads the second byte as a signed value and divides by ten, so 241 is -15 and gives
        /// -1.5.
        /// </summary>
        public static float GetOffset(byte[] b)
        {
            return ((sbyte)b[1] / 10f);
        }

        /// <summary>
        /// Returns the second byte divided by ten, so 125 gives 12.5.
        /// </summary>
        public static float GetMaxRotationTime(byte[] b)
        {
            return (b[1] / 10f);
        }

        /// <summary>
        /// Returns the low nibble, so 53 (0x35) gives 5.
        /// </summary>
        public static byte GetRsReqPos(byte b)
        {
            return (byte)(b & 15);
        }

        /// <summary>
        /// Returns the high nibble shifted down, so 53 (0x35) gives 3.
        /// </summary>
        public static byte GetRsReqRotation(byte b)
        {
            return (byte)((b & 240) >> 4);
        }

        public static bool GetGlobalHeatKc(byte b)
        {
            return (b & 0x01) != 0;
        }

        public static bool GetGlobalCoolKc(byte b)
        {
            return (b & 0x02) != 0;
        }

        public static bool GetOutputTypeTogether(byte b)
        {
            return b == 0x01;
        }

        /// <summary>
        /// XORs every byte in place with the current day of the month shifted left by two. For
        /// example, on day 10 the value is 40 and 'A' (65) becomes 105. It returns the same array,
        /// so the caller's buffer is changed, and the clock is read again on every iteration.
        /// </summary>
        private static byte[] MakeShiftAndXor(byte[] array)
        {
            for (var i = 0; i < array.Length; i++)
            {
                var day = (byte)(DateTime.Now.Day << 2);
                array[i] = (byte)(array[i] ^ day);
            }

            return array;
        }
    }
}
