/*
 * Decodes fields of received HID packets into typed values for the unit, rooms, groups, modes,
 * weather data, network settings and RS devices. Each method is a stateless static function of one
 * packet array. Most treat index 3 as the start of the payload: simple fields read b[3] or b[4]
 * directly, and larger fields hand the bytes from index 3 onward (all remaining, or a fixed count)
 * to a GetSetMethods helper. Which field a call decodes depends only on the packet the caller
 * passes in, so several methods decode identically and differ only by name. No shared state or
 * call order is involved.
 */
using System;
using System.Linq;


namespace TORRELIO.Communication
{
    /// <summary>
    /// No method checks the packet length. Reading b[4] from a packet shorter than five bytes
    /// throws IndexOutOfRangeException, and a null packet throws either from LINQ or from indexing.
    /// </summary>
    public static class ParseHidPacket
    {
        /// <summary>
        /// Passes everything after the three header bytes to GetDate. For a packet of three bytes
        /// or fewer, Take gets a zero or negative count and yields an empty array instead of
        /// throwing.
        /// </summary>
        public static String GetLowStartDate(Byte[] b)
        {
            return GetSetMethods.GetDate(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetLowStartTime(Byte[] b)
        {
            return GetSetMethods.GetTime(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Decodes exactly like GetLowStartDate; only the packet supplied makes it the end date.
        /// </summary>
        public static String GetLowEndDate(Byte[] b)
        {
            return GetSetMethods.GetDate(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetLowEndTime(Byte[] b)
        {
            return GetSetMethods.GetTime(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static int GetLowTemp(Byte[] b)
        {
            return GetSetMethods.GetIntTemp(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Convert.ToBoolean on a byte is true for any nonzero value, so 2 or 255 read as true just
        /// like 1. The same holds for every Boolean read straight from b[3] or b[4] here.
        /// </summary>
        public static Boolean GetLowActive(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Byte GetUnitAddress(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// The flag is inverted: zero in b[4] yields true and any nonzero value yields false.
        /// </summary>
        public static Boolean GetUnitHeatseason(Byte[] b)
        {
            return (!Convert.ToBoolean(b[4]));
        }
        public static Byte GetUnitCirclescount(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// Splits b[4] into its high and low nibbles, high first. For example, 0x35 (53) gives
        /// {53/16, 53%16} = {3, 5}.
        /// </summary>
        public static Byte[] GetUnitKcnet(Byte[] b)
        {
            return new Byte[2]{(Byte)(b[4]/16), (Byte)(b[4]%16)};
            
        }
        public static Boolean GetUnitShowtariff(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        /// <summary>
        /// The byte holds tenths as an unsigned value, so 25 becomes 2.5 and the range is 0.0 to
        /// 25.5.
        /// </summary>
        public static float GetUnitHysteresis(Byte[] b)
        {
            return b[4] / 10.0f;
        }
        public static Boolean GetUnitBackcompatible(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Byte GetUnitFreezzeHeat(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// The cast to sbyte reads the byte as two's complement before it widens to float, with no
        /// scaling. For example, 0xFB gives -5.0, and the range is -128 to 127.
        /// </summary>
        public static float GetUnitTempfreezze(Byte[] b)
        {
            return (sbyte)b[4];
        }
        public static Boolean GetUnitModfreezze(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static Byte GetUnitHysteresisFreezze(Byte[] b)
        {
            return b[4];
        }


        public static Boolean GetUnitEthactive(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static Boolean GetUnitWebactive(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        /// <summary>
        /// Address, mask and gateway all pass the whole payload to GetIp. GetSntpIp below passes
        /// exactly four bytes instead.
        /// </summary>
        public static String GetUnitEthipaddress(Byte[] b)
        {
            return GetSetMethods.GetIp(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetUnitEthmask(Byte[] b)
        {
            return GetSetMethods.GetIp(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetUnitEthgw(Byte[] b)
        {
            return GetSetMethods.GetIp(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Both listen-port readers pass the full payload to GetPort.
        /// </summary>
        public static int GetUnitEthlistenport(Byte[] b)
        {
            return GetSetMethods.GetPort(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static int GetUnitWeblistenport(Byte[] b)
        {
            return GetSetMethods.GetPort(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Boolean GetOnlineSummermodeStatus(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Boolean GetUnitModbus(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static Boolean GetUnitLowmodem(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        /// <summary>
        /// The high nibble is printed as the major part and the low nibble as the minor part, both
        /// in decimal. So 0x23 gives "2.3" and 0x1A gives "1.10".
        /// </summary>
        public static String GetUnitVersion(Byte[] b)
        {
            return Convert.ToString((b[4] & 0xF0) / 16) + "." + Convert.ToString(b[4] & 0x0F);
        }
        public static Boolean GetUnitSaver(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static Byte GetUnitLanguage(Byte[] b)
        {
            return b[4];
        }
        /// <summary>
        /// Actual, required and manual room temperatures all go through GetFloatTemp with the whole
        /// payload.
        /// </summary>
        public static float GetOnlineRoomTemperature(Byte[] b)
        {
            return GetSetMethods.GetFloatTemp(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static float GetOnlineRoomRequiredTemperature(Byte[] b)
        {
            return GetSetMethods.GetFloatTemp(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static float GetOnlineRoomManualTemperature(Byte[] b)
        {
            return GetSetMethods.GetFloatTemp(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static float GetOnlineRoomOffset(Byte[] b)
        {
            return GetSetMethods.GetOffset(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Boolean GetOnlineRoomHeating(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static Boolean GetOnlineRoomWindow(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Boolean GetOnlineRoomCard(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        /// <summary>
        /// Receives the full payload here, whereas GetOnlineRsData builds a two-byte array for the
        /// same helper.
        /// </summary>
        public static Boolean GetOnlineRoomData(Byte[] b)
        {
            return GetSetMethods.GetOnlineRoomData(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetRoomTitle(Byte[] b)
        {
            return GetSetMethods.GetName(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Boolean GetRoomActive(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Boolean GetRoomActivelow(Byte[] b)
        {
            return GetSetMethods.GetActivelow(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Boolean GetRoomHeatseason(Byte[] b)
        {
            return GetSetMethods.GetHeatseason(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Returned raw as 0 to 255 with no tenths scaling, unlike GetGroupOffsetmax, which divides
        /// by 10.
        /// </summary>
        public static int GetRoomOffsetmax(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// Uses the same nibble split as GetUnitKcnet: 0x35 gives {3, 5}. GetGroupActivekcnet, by
        /// contrast, returns the byte whole.
        /// </summary>
        public static Byte[] GetRoomActivekcnet(Byte[] b)
        {
            return new Byte[2] { (Byte)(b[4] / 16), (Byte)(b[4] % 16) };

        }
        public static Byte GetRoomTypeheating(Byte[] b)
        {
            return GetSetMethods.GetTypeheating(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Byte GetRoomBeginweek(Byte[] b)
        {
            return b[4];
        }
        /// <summary>
        /// Signed tenths. 0xF6 is -10 as an sbyte and becomes -1.0, while 0x0F becomes 1.5. The
        /// range is -12.8 to 12.7.
        /// </summary>
        public static float GetRoomCorrection(Byte[] b)
        {
            return (sbyte)b[4] / 10.0f;
        }
        public static Byte GetRoomWindowlookup(Byte[] b)
        {
            return b[3];
        }
        public static Byte GetRoomOutputlookup(Byte[] b)
        {
            return GetSetMethods.GetOutput(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// 0xFF is mapped to -1, and every other value from 0 to 254 passes through unchanged.
        /// </summary>
        public static int GetRoomVirtualcircle(Byte[] b)
        {
            return (b[3]!=0xFF)?b[3]:-1;
        }
        public static Boolean GetRoomPwm(Byte[] b)
        {
            return GetSetMethods.GetPwm(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Byte GetRoomInputcardlookup(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// The signed cast lets the low temperature go below zero: 0xFE gives -2.
        /// </summary>
        public static int GetRoomLowwindowtemp(Byte[] b)
        {
            return (sbyte)b[4];
        }
        /// <summary>
        /// Reads b[3], whereas the neighbouring signed temperature readers read b[4].
        /// </summary>
        public static int GetRoomActivationcardtemp(Byte[] b)
        {
            return (sbyte)b[3];
        }
        public static int GetRoomFloortemp(Byte[] b)
        {
            return (sbyte)b[4];
        }
        public static int GetRoomLowinputcardtemp(Byte[] b)
        {
            return (sbyte)b[4];
        }
        /// <summary>
        /// The first and second blocks of eight use the same helper; the caller's packet decides
        /// which block is decoded.
        /// </summary>
        public static int[] RoomGetFirstEightModes(Byte[] b)
        {
            return GetSetMethods.GetEightModes(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static int[] RoomGetSecondEightModes(Byte[] b)
        {
            return GetSetMethods.GetEightModes(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Uses GetFiveModes rather than GetEightModes, again on the whole payload.
        /// </summary>
        public static int[] RoomGetLastFiveModes(Byte[] b)
        {
            return GetSetMethods.GetFiveModes(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// 255 becomes -1; any other value is shifted down by one, so 1 becomes 0, 5 becomes 4, and
        /// 0 would also come out as -1.
        /// </summary>
        public static int RoomGetBelongsToGroup(Byte[] b)
        {
            return (b[3] == 255) ? -1 : b[3] - 1;
        }
        public static String GetModeTitle(Byte[] b)
        {
            return GetSetMethods.GetName(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Only the bytes at indexes 3 and 4 reach GetModeTime, and trailing bytes are ignored. A
        /// short packet yields a shorter array rather than an exception.
        /// </summary>
        public static String GetModeTime0(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTime1(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTime2(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTime3(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTime4(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTime5(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTime6(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTime7(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
        /// <summary>
        /// Mode temperatures follow the same two-byte pattern as mode times, using GetModeTemp.
        /// </summary>
        public static String GetModeTemp0(Byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTemp1(Byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTemp2(Byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTemp3(Byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTemp4(Byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTemp5(Byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTemp6(Byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(3).Take(2).ToArray());
        }
        public static String GetModeTemp7(Byte[] b)
        {
            return GetSetMethods.GetModeTemp(b.Skip(3).Take(2).ToArray());
        }
        /// <summary>
        /// Hands the whole payload to GetDateTime and returns its DateTime unchanged.
        /// </summary>
        public static DateTime GetUnitDateTime(Byte[] b)
        {
            return GetSetMethods.GetDateTime(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetGroupTitle(Byte[] b)
        {
            return GetSetMethods.GetName(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Boolean GetGroupActive(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Boolean GetGroupActivelow(Byte[] b)
        {
            return GetSetMethods.GetActivelow(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Boolean GetGroupHeatseason(Byte[] b)
        {
            return GetSetMethods.GetHeatseason(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Unsigned tenths, so 15 becomes 1.5. The room variant returns the raw byte instead.
        /// </summary>
        public static float GetGroupOffsetmax(Byte[] b)
        {
            return b[3] / 10.0f;
        }
        /// <summary>
        /// Returned whole, not split into nibbles as the room and unit variants are.
        /// </summary>
        public static Byte GetGroupActivekcnet(Byte[] b)
        {
            return b[4];
        }
        public static Byte GetGroupTypeheating(Byte[] b)
        {
            return GetSetMethods.GetTypeheating(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Byte GetGroupBeginweek(Byte[] b)
        {
            return b[4];
        }
        public static Byte GetGroupWindowlookup(Byte[] b)
        {
            return b[3];
        }
        public static Byte GetGroupOutputlookup(Byte[] b)
        {
            return b[4];
        }
        public static Byte GetGroupInputcardlookup(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// Signed cast as for rooms, so 0xFB gives -5.
        /// </summary>
        public static int GetGroupLowwindowtemp(Byte[] b)
        {
            return (sbyte)b[4];
        }
        public static int GetGroupLowinputcardtemp(Byte[] b)
        {
            return (sbyte)b[4];
        }
        public static int[] GroupGetFirstEightModes(Byte[] b)
        {
            return GetSetMethods.GetEightModes(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static int[] GroupGetSecondEightModes(Byte[] b)
        {
            return GetSetMethods.GetEightModes(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static int[] GroupGetLastFiveModes(Byte[] b)
        {
            return GetSetMethods.GetFiveModes(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// The Boolean array comes entirely from GetCirclesToGroup applied to the whole payload.
        /// </summary>
        public static Boolean[] GroupGetCircles(Byte[] b)
        {
            return GetSetMethods.GetCirclesToGroup(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static Boolean GetWtrActive(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static int GetWtrMode(Byte[] b)
        {
            return GetSetMethods.GetWtrMode(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Same signed-tenths rule as GetRoomCorrection: 0xF6 gives -1.0.
        /// </summary>
        public static float GetWtrCorrection(Byte[] b)
        {
            return (sbyte)b[4] / 10.0f;
        }
        public static float GetWtrTemp(Byte[] b)
        {
            return GetSetMethods.GetFloatTemp(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Only the single byte b[3] is passed to GetValidity.
        /// </summary>
        public static Boolean GetWtrValidity(Byte[] b)
        {
            return GetSetMethods.GetValidity(b[3]);
        }
        public static Boolean GetWtrHeating(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Byte GetKcNetStatus(Byte[] b)
        {
            return b[4];
        }
        public static Byte GetKcNetValidation(Byte[] b)
        {
            return b[4];
        }
        public static Byte GetHdoState(Byte[] b)
        {
            return b[4];
        }
        /// <summary>
        /// Both login and password pass through GetWebLogin, and both ShiftXor readers pass through
        /// GetWebLoginShiftXor. The packet supplied decides which field is read.
        /// </summary>
        public static String GetWebLogin(Byte[] b)
        {
            return GetSetMethods.GetWebLogin(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetWebPassword(Byte[] b)
        {
            return GetSetMethods.GetWebLogin(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetWebLoginShiftXor(Byte[] b)
        {
            return GetSetMethods.GetWebLoginShiftXor(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        public static String GetWebPasswordShiftXor(Byte[] b)
        {
            return GetSetMethods.GetWebLoginShiftXor(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        /// <summary>
        /// Hands the whole payload to GetMac, so the result depends on how many bytes follow the
        /// header.
        /// </summary>
        public static String GetMacAddress(Byte[] b)
        {
            return GetSetMethods.GetMac(b.Skip(3).Take(b.Length - 3).ToArray());
        }
        
        public static Byte GetEepromSize(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// The heat and cool readers both pass the same position, b[4], to separate helpers, which
        /// decide what each extracts.
        /// </summary>
        public static Boolean GetGlobalHeatKc(Byte[] b)
        {
            return GetSetMethods.GetGlobalHeatKc(b[4]);
        }
        public static Boolean GetGlobalCoolKc(Byte[] b)
        {
            return GetSetMethods.GetGlobalCoolKc(b[4]);
        }
        public static Boolean GetShowGroup(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        /// <summary>
        /// Only b[4] is passed, so GetOutputTypeTogether works on a single byte.
        /// </summary>
        public static Boolean GetHcOutputTypeTogether(Byte[] b)
        {
            return GetSetMethods.GetOutputTypeTogether(b[4]);
        }
        public static Boolean GetTemperatureProfileRunning(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }


        /// <summary>
        /// Returns every byte after the header with no length limit, unlike the Take-limited
        /// readers.
        /// </summary>
        public static Byte[] GetSwitchModule(Byte[] b)
        {
            return b.Skip(3).ToArray();
        }



        /// <summary>
        /// The title is limited to the 14 bytes at indexes 3 to 16. Longer packets are cut, and
        /// shorter ones pass fewer bytes.
        /// </summary>
        public static String GetRsTitle(Byte[] b)
        {
            return GetSetMethods.GetName(b.Skip(3).Take(14).ToArray());
        }
        public static Boolean GetRsActive(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        /// <summary>
        /// Keeps b[3] as a number instead of collapsing it to a Boolean as GetRsActive does, so
        /// values above 1 stay distinct.
        /// </summary>
        public static int GetRsActiveV6_5(Byte[] b)
        {
            return b[3];
        }
        public static Boolean GetRsCalibration(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        /// <summary>
        /// Builds the two-byte array explicitly from b[3] and b[4]. Unlike the Take-based readers,
        /// this throws on a packet shorter than five bytes.
        /// </summary>
        public static float GetRsMaxCurrent(Byte[] b)
        {
            return GetSetMethods.GetFloatTemp(new Byte[2]{b[3], b[4]});
        }
        public static int GetRsCurrentDur(Byte[] b)
        {
            return GetSetMethods.GetIntTemp(new Byte[2]{b[3], b[4]});
        }
        /// <summary>
        /// Copies indexes 3 through 9, so the packet needs at least ten bytes.
        /// </summary>
        public static int[] GetRsSevenModes(Byte[] b)
        {
            return GetSetMethods.GetSevenModes(new Byte[7]{b[3], b[4], b[5], b[6], b[7], b[8], b[9]});
        }
        public static Boolean GetRsCentral(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Byte GetRsChinks(Byte[] b)
        {
            return b[3];
        }
        public static Byte GetRsIntermediate(Byte[] b)
        {
            return b[4];
        }
        public static Byte GetRsCommPosition(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// Passes the same two payload bytes as the current readers, but to GetMaxRotationTime.
        /// </summary>
        public static float GetRsMaxRotationTime(Byte[] b)
        {
            return GetSetMethods.GetMaxRotationTime(new Byte[2]{b[3], b[4]});
        }
        /// <summary>
        /// Uses the room helper on exactly two bytes, b[3] and b[4].
        /// </summary>
        public static Boolean GetOnlineRsData(Byte[] b)
        {
            return GetSetMethods.GetOnlineRoomData(new Byte[2] { b[3], b[4] });
        }
        /// <summary>
        /// Exposes the raw byte b[4] for callers that need more than the Boolean from
        /// GetOnlineRsData.
        /// </summary>
        public static Byte GetOnlineRsDataByte(Byte[] b)
        {
            return b[4];
        }
        public static Byte GetOnlineRsActPos(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// This method and GetOnlineRsReqRotation both pass b[4] to different helpers, which
        /// determine what each returns from that byte.
        /// </summary>
        public static Byte GetOnlineRsReqPos(Byte[] b)
        {
            return GetSetMethods.GetRsReqPos(b[4]);
        }
        public static Byte GetOnlineRsReqRotation(Byte[] b)
        {
            return GetSetMethods.GetRsReqRotation(b[4]);
        }
        public static Boolean GetOnlineRsCentral(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static Boolean GetOnlineRsHand(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static Byte GetOnlineRsHandRotation(Byte[] b)
        {
            return b[3];
        }
        public static Byte GetOnlineRsError(Byte[] b)
        {
            return b[4];
        }
        public static Byte GetOnlineRsHandPosition(Byte[] b)
        {
            return b[3];
        }
        public static Byte GetOnlineRsActRotation(Byte[] b)
        {
            return b[4];
        }
        /// <summary>
        /// Same 14-byte title window as GetRsTitle.
        /// </summary>
        public static String GetProgramTitle(Byte[] b)
        {
            return GetSetMethods.GetName(b.Skip(3).Take(14).ToArray());
        }
        public static String GetProgramTime0(Byte[] b)
        {
            return GetSetMethods.GetModeTime(new Byte[2] { b[3], b[4] });
        }
        public static String GetProgramTime1(Byte[] b)
        {
            return GetSetMethods.GetModeTime(new Byte[2] { b[3], b[4] });
        }
        public static String GetProgramTime2(Byte[] b)
        {
            return GetSetMethods.GetModeTime(new Byte[2] { b[3], b[4] });
        }
        public static String GetProgramTime3(Byte[] b)
        {
            return GetSetMethods.GetModeTime(new Byte[2] { b[3], b[4] });
        }
        /// <summary>
        /// 255 is mapped to -1, while 0 to 254 pass through unchanged, so 254 stays 254.
        /// </summary>
        public static int GetProgramPosition0(Byte[] b)
        {
            return b[4] != 255 ? b[4] : -1;
        }
        public static int GetProgramPosition1(Byte[] b)
        {
            return b[4] != 255 ? b[4] : -1;
        }
        public static int GetProgramPosition2(Byte[] b)
        {
            return b[4] != 255 ? b[4] : -1;
        }
        public static int GetProgramPosition3(Byte[] b)
        {
            return b[4] != 255 ? b[4] : -1;
        }
        /// <summary>
        /// The raw b[3] is widened to int with no 255 marker, unlike the position readers.
        /// </summary>
        public static int GetProgramRotation0(Byte[] b)
        {
            return b[3];
        }
        public static int GetProgramRotation1(Byte[] b)
        {
            return b[3];
        }
        public static int GetProgramRotation2(Byte[] b)
        {
            return b[3];
        }
        public static int GetProgramRotation3(Byte[] b)
        {
            return b[3];
        }
        public static bool GetRsServiceActive(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static Byte GetRsServiceRsNum(Byte[] b)
        {
            return b[4];
        }
        /// <summary>
        /// Unlike every other reader, this starts at index 0, so the result includes the three
        /// header bytes and covers indexes 0 to 31. A shorter packet is returned whole.
        /// </summary>
        public static Byte[] GetRsServiceIds(Byte[] b)
        {
            return b.Take(32).ToArray();
        }
        /// <summary>
        /// Reuses GetIntTemp on b[3] and b[4] to produce the duration value.
        /// </summary>
        public static int GetRsServiceCalDuration(Byte[] b)
        {
            return GetSetMethods.GetIntTemp(new Byte[2] { b[3], b[4] });
        }
        /// <summary>
        /// Decoded as a 14-byte name even though the method reads an intermediate setting.
        /// </summary>
        public static String GetRsServiceIntermediate(Byte[] b)
        {
            return GetSetMethods.GetName(b.Skip(3).Take(14).ToArray());
        }
        public static bool GetRsServiceCentral(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        public static bool GetRsServiceConfig(Byte[] b)
        {
            return Convert.ToBoolean(b[4]);
        }
        public static bool GetRsCentralState(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }
        /// <summary>
        /// The byte from GetRsReqPos widens to int, so the result is never negative.
        /// </summary>
        public static int GetRsCentralPosition(Byte[] b)
        {
            return GetSetMethods.GetRsReqPos(b[4]);
        }
        public static int GetRsCentralRotation(Byte[] b)
        {
            return GetSetMethods.GetRsReqRotation(b[4]);
        }
        public static bool GetRsCentralErrComm(Byte[] b)
        {
            return Convert.ToBoolean(b[3]);
        }

        public static Byte GetRsNumCalRol(Byte[] b)
        {
            return b[3];
        }
        public static Byte GetRsModBlc64(Byte[] b)
        {
            return b[3];
        }
        /// <summary>
        /// Exactly four bytes, indexes 3 to 6, go to GetIp here, whereas the Ethernet address
        /// readers pass the whole payload.
        /// </summary>
        public static String GetSntpIp(Byte[] b)
        {
            return GetSetMethods.GetIp(b.Skip(3).Take(4).ToArray());
        }
        /// <summary>
        /// Uses the same two-byte GetModeTime decoding as mode and program times.
        /// </summary>
        public static String GetTimeSyncSntp(Byte[] b)
        {
            return GetSetMethods.GetModeTime(b.Skip(3).Take(2).ToArray());
        }
    }
}
