/*
 * Decodes fields from raw controller payloads received over TCP. Each static method takes one
 * payload array and reads fixed offsets: it either converts a byte directly (nonzero to true,
 * signed reinterpretation, division by ten, nibble split) or hands a slice to a GetSetMethods
 * helper. No state is kept, so the methods can be called in any order and any number of times on
 * the same array. The caller must pass the payload kind a method expects, because offsets only
 * mean something within that kind. Direct indexing throws IndexOutOfRangeException on a short
 * array, while the Skip/Take slices just come back shorter or empty.
 */
using System;
using System.Linq;

namespace TORRELIO.Communication
{
    /// <summary>
    /// Name prefixes group the decoders by payload kind. Room and group records share offsets, for
    /// example the active flag at 15 and the week start at 47.
    /// </summary>
    public static class ParseTcpPacket
    {

        /// <summary>
        /// Skip(4).Take(b.Length - 4) is the whole tail from offset 4, and the same pattern means
        /// the same everywhere below. If the array is shorter than 4, Skip yields nothing and the
        /// negative Take count also yields nothing, so the helper gets an empty array and this
        /// method does not throw.
        /// </summary>
        public static string GetLowStartDate(byte[] b)
        {
            return GetSetMethods.GetDate(b.Skip(4).Take(b.Length - 4).ToArray());
        }

        /// <summary>
        /// The start date is at 4 and the start time at 8, followed by the end date at 10 and the
        /// end time at 14. Each date therefore spans four bytes and the start time two.
        /// </summary>
        public static string GetLowStartTime(byte[] b)
        {
            return GetSetMethods.GetTime(b.Skip(8).Take(b.Length - 8).ToArray());
        }

        public static string GetLowEndDate(byte[] b)
        {
            return GetSetMethods.GetDate(b.Skip(10).Take(b.Length - 10).ToArray());
        }

        public static string GetLowEndTime(byte[] b)
        {
            return GetSetMethods.GetTime(b.Skip(14).Take(b.Length - 14).ToArray());
        }

        /// <summary>
        /// The temperature tail starts at offset 2, so bytes 2 and 3 come before the start date.
        /// </summary>
        public static int GetLowTemp(byte[] b)
        {
            return GetSetMethods.GetIntTemp(b.Skip(2).Take(b.Length - 2).ToArray());
        }

        /// <summary>
        /// Convert.ToBoolean on a byte is true for any nonzero value, not only 1, and every
        /// ToBoolean decoder here follows that rule.
        /// </summary>
        public static bool GetLowActive(byte[] b)
        {
            return Convert.ToBoolean(b[1]);
        }


        /// <summary>
        /// GetUnitCirclescount and GetEepromSize also return b[0], so the meaning depends on which
        /// payload is passed in.
        /// </summary>
        public static byte GetUnitAddress(byte[] b)
        {
            return b[0];
        }

        /// <summary>
        /// This flag is inverted: a stored 0 gives true. GetOnlineSummermodeStatus reads the same
        /// offset without inversion.
        /// </summary>
        public static bool GetUnitHeatseason(byte[] b)
        {
            return !Convert.ToBoolean(b[1]);
        }

        public static byte GetUnitCirclescount(byte[] b)
        {
            return b[0];
        }

        /// <summary>
        /// This splits b[3] into its high and low four bits. For example, 0x35 (53) gives 53 / 16 =
        /// 3 and 53 % 16 = 5, so the result is {3, 5}.
        /// </summary>
        public static byte[] GetUnitKcnet(byte[] b)
        {
            return new byte[2] { (byte)(b[3] / 16), (byte)(b[3] % 16) };
        }

        public static bool GetUnitShowtariff(byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }

        /// <summary>
        /// The value is stored in tenths, so a byte of 15 becomes 1.5f and the range is 0.0 to
        /// 25.5.
        /// </summary>
        public static float GetUnitHysteresis(byte[] b)
        {
            return b[5] / 10f;
        }

        public static bool GetUnitLowmodem(byte[] b)
        {
            return Convert.ToBoolean(b[28]);
        }

        public static bool GetUnitBackcompatible(byte[] b)
        {
            return Convert.ToBoolean(b[27]);
        }

        public static byte GetUnitFreezzeHeat(byte[] b)
        {
            return b[6];
        }

        public static float GetUnitTempfreezze(byte[] b)
        {
            // The byte is reinterpreted as signed before widening, so 0xFE gives -2.0 rather than
            // 254. No division by ten is applied here.
            return (sbyte)b[7];
        }

        public static bool GetUnitModfreezze(byte[] b)
        {
            return Convert.ToBoolean(b[32]);
        }

        public static byte GetUnitHysteresisFreezze(byte[] b)
        {
            return b[33];
        }

        public static bool GetUnitEthactive(byte[] b)
        {
            return Convert.ToBoolean(b[24]);
        }

        public static bool GetUnitWebactive(byte[] b)
        {
            // The result is true for any nonzero b[25].
            return b[25] == 1 || Convert.ToBoolean(b[25]);
        }

        /// <summary>
        /// The address, mask and gateway start four bytes apart, at offsets 8, 12 and 16.
        /// </summary>
        public static string GetUnitEthipaddress(byte[] b)
        {
            return GetSetMethods.GetIp(b.Skip(8).Take(b.Length - 8).ToArray());
        }

        public static string GetUnitEthmask(byte[] b)
        {
            return GetSetMethods.GetIp(b.Skip(12).Take(b.Length - 12).ToArray());
        }

        public static string GetUnitEthgw(byte[] b)
        {
            return GetSetMethods.GetIp(b.Skip(16).Take(b.Length - 16).ToArray());
        }

        /// <summary>
        /// The Ethernet listen port is read from offset 22 and the web listen port from 20.
        /// </summary>
        public static int GetUnitEthlistenport(byte[] b)
        {
            return GetSetMethods.GetPort(b.Skip(22).Take(b.Length - 22).ToArray());
        }

        public static int GetUnitWeblistenport(byte[] b)
        {
            return GetSetMethods.GetPort(b.Skip(20).Take(b.Length - 20).ToArray());
        }

        public static bool GetOnlineSummermodeStatus(byte[] b)
        {
            return Convert.ToBoolean(b[1]);
        }

        public static bool GetUnitModbus(byte[] b)
        {
            return Convert.ToBoolean(b[26]);
        }

        public static string GetUnitVersion(byte[] b)
        {
            // The high nibble of b[29], a dot and the low nibble are printed in decimal, so 0x23
            // gives "2.3" and 0xA1 gives "10.1".
            return ((b[29] & 0xF0) / 0x10) + "." + (b[29] & 0x0F);
        }

        public static bool GetUnitSaver(byte[] b)
        {
            return Convert.ToBoolean(b[30]);
        }

        public static byte GetUnitLanguage(byte[] b)
        {
            return b[31];
        }

        public static float GetOnlineRoomTemperature(byte[] b)
        {
            // Room, manual and required temperatures come from tails at 2, 8 and 10. The flags at
            // 4 to 6 and the offset at 7 lie between them.
            return GetSetMethods.GetFloatTemp(b.Skip(2).Take(b.Length - 2).ToArray());
        }

        public static float GetOnlineRoomRequiredTemperature(byte[] b)
        {
            return GetSetMethods.GetFloatTemp(b.Skip(10).Take(b.Length - 10).ToArray());
        }

        public static float GetOnlineRoomManualTemperature(byte[] b)
        {
            return GetSetMethods.GetFloatTemp(b.Skip(8).Take(b.Length - 8).ToArray());
        }

        public static float GetOnlineRoomOffset(byte[] b)
        {
            // This is signed tenths: 0xF6 is -10 as an sbyte and yields -1.0f, and 0x0C yields
            // 1.2f.
            return (sbyte)b[7] / 10f;
        }

        public static bool GetOnlineRoomHeating(byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }

        public static bool GetOnlineRoomWindow(byte[] b)
        {
            return Convert.ToBoolean(b[5]);
        }

        public static bool GetOnlineRoomCard(byte[] b)
        {
            return Convert.ToBoolean(b[6]);
        }

        public static bool GetOnlineRoomData(byte[] b)
        {
            // The whole array goes to the helper, whereas GetOnlineRsData passes the same helper
            // only the first two bytes.
            return GetSetMethods.GetOnlineRoomData(b);
        }

        public static string GetRoomTitle(byte[] b)
        {
            // The title helper receives the whole array, and the remaining room fields are read
            // from offset 14 onward.
            return GetSetMethods.GetName(b);
        }

        public static bool GetRoomActive(byte[] b)
        {
            return Convert.ToBoolean(b[15]);
        }

        public static bool GetRoomActivelow(byte[] b)
        {
            // Activelow, heat season and heating type all pass the tail from 14 to their helpers.
            // GetRoomActive reads b[15] directly.
            return GetSetMethods.GetActivelow(b.Skip(14).Take(b.Length - 14).ToArray());
        }

        public static bool GetRoomHeatseason(byte[] b)
        {
            return GetSetMethods.GetHeatseason(b.Skip(14).Take(b.Length - 14).ToArray());
        }

        public static int GetRoomOffsetmax(byte[] b)
        {
            // The raw byte is returned here, while GetGroupOffsetmax divides the same offset by
            // ten.
            return b[16];
        }

        public static byte[] GetRoomActivekcnet(byte[] b)
        {
            // This is the same nibble split as GetUnitKcnet, applied to b[17]. The group version
            // returns this byte unsplit.
            return new byte[2] { (byte)(b[17] / 16), (byte)(b[17] % 16) };
        }

        public static byte GetRoomTypeheating(byte[] b)
        {
            return GetSetMethods.GetTypeheating(b.Skip(14).Take(b.Length - 14).ToArray());
        }

        public static byte GetRoomBeginweek(byte[] b)
        {
            return b[47];
        }

        public static float GetRoomCorrection(byte[] b)
        {
            // This is signed tenths, giving a range of -12.8 to 12.7.
            return (sbyte)b[49] / 10f;
        }

        public static byte GetRoomWindowlookup(byte[] b)
        {
            return b[20];
        }

        public static byte GetRoomOutputlookup(byte[] b)
        {
            // Output lookup, virtual circle and PWM all start at offset 18. The group output
            // lookup instead reads b[19] raw.
            return GetSetMethods.GetOutput(b.Skip(18).Take(b.Length - 18).ToArray());
        }

        public static int GetRoomVirtualcircle(byte[] b)
        {
            // 0xFF maps to -1, and every other byte, 0 included, is returned unchanged.
            return b[18] != 0xFF ? b[18] : -1;
        }

        public static bool GetRoomPwm(byte[] b)
        {
            return GetSetMethods.GetPwm(b.Skip(18).Take(b.Length - 18).ToArray());
        }

        public static byte GetRoomInputcardlookup(byte[] b)
        {
            return b[22];
        }

        public static int GetRoomLowwindowtemp(byte[] b)
        {
            // The window, input-card, activation-card and floor values at 21, 23, 24 and 25 are
            // signed whole numbers, so 0xFB gives -5.
            return (sbyte)b[21];
        }

        public static int GetRoomActivationcardtemp(byte[] b)
        {
            return (sbyte)b[24];
        }

        public static int GetRoomFloortemp(byte[] b)
        {
            return (sbyte)b[25];
        }

        public static int GetRoomLowinputcardtemp(byte[] b)
        {
            return (sbyte)b[23];
        }

        public static int[] RoomGetFirstEightModes(byte[] b)
        {
            // The three mode blocks start eight bytes apart at 26, 34 and 42, before the week
            // start at 47.
            return GetSetMethods.GetEightModes(b.Skip(26).Take(b.Length - 26).ToArray());
        }

        public static int[] RoomGetSecondEightModes(byte[] b)
        {
            return GetSetMethods.GetEightModes(b.Skip(34).Take(b.Length - 34).ToArray());
        }

        public static int[] RoomGetLastFiveModes(byte[] b)
        {
            return GetSetMethods.GetFiveModes(b.Skip(42).Take(b.Length - 42).ToArray());
        }

        public static int GetRoomBelongsToGroup(byte[] b)
        {
            // 0xFF maps to -1, and other values drop by one, so 1 becomes 0 and 5 becomes 4. A
            // stored 0 also gives -1.
            return b[48] == 0xFF ? -1 : b[48] - 1;
        }


        public static string GetModeTitle(byte[] b)
        {
            return GetSetMethods.GetName(b);
        }

        public static string GetModeTime0(byte[] b)
        {
            // Mode slot n takes four bytes from offset 14: its time is at 14 + 4n and its
            // temperature at 16 + 4n. Slot 3 therefore reads time bytes 26-27 and temperature
            // bytes 28-29. Take(2) passes at most those two bytes.
            return GetSetMethods.GetModeTime(b.Skip(14).Take(2).ToArray());
        }

        public static string GetModeTime1(byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(18).Take(2).ToArray());
        }

        public static string GetModeTime2(byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(22).Take(2).ToArray());
        }

        public static string GetModeTime3(byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(26).Take(2).ToArray());
        }

        public static string GetModeTime4(byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(30).Take(2).ToArray());
        }

        public static string GetModeTime5(byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(34).Take(2).ToArray());
        }

        public static string GetModeTime6(byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(38).Take(2).ToArray());
        }

        public static string GetModeTime7(byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(42).Take(2).ToArray());
        }

        public static string GetModeTemp0(byte[] b)
        {
            // Each temperature comes two bytes after its slot's time.
            return GetSetMethods.GetModeTemp(b.Skip(16).Take(2).ToArray());
        }

        public static string GetModeTemp1(byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(20).Take(2).ToArray());
        }

        public static string GetModeTemp2(byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(24).Take(2).ToArray());
        }

        public static string GetModeTemp3(byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(28).Take(2).ToArray());
        }

        public static string GetModeTemp4(byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(32).Take(2).ToArray());
        }

        public static string GetModeTemp5(byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(36).Take(2).ToArray());
        }

        public static string GetModeTemp6(byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(40).Take(2).ToArray());
        }

        public static string GetModeTemp7(byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(44).Take(2).ToArray());
        }


        public static DateTime GetUnitDateTime(byte[] b)
        {
            return GetSetMethods.GetDateTime(b);
        }


        public static string GetGroupTitle(byte[] b)
        {
            return GetSetMethods.GetName(b);
        }

        public static bool GetGroupActive(byte[] b)
        {
            return Convert.ToBoolean(b[15]);
        }

        public static bool GetGroupActivelow(byte[] b)
        {
            return GetSetMethods.GetActivelow(b.Skip(14).Take(b.Length - 14).ToArray());
        }

        public static bool GetGroupHeatseason(byte[] b)
        {
            return GetSetMethods.GetHeatseason(b.Skip(14).Take(b.Length - 14).ToArray());
        }

        public static float GetGroupOffsetmax(byte[] b)
        {
            // This is tenths, so 25 gives 2.5f; the room version returns the byte unscaled.
            return b[16] / 10f;
        }

        public static byte GetGroupActivekcnet(byte[] b)
        {
            return b[17];
        }

        public static byte GetGroupTypeheating(byte[] b)
        {
            return GetSetMethods.GetTypeheating(b.Skip(14).Take(b.Length - 14).ToArray());
        }

        public static byte GetGroupBeginweek(byte[] b)
        {
            return b[47];
        }

        public static byte GetGroupWindowlookup(byte[] b)
        {
            return b[20];
        }

        public static byte GetGroupOutputlookup(byte[] b)
        {
            // The raw byte at 19 is returned, whereas the room output lookup uses a helper on the
            // tail from 18.
            return b[19];
        }

        public static byte GetGroupInputcardlookup(byte[] b)
        {
            return b[22];
        }

        public static int GetGroupLowwindowtemp(byte[] b)
        {
            return (sbyte)b[21];
        }

        public static int GetGroupLowinputcardtemp(byte[] b)
        {
            return (sbyte)b[23];
        }

        public static int[] GroupGetFirstEightModes(byte[] b)
        {
            return GetSetMethods.GetEightModes(b.Skip(26).Take(b.Length - 26).ToArray());
        }

        public static int[] GroupGetSecondEightModes(byte[] b)
        {
            return GetSetMethods.GetEightModes(b.Skip(34).Take(b.Length - 34).ToArray());
        }

        public static int[] GroupGetLastFiveModes(byte[] b)
        {
            return GetSetMethods.GetFiveModes(b.Skip(42).Take(b.Length - 42).ToArray());
        }

        public static bool[] GroupGetCircles(byte[] b)
        {
            // Circle flags start at offset 48, the position where room records keep their group
            // index.
            return GetSetMethods.GetCirclesToGroup(b.Skip(48).Take(b.Length - 48).ToArray());
        }


        public static bool GetWtrActive(byte[] b)
        {
            return Convert.ToBoolean(b[0]);
        }

        public static int GetWtrMode(byte[] b)
        {
            // The whole payload goes to the helper. The other fields here sit at offsets 0, 3, 4,
            // 5 and 6.
            return GetSetMethods.GetWtrMode(b);
        }

        public static float GetWtrCorrection(byte[] b)
        {
            // This is signed tenths, so 0xFD gives -0.3f.
            return (sbyte)b[3] / 10f;
        }

        public static float GetWtrTemp(byte[] b)
        {
            return GetSetMethods.GetFloatTemp(b.Skip(6).Take(b.Length - 6).ToArray());
        }

        public static bool GetWtrValidity(byte[] b)
        {
            // Only b[4] is passed, so validity is decided from that single byte.
            return GetSetMethods.GetValidity(b[4]);
        }

        public static bool GetWtrHeating(byte[] b)
        {
            return Convert.ToBoolean(b[5]);
        }


        public static byte GetKcNetStatus(byte[] b)
        {
            return b[3];
        }

        public static byte GetKcNetValidation(byte[] b)
        {
            return b[1];
        }


        public static byte GetHdoState(byte[] b)
        {
            return b[1];
        }

        public static string GetWebLogin(byte[] b)
        {
            return GetSetMethods.GetWebLogin(b);
        }

        public static string GetWebPassword(byte[] b)
        {
            // Login and password share a helper: the login starts at offset 0 and the password at
            // 14. The shift-xor pair below repeats this split.
            return GetSetMethods.GetWebLogin(b.Skip(14).Take(b.Length - 14).ToArray());
        }


        public static string GetWebLoginShiftXor(byte[] b)
        {
            return GetSetMethods.GetWebLoginShiftXor(b);
        }

        public static string GetWebPasswordShiftXor(byte[] b)
        {
            return GetSetMethods.GetWebLoginShiftXor(b.Skip(14).Take(b.Length - 14).ToArray());
        }

        public static string GetMacAddress(byte[] b)
        {
            return GetSetMethods.GetMac(b);
        }

        public static byte GetEepromSize(byte[] b)
        {
            return b[0];
        }

        public static bool GetGlobalHeatKc(byte[] b)
        {
            // The heat and cool flags are both derived from b[1], through separate helpers.
            return GetSetMethods.GetGlobalHeatKc(b[1]);
        }

        public static bool GetGlobalCoolKc(byte[] b)
        {
            return GetSetMethods.GetGlobalCoolKc(b[1]);
        }

        public static bool GetShowGroup(byte[] b)
        {
            return Convert.ToBoolean(b[0]);
        }

        public static bool GetHcOutputTypeTogether(byte[] b)
        {
            return GetSetMethods.GetOutputTypeTogether(b[1]);
        }

        public static bool GetTemperatureProfileRunning(byte[] b)
        {
            return Convert.ToBoolean(b[0]);
        }

        public static byte[] GetSwitchModule(byte[] b)
        {
            // The same array reference is returned, not a copy, so caller changes reach the passed
            // buffer. GetProfilePage behaves the same way.
            return b;
        }

        #region RS485

        public static string GetRsTitle(byte[] b)
        {
            return GetSetMethods.GetName(b);
        }

        public static bool GetRsActive(byte[] b)
        {
            return Convert.ToBoolean(b[14]);
        }

        public static int GetRsActiveV6_5(byte[] b)
        {
            // This reads the same byte as GetRsActive but keeps the number, so values above 1 stay
            // distinct.
            return b[14];
        }

        public static bool GetRsCalibration(byte[] b)
        {
            return Convert.ToBoolean(b[15]);
        }

        public static float GetRsMaxCurrent(byte[] b)
        {
            // The two-byte array is built by indexing, so a payload shorter than 18 bytes throws
            // instead of yielding an empty slice.
            return GetSetMethods.GetFloatTemp(new byte[2] { b[16], b[17] });
        }

        public static int GetRsCurrentDur(byte[] b)
        {
            return GetSetMethods.GetIntTemp(new byte[2] { b[18], b[19] });
        }

        public static int[] GetRsSevenModes(byte[] b)
        {
            // Exactly bytes 20 to 26 are copied, and the central flag follows at 27.
            return GetSetMethods.GetSevenModes(new byte[7] { b[20], b[21], b[22], b[23], b[24], b[25], b[26] });
        }

        public static bool GetRsCentral(byte[] b)
        {
            return Convert.ToBoolean(b[27]);
        }

        public static byte GetRsChinks(byte[] b)
        {
            return b[28];
        }

        public static byte GetRsIntermediate(byte[] b)
        {
            return b[29];
        }

        public static byte GetRsCommPosition(byte[] b)
        {
            return b[30];
        }

        public static float GetRsMaxRotationTime(byte[] b)
        {
            return GetSetMethods.GetMaxRotationTime(new byte[2] { b[30], b[31] });
        }

        public static bool GetOnlineRsData(byte[] b)
        {
            // Only b[0] and b[1] go to the helper, and GetOnlineRsDataByte returns b[1] alone.
            return GetSetMethods.GetOnlineRoomData(new byte[2] { b[0], b[1] });
        }

        public static byte GetOnlineRsDataByte(byte[] b)
        {
            return b[1];
        }

        public static byte GetOnlineRsActPos(byte[] b)
        {
            return b[2];
        }

        public static byte GetOnlineRsReqPos(byte[] b)
        {
            // The requested position and requested rotation both come from b[3], through separate
            // helpers.
            return GetSetMethods.GetRsReqPos(b[3]);
        }

        public static byte GetOnlineRsReqRotation(byte[] b)
        {
            return GetSetMethods.GetRsReqRotation(b[3]);
        }

        public static bool GetOnlineRsCentral(byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }

        public static bool GetOnlineRsHand(byte[] b)
        {
            return Convert.ToBoolean(b[5]);
        }

        public static byte GetOnlineRsHandRotation(byte[] b)
        {
            return b[6];
        }

        public static byte GetOnlineRsError(byte[] b)
        {
            return b[7];
        }

        public static byte GetOnlineRsHandPosition(byte[] b)
        {
            return b[8];
        }

        public static byte GetOnlineRsActRotation(byte[] b)
        {
            return b[9];
        }

        public static string GetProgramTitle(byte[] b)
        {
            return GetSetMethods.GetName(b);
        }

        public static string GetProgramTime0(byte[] b)
        {
            // Program slot n takes four bytes from 14: time at 14 + 4n and 15 + 4n, rotation at 16
            // + 4n, and position at 17 + 4n. Slot 2 reads time 22-23, rotation 24 and position 25.
            return GetSetMethods.GetModeTime(new byte[2] { b[14], b[15] });
        }

        public static string GetProgramTime1(byte[] b)
        {
            return GetSetMethods.GetModeTime(new byte[2] { b[18], b[19] });
        }

        public static string GetProgramTime2(byte[] b)
        {
            return GetSetMethods.GetModeTime(new byte[2] { b[22], b[23] });
        }

        public static string GetProgramTime3(byte[] b)
        {
            return GetSetMethods.GetModeTime(new byte[2] { b[26], b[27] });
        }

        public static int GetProgramPosition0(byte[] b)
        {
            // 255 maps to -1, and 0 to 254 pass through unchanged.
            return b[17] != 255 ? b[17] : -1;
        }

        public static int GetProgramPosition1(byte[] b)
        {
            return b[21] != 255 ? b[21] : -1;
        }

        public static int GetProgramPosition2(byte[] b)
        {
            return b[25] != 255 ? b[25] : -1;
        }

        public static int GetProgramPosition3(byte[] b)
        {
            return b[29] != 255 ? b[29] : -1;
        }

        public static int GetProgramRotation0(byte[] b)
        {
            return b[16];
        }

        public static int GetProgramRotation1(byte[] b)
        {
            return b[20];
        }

        public static int GetProgramRotation2(byte[] b)
        {
            return b[24];
        }

        public static int GetProgramRotation3(byte[] b)
        {
            return b[28];
        }

        public static bool GetRsServiceActive(byte[] b)
        {
            return Convert.ToBoolean(b[0]);
        }

        public static byte GetRsServiceRsNum(byte[] b)
        {
            return b[1];
        }

        public static byte[] GetRsServiceIds(byte[] b)
        {
            // This returns bytes 2 through 33, 32 bytes in all, or fewer if the array ends early.
            return b.Skip(2).Take(32).ToArray();
        }

        public static int GetRsServiceCalDuration(byte[] b)
        {
            return GetSetMethods.GetIntTemp(new byte[2] { b[34], b[35] });
        }

        public static string GetRsServiceIntermediate(byte[] b)
        {
            // This takes the tail from 36 with no Take, so the flags at 50 and 51 are inside the
            // slice passed to the name helper.
            return GetSetMethods.GetName(b.Skip(36).ToArray());
        }

        public static bool GetRsServiceCentral(byte[] b)
        {
            return Convert.ToBoolean(b[50]);
        }

        public static bool GetRsServiceConfig(byte[] b)
        {
            return Convert.ToBoolean(b[51]);
        }

        public static bool GetRsCentralState(byte[] b)
        {
            return Convert.ToBoolean(b[0]);
        }

        public static int GetRsCentralPosition(byte[] b)
        {
            // Position and rotation both come from b[1], using the same helpers as the online
            // requested values.
            return GetSetMethods.GetRsReqPos(b[1]);
        }

        public static int GetRsCentralRotation(byte[] b)
        {
            return GetSetMethods.GetRsReqRotation(b[1]);
        }

        public static bool GetRsCentralErrComm(byte[] b)
        {
            return Convert.ToBoolean(b[2]);
        }

        public static byte GetRsNumCalRol(byte[] b)
        {
            return b[0];
        }

        public static byte GetRsModBlc64(byte[] b)
        {
            return b[2];
        }

        public static int GetProfileLength(byte[] b)
        {
            return b[0];
        }

        public static byte[] GetProfilePage(byte[] b)
        {
            return b;
        }

        #endregion RS485
        public static string GetSntpIp(byte[] b)
        {
            // Only the first four bytes are passed, whereas the unit network decoders pass the
            // whole remaining tail.
            return GetSetMethods.GetIp(b.Take(4).ToArray());
        }

        public static string GetTimeSyncSntp(byte[] b)
        {
            // The whole array goes to the same time helper used for mode slots.
            return GetSetMethods.GetModeTime(b);
        }
    }
}
