/*
 * Builds the address part of each request to the controller's two-byte register map. Nothing is
 * sent from here, and the class keeps no state between calls. Read builders return a ushort pair
 * of start register and register count. Write builders return an object pair: the start register
 * as an int and the payload bytes, which GetSetMethods encodes from UI values. Indexed blocks
 * (rooms, groups, modes, RS units, programs, KC nets) start at a base plus index times block size.
 * A setter that changes one byte of a register still sends both bytes, so the caller must read
 * that register first and pass its other byte back unchanged.
 */
using System;
using System.Collections.Generic;

namespace TORRELIO.Communication
{
    public static class PrepareTcpPacket
    {
        /// <summary>
        /// Reads the eight registers 2017 to 2024 that SetWholeLow writes in one payload and the
        /// single Low setters address field by field.
        /// </summary>
        public static ushort[] LoadWholeLow()
        {
            return new ushort[2] { 2017, 8 };
        }

        /// <summary>
        /// The payload follows the register layout: 2017 holds a zero byte and the active flag,
        /// 2018 the temperature, 2019 the start date, 2021 the start time, 2022 the end date and
        /// 2024 the end time. The gaps between these addresses mean a date fills two registers and
        /// a time one.
        /// </summary>
        public static object[] SetWholeLow(bool active, int temp, string startDate, string startTime, string endDate, string endTime)
        {
            // The first byte of register 2017 is always sent as zero here, just as SetLowActive
            // does.
            List<byte> data = new List<byte>() { 0, GetSetMethods.SetBool(active) };
            data.AddRange(GetSetMethods.SetIntTemp(temp));
            data.AddRange(GetSetMethods.SetDate(startDate));
            data.AddRange(GetSetMethods.SetTime(startTime));
            data.AddRange(GetSetMethods.SetDate(endDate));
            data.AddRange(GetSetMethods.SetTime(endTime));

            // The payload starts at 2017, the same register that LoadWholeLow begins reading from.
            return new object[] { 2017, data.ToArray() };
        }
        
        public static object[] SetLowStartDate(string date)
        {
            // A date takes two registers, 2019 and 2020, so the start time setter that follows
            // targets 2021.
            return new object[] { 2019, GetSetMethods.SetDate(date) };
        }

        public static object[] SetLowStartTime(string time)
        {
            return new object[] { 2021, GetSetMethods.SetTime(time) };
        }

        public static object[] SetLowEndDate(string date)
        {
            return new object[] { 2022, GetSetMethods.SetDate(date) };
        }

        public static object[] SetLowEndTime(string time)
        {
            return new object[] { 2024, GetSetMethods.SetTime(time) };
        }

        /// <summary>
        /// The temperature occupies register 2018 alone, between the active flag at 2017 and the
        /// start date at 2019.
        /// </summary>
        public static object[] SetLowTemp(int temp)
        {
            return new object[] { 2018, GetSetMethods.SetIntTemp(temp) };
        }

        /// <summary>
        /// Writes the whole of register 2017, so its first byte is forced to zero rather than
        /// carried over from a read.
        /// </summary>
        public static object[] SetLowActive(bool active)
        {
            return new object[] { 2017, new byte[2] { 0, GetSetMethods.SetBool(active) } };
        }

        /// <summary>
        /// Reads registers 1984 to 2000, the unit configuration that SetWholeUnitConfig and the
        /// Unit setters below address.
        /// </summary>
        public static ushort[] LoadWholeUnitConfig()
        {
            return new ushort[2] { 1984, 17 };
        }
        
        /// <summary>
        /// Bytes go out in register order from 1984, two per register. The IP, mask and gateway
        /// take two registers each (1988, 1990, 1992). The web port and the Ethernet port take one
        /// each (1994, 1995). The flags follow from 1996 to 1999, in the same pairing the
        /// single-field setters use.
        /// </summary>
        public static object[] SetWholeUnitConfig(byte address, bool isHeatSeason, byte count, byte countKcCool, byte countKc, bool isShownTariff, float hysteresis, byte isModulFreeze, float temp, string ipAdress, string mask, string gate, int webPort, int ethPort, bool isEthernet, bool isWeb, bool isModbus, bool isCompatible, bool isLowModem, byte version, bool saver, byte language)
        {
            // Heat season is stored inverted, so true is written as SetBool(false). The cooling
            // and heating KC counts share one byte as nibbles: countKcCool 2 and countKc 3 give
            // 2*16+3 = 35 (0x23), and counts above 15 spill into the other nibble or are cut off
            // by the byte cast. Hysteresis is kept in tenths, so 0.5 becomes 5, using Math.Round's
            // default half-to-even rounding. temp is truncated to a whole byte.
            List<byte> data = new List<byte>() { address, GetSetMethods.SetBool(!isHeatSeason), count, (byte)(countKcCool * 16 + countKc), GetSetMethods.SetBool(isShownTariff), (byte)Math.Round(hysteresis * 10), isModulFreeze, (byte)temp };

            data.AddRange(GetSetMethods.SetIp(ipAdress));
            data.AddRange(GetSetMethods.SetIp(mask));
            data.AddRange(GetSetMethods.SetIp(gate));
            data.AddRange(GetSetMethods.SetPort(webPort));
            data.AddRange(GetSetMethods.SetPort(ethPort));

            data.Add(GetSetMethods.SetBool(isEthernet));
            data.Add(GetSetMethods.SetBool(isWeb));
            data.Add(GetSetMethods.SetBool(isModbus));
            data.Add(GetSetMethods.SetBool(isCompatible));
            data.Add(GetSetMethods.SetBool(isLowModem));

            data.Add(version);
            data.Add(GetSetMethods.SetBool(saver));
            data.Add(language);

            // The start register matches LoadWholeUnitConfig, so a read followed by this write
            // covers the same block from 1984.
            return new object[] { 1984, data.ToArray() };
        }
        
        /// <summary>
        /// UnitAddress and UnitHeatseason read the same register, 1984. Its first byte is the
        /// address and its second the inverted season flag.
        /// </summary>
        public static ushort[] UnitAddress()
        {
            return new ushort[2] { 1984, 1 };
        }
        
        /// <summary>
        /// The season byte is written as given, so the caller passes the raw byte read from 1984,
        /// already in the inverted form that UnitSetHeatseason produces.
        /// </summary>
        public static object[] UnitSetAddress(byte address, byte season)
        {
            return new object[] { 1984, new byte[2] { address, season } };
        }
        
        public static ushort[] UnitHeatseason()
        {
            return new ushort[2] { 1984, 1 };
        }
        
        /// <summary>
        /// Inverts isHeatSeason just as SetWholeUnitConfig does. address must be the value already
        /// in the first byte of 1984, or that byte is overwritten.
        /// </summary>
        public static object[] UnitSetHeatseason(bool isHeatSeason, byte address)
        {
            return new object[] { 1984, new byte[2] { address, GetSetMethods.SetBool(!isHeatSeason) } };
        }
        
        /// <summary>
        /// Register 1985 holds the circle count in its first byte and the packed KC byte in its
        /// second. UnitKcnet reads the same register.
        /// </summary>
        public static ushort[] UnitCirclescount()
        {
            return new ushort[2] { 1985, 1 };
        }
        
        /// <summary>
        /// kcnet is sent as given, so it must already be the packed nibble byte read from 1985.
        /// </summary>
        public static object[] UnitSetCirclescount(byte count, byte kcnet)
        {
            return new object[] { 1985, new byte[2] { count, kcnet } };
        }
        
        public static ushort[] UnitKcnet()
        {
            return new ushort[2] { 1985, 1 };
        }
        
        /// <summary>
        /// Rebuilds the packed byte from both counts, with the cool count in the high nibble:
        /// countCool 1 and count 5 give 21 (0x15). circlescount carries the register's first byte
        /// back unchanged.
        /// </summary>
        public static object[] UnitSetKcnet(byte count, byte countCool, byte circlescount)
        {
            byte kcnet = (byte)((countCool * 16) + count);
            return new object[] { 1985, new byte[2] { circlescount, kcnet } };
        }
        
        /// <summary>
        /// In register 1986 the first byte is the tariff display flag and the second the hysteresis
        /// in tenths. UnitHysteresis reads the same register.
        /// </summary>
        public static ushort[] UnitShowtariff()
        {
            return new ushort[2] { 1986, 1 };
        }
        
        /// <summary>
        /// hysteresis here is the raw tenths byte read from 1986, not a float, and it is passed
        /// through unchanged.
        /// </summary>
        public static object[] UnitSetShowtariff(bool isShown, byte hysteresis)
        {
            return new object[] { 1986, new byte[2] { GetSetMethods.SetBool(isShown), hysteresis } };
        }
        
        /// <summary>
        /// Register 1998 pairs the low-modem flag with the version byte, which the caller passes
        /// back as read. UnitVersion reads this register.
        /// </summary>
        public static object[] UnitSetLowmodem(bool isShown, byte version)
        {
            return new object[] { 1998, new byte[2] { GetSetMethods.SetBool(isShown), version } };
        }
        
        public static ushort[] UnitHysteresis()
        {
            return new ushort[2] { 1986, 1 };
        }
        
        /// <summary>
        /// Hysteresis is scaled to tenths and rounded, so 1.2 becomes 12. unitTariff is the first
        /// byte of 1986, carried over.
        /// </summary>
        public static object[] UnitSetHysteresis(float hysteresis, byte unitTariff)
        {
            return new object[] { 1986, new byte[2] { unitTariff, (byte)Math.Round(hysteresis * 10) } };
        }
        
        public static ushort[] UnitBackcompatible()
        {
            return new ushort[2] { 1997, 1 };
        }
        
        /// <summary>
        /// Register 1997 holds the Modbus flag first and the compatibility flag second, so this
        /// setter and UnitSetModbus each pass the other's byte through.
        /// </summary>
        public static object[] UnitSetBackcompatible(bool isCompatible, byte modbus)
        {
            return new object[] { 1997, new byte[2] { modbus, GetSetMethods.SetBool(isCompatible) } };
        }
        
        public static ushort[] UnitFreezzeHeat()
        {
            return new ushort[2] { 1987, 1 };
        }
        
        /// <summary>
        /// UnitSetFreezzeHeat and UnitSetTempfreezze both rewrite register 1987, with the freeze
        /// byte first and the temperature second.
        /// </summary>
        public static object[] UnitSetFreezzeHeat(byte isModulFreeze, byte temp)
        {
            return new object[] { 1987, new byte[2] { isModulFreeze, temp } };
        }
        
        public static ushort[] UnitTempfreezze()
        {
            return new ushort[2] { 1987, 1 };
        }
        
        /// <summary>
        /// The float temperature is truncated by the byte cast, so 4.9 goes out as 4 and negative
        /// values do not fit.
        /// </summary>
        public static object[] UnitSetTempfreezze(byte modulFreeze, float temp)
        {
            return new object[] { 1987, new byte[2] { modulFreeze, (byte)temp } };
        }
        
        /// <summary>
        /// UnitHysteresisFreezze and UnitModfreezze share register 2000, the last one that
        /// LoadWholeUnitConfig reads.
        /// </summary>
        public static ushort[] UnitHysteresisFreezze()
        {
            return new ushort[2] { 2000, 1 };
        }
        
        public static object[] UnitSetHysteresisFreezze(byte modulFreeze, byte temp)
        {
            // Both bytes are written raw: modulFreeze is the first byte as read, and temp replaces
            // the second.
            return new object[] { 2000, new byte[2] { modulFreeze, temp } };
        }
        
        public static ushort[] UnitModfreezze()
        {
            return new ushort[2] { 2000, 1 };
        }
        
        public static object[] UnitSetModfreezze(bool isModulFreeze, byte temp)
        {
            // The flag here is encoded through SetBool, while temp carries the register's second
            // byte over.
            return new object[] { 2000, new byte[2] { GetSetMethods.SetBool(isModulFreeze), temp } };
        }
        
        public static ushort[] UnitEthactive()
        {
            return new ushort[2] { 1996, 1 };
        }
        
        /// <summary>
        /// Register 1996 holds the Ethernet flag first and the web flag second. UnitWebactive reads
        /// the same register.
        /// </summary>
        public static object[] UnitSetEthactive(bool isEthernet, byte web)
        {
            return new object[] { 1996, new byte[2] { GetSetMethods.SetBool(isEthernet), web } };
        }
        
        public static ushort[] UnitWebactive()
        {
            return new ushort[2] { 1996, 1 };
        }
        
        /// <summary>
        /// ethernet is the first byte of 1996 as read, so only the web flag changes.
        /// </summary>
        public static object[] UnitSetWebactive(bool isWeb, byte ethernet)
        {
            return new object[] { 1996, new byte[2] { ethernet, GetSetMethods.SetBool(isWeb) } };
        }
        
        /// <summary>
        /// The address setters write two registers each, at 1988, 1990 and 1992. The encoding comes
        /// from SetIp.
        /// </summary>
        public static object[] UnitSetEthipaddress(string ipAdress)
        {
            return new object[] { 1988, GetSetMethods.SetIp(ipAdress) };
        }
        
        public static object[] UnitSetEthmask(string mask)
        {
            return new object[] { 1990, GetSetMethods.SetIp(mask) };
        }
        
        public static object[] UnitSetEthgw(string gate)
        {
            return new object[] { 1992, GetSetMethods.SetIp(gate) };
        }
        
        public static object[] UnitSetEthlistenport(int port)
        {
            // The Ethernet port is one register at 1995, right after the web port at 1994,
            // matching their order in SetWholeUnitConfig.
            return new object[] { 1995, GetSetMethods.SetPort(port) };
        }
        
        public static object[] UnitSetWeblistenport(int port)
        {
            return new object[] { 1994, GetSetMethods.SetPort(port) };
        }
        
        public static ushort[] UnitModbus()
        {
            return new ushort[2] { 1997, 1 };
        }
        
        /// <summary>
        /// The Modbus flag goes first in 1997, and backComp carries the compatibility byte over.
        /// </summary>
        public static object[] UnitSetModbus(bool isModbus, byte backComp)
        {
            return new object[] { 1997, new byte[2] { GetSetMethods.SetBool(isModbus), backComp } };
        }
        
        public static ushort[] UnitVersion()
        {
            return new ushort[2] { 1998, 1 };
        }
        
        /// <summary>
        /// Register 1999 pairs the saver flag with the language byte. UnitLanguage reads the same
        /// register.
        /// </summary>
        public static ushort[] UnitSaver()
        {
            return new ushort[2] { 1999, 1 };
        }
        
        public static object[] UnitSetSaver(bool saver, byte language)
        {
            return new object[] { 1999, new byte[2] { GetSetMethods.SetBool(saver), language } };
        }
        
        public static ushort[] UnitLanguage()
        {
            return new ushort[2] { 1999, 1 };
        }
        
        /// <summary>
        /// Both bytes are written raw, so the caller supplies the saver byte exactly as read.
        /// </summary>
        public static object[] UnitSetLanguage(byte saver, byte language)
        {
            return new object[] { 1999, new byte[2] { saver, language } };
        }
        
        /// <summary>
        /// Each room's live values fill six registers starting at 2032, so room 2 starts at 2032+12
        /// = 2044. The card state sits at +3 (2035) and the manual temperature at +4 (2036). The
        /// ushort cast wraps any address above 65535.
        /// </summary>
        public static ushort[] LoadWholeOnline(int roomIndex)
        {
            return new ushort[2] { (ushort)(2032 + (roomIndex * 6)), 6 };
        }
        
        /// <summary>
        /// The manual temperature is encoded from its text form by SetFloatTemp and written at +4
        /// of the room's online block.
        /// </summary>
        public static object[] SetOnlineRoomManualTemperature(int roomIndex, string temp)
        {
            return new object[] { 2036 + (roomIndex * 6), GetSetMethods.SetFloatTemp(temp) };
        }
        
        /// <summary>
        /// Writes register +3 of the room's online block: tmp is the first byte carried over, and
        /// the encoded offset is the second.
        /// </summary>
        public static object[] SetOnlineRoomOffset(int roomIndex, float offset, byte tmp)
        {
            return new object[] { 2035 + (roomIndex * 6), new byte[2] { tmp, GetSetMethods.SetOffset(offset) } };
        }
        
        /// <summary>
        /// Reads only register +3 of the online block, the one SetOnlineRoomOffset rewrites.
        /// </summary>
        public static ushort[] GetOnlineRoomCard(int roomIndex)
        {
            return new ushort[2] { (ushort)(2035 + roomIndex * 6), 1 };
        }
        
        /// <summary>
        /// Room settings occupy 25 registers per room, starting at 0, so room 4 starts at 100. The
        /// name starts at +0. Flags and active are at +7, offset and KC at +8, virtual circle and
        /// output at +9, window at +10, input card at +11, and card and floor temperatures at +12.
        /// Modes run from +13 into +23, the begin week is the second byte of +23, and group and
        /// correction are at +24.
        /// </summary>
        public static ushort[] LoadWholeCircle(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25), 25 };
        }
        
        /// <summary>
        /// The payload follows the same register order as the single Room setters, starting at
        /// roomIndex*25. After the name, the bytes pair up into registers +7 to +24.
        /// </summary>
        public static object[] SetWholeCircle(int roomIndex, string name, bool activeLow, bool heatSeason, int typeHeating, bool isActive, float offset, byte coolkc, byte kcnet, int virtualCircle, int output, bool pwm, int window, int windowTemp, int card, int cardLowTemp, int cardTemp, int floorTemp, int[] modes, int beginWeek, int group, float correction)
        {
            List<byte> data = new List<byte>();
            data.AddRange(GetSetMethods.SetName(name));
            data.Add(GetSetMethods.SetMflags(activeLow, heatSeason, typeHeating));
            data.Add(GetSetMethods.SetBool(isActive));
            // The room offset is truncated to a whole byte rather than scaled, so 2.7 goes out as
            // 2.
            data.Add((byte)offset);
            // The cooling KC count is in the high nibble and the KC net in the low nibble, as in
            // the unit configuration.
            data.Add((byte)((coolkc * 16) + kcnet));
            // -1 means no virtual circle and is sent as 0xFF. Any other value is cast to a byte.
            data.Add(virtualCircle == -1 ? (byte)0xFF : (byte)virtualCircle);
            data.Add(GetSetMethods.SetOutput(output, pwm));
            data.Add((byte)window);
            data.Add((byte)windowTemp);
            data.Add((byte)card);
            data.Add((byte)cardLowTemp);
            data.Add((byte)cardTemp);
            data.Add((byte)floorTemp);
            data.AddRange(GetSetMethods.SetModes(modes));
            data.Add((byte)beginWeek);
            // Group numbers are stored one-based, so group 0 is sent as 1. -1, meaning no group,
            // is sent as 0xFF.
            data.Add(group == -1 ? (byte)0xFF : (byte)(group + 1));
            // Correction goes out in tenths as a signed byte: -1.5 gives -15, stored as 241
            // (0xF1). Only values from -12.8 to 12.7 fit.
            data.Add((byte)((sbyte)(correction * 10)));

            return new object[] { roomIndex * 25, data.ToArray() };
        }
        
        /// <summary>
        /// Writes only the name, starting at +0. The next field begins at +7.
        /// </summary>
        public static object[] RoomSetTitle(int roomIndex, string name)
        {
            return new object[] { roomIndex * 25, GetSetMethods.SetName(name) };
        }
        
        /// <summary>
        /// RoomActive, RoomActivelow, RoomHeatseason and RoomTypeheating all read register +7. Its
        /// first byte is the mflags byte and its second the active flag.
        /// </summary>
        public static ushort[] RoomActive(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 7), 1 };
        }
        
        public static object[] RoomSetActive(int roomIndex, bool status, byte mflagy)
        {
            // mflagy is the first byte as read and is sent back unchanged, so only the active flag
            // changes.
            return new object[] { roomIndex * 25 + 7, new byte[2] { mflagy, GetSetMethods.SetBool(status) } };
        }
        
        public static ushort[] RoomActivelow(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 7), 1 };
        }
        
        public static object[] RoomSetActivelow(int roomIndex, bool status, byte active, byte mflagy)
        {
            // SetActivelow merges the new flag into the mflags byte that was read, and active
            // carries the second byte over.
            return new object[] { roomIndex * 25 + 7, new byte[2] { GetSetMethods.SetActivelow(status, mflagy), active } };
        }
        
        public static ushort[] RoomHeatseason(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 7), 1 };
        }
        
        public static object[] RoomSetHeatseason(int roomIndex, bool status, byte active, byte mflagy)
        {
            // SetHeatseason changes only its part of mflagy, so the caller must pass the byte
            // freshly read from +7.
            return new object[] { roomIndex * 25 + 7, new byte[2] { GetSetMethods.SetHeatseason(status, mflagy), active } };
        }
        
        public static ushort[] RoomOffsetmax(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 8), 1 };
        }
        
        /// <summary>
        /// Register +8 holds the truncated offset first and the packed KC byte second, which kc
        /// carries over.
        /// </summary>
        public static object[] RoomSetOffsetmax(int roomIndex, float offset, byte kc)
        {
            return new object[] { roomIndex * 25 + 8, new byte[2] { (byte)offset, kc } };
        }
        
        public static ushort[] RoomActivekcnet(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 8), 1 };
        }
        
        /// <summary>
        /// kcnet is replaced by the packed byte, with coolkc in the high nibble: coolkc 1 and kcnet
        /// 4 give 20 (0x14).
        /// </summary>
        public static object[] RoomSetActivekcnet(int roomIndex, byte kcnet, byte offset, byte coolkc)
        {
            kcnet = (byte)((coolkc * 16) + kcnet);
            return new object[] { roomIndex * 25 + 8, new byte[2] { offset, kcnet } };
        }
        
        public static ushort[] RoomTypeheating(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 7), 1 };
        }
        
        public static object[] RoomSetTypeheating(int roomIndex, int type, byte active, byte mflagy)
        {
            // SetTypeheating places the heating type into the mflags byte that was read, leaving
            // its other bits to that method.
            return new object[] { roomIndex * 25 + 7, new byte[2] { GetSetMethods.SetTypeheating(type, mflagy), active } };
        }
        
        public static ushort[] RoomBeginweek(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 23), 1 };
        }
        
        /// <summary>
        /// Register +23 holds the last mode byte first (mode21, carried over) and the begin week
        /// second.
        /// </summary>
        public static object[] RoomSetBeginweek(int roomIndex, int beginWeek, byte mode21)
        {
            return new object[] { roomIndex * 25 + 23, new byte[2] { mode21, (byte)beginWeek } };
        }
        
        public static ushort[] RoomCorrection(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 24), 1 };
        }
        
        /// <summary>
        /// Register +24 holds the group byte first and the correction second. The correction is
        /// coded in tenths as a signed byte, as in SetWholeCircle.
        /// </summary>
        public static object[] RoomSetCorrection(int roomIndex, float correction, byte group)
        {
            return new object[] { roomIndex * 25 + 24, new byte[2] { group, (byte)((sbyte)(correction * 10)) } };
        }
        
        public static ushort[] RoomWindowlookup(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 10), 1 };
        }
        
        /// <summary>
        /// Register +10 holds the window byte first and the low window temperature second.
        /// RoomSetLowwindowtemp writes the same register with the roles swapped.
        /// </summary>
        public static object[] RoomSetWindowlookup(int roomIndex, int window, byte temp)
        {
            return new object[] { roomIndex * 25 + 10, new byte[2] { (byte)window, temp } };
        }
        
        /// <summary>
        /// Register +9 holds the virtual circle first and the output second. RoomSetOutputlookup
        /// takes the virtual circle byte as read, while RoomSetVirtualcircle below takes a new
        /// value and maps -1 to 255.
        /// </summary>
        public static object[] RoomSetOutputlookup(int roomIndex, int output, bool pwm, byte virtualCircle)
        {
            return new object[] { roomIndex * 25 + 9, new byte[2] { virtualCircle, GetSetMethods.SetOutput(output, pwm) } };
        }

        public static object[] RoomSetVirtualcircle(int roomIndex, int virtualCircle, int output, bool pwm)
        {
            if (virtualCircle == -1) { virtualCircle = 255; }
            return new object[] { roomIndex * 25 + 9, new byte[2] { (byte)virtualCircle, GetSetMethods.SetOutput(output, pwm) } };
        }

        public static ushort[] RoomInputcardlookup(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 11), 1 };
        }
        
        /// <summary>
        /// Register +11 holds the input card byte first and the low card temperature second.
        /// RoomSetLowinputcardtemp writes the same register with the roles reversed.
        /// </summary>
        public static object[] RoomSetInputcardlookup(int roomIndex, int card, byte temp)
        {
            return new object[] { roomIndex * 25 + 11, new byte[2] { (byte)card, temp } };
        }
        
        public static ushort[] RoomLowwindowtemp(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 10), 1 };
        }
        
        public static object[] RoomSetLowwindowtemp(int roomIndex, int temp, byte window)
        {
            return new object[] { roomIndex * 25 + 10, new byte[2] { window, (byte)temp } };
        }
        
        public static ushort[] RoomActivationcardtemp(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 12), 1 };
        }
        
        /// <summary>
        /// Register +12 holds the activation card temperature first and the floor temperature
        /// second. temp2 is whichever byte is carried over, which is why RoomSetFloortemp puts it
        /// first.
        /// </summary>
        public static object[] RoomSetActivationcardtemp(int roomIndex, int temp, byte temp2)
        {
            return new object[] { roomIndex * 25 + 12, new byte[2] { (byte)temp, temp2 } };
        }
        
        public static ushort[] RoomFloortemp(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 12), 1 };
        }
        
        public static object[] RoomSetFloortemp(int roomIndex, int temp, byte temp2)
        {
            return new object[] { roomIndex * 25 + 12, new byte[2] { temp2, (byte)temp } };
        }
        
        public static ushort[] RoomLowinputcardtemp(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 11), 1 };
        }
        
        public static object[] RoomSetLowinputcardtemp(int roomIndex, int temp, byte card)
        {
            return new object[] { roomIndex * 25 + 11, new byte[2] { card, (byte)temp } };
        }
        
        /// <summary>
        /// Modes go out in three writes: eight from +13 (four registers), eight from +17, then five
        /// from +21. The last of those registers also holds the begin week passed in.
        /// </summary>
        public static object[] RoomSetFirstEightModes(int roomIndex, int[] modes)
        {
            return new object[] { roomIndex * 25 + 13, GetSetMethods.SetEightModes(modes) };
        }
        
        public static object[] RoomSetSecondEightModes(int roomIndex, int[] modes)
        {
            return new object[] { roomIndex * 25 + 17, GetSetMethods.SetEightModes(modes) };
        }
        
        /// <summary>
        /// Reads register +23 to obtain the last mode byte and the begin week before a partial
        /// write of either.
        /// </summary>
        public static ushort[] RoomGetLastMode(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 23), 1 };
        }
        
        /// <summary>
        /// beginWeek is the byte read from +23 and is written back after the five modes so the
        /// third register stays whole.
        /// </summary>
        public static object[] RoomSetLastFiveModes(int roomIndex, int[] modes, byte beginWeek)
        {
            return new object[] { roomIndex * 25 + 21, GetSetMethods.SetFiveModes(modes, beginWeek) };
        }
        
        public static ushort[] RoomBelongsToGroup(int roomIndex)
        {
            return new ushort[2] { (ushort)(roomIndex * 25 + 24), 1 };
        }
        
        /// <summary>
        /// Uses the same one-based group coding as SetWholeCircle: group 2 is stored as 3, and -1
        /// as 0xFF.
        /// </summary>
        public static object[] RoomSetBelongsToGroup(int roomIndex, int group, byte correction)
        {
            byte tmp;
            if (group == -1)
            {
                tmp = 0xFF;
            }
            else
            {
                tmp = (byte)(group + 1);
            }
            return new object[] { roomIndex * 25 + 24, new byte[2] { tmp, correction } };
        }
        
        /// <summary>
        /// Each mode takes 23 registers starting at 1248: seven for the name, then eight time and
        /// temperature pairs. Time k sits at +7+2k and temperature k at +8+2k. Mode 1 starts at
        /// 1271, so its time 3 is at 1271+13 = 1284.
        /// </summary>
        public static ushort[] LoadWholeMode(int modeIndex)
        {
            return new ushort[2] { (ushort)(1248 + (modeIndex * 23)), 23 };
        }
        
        /// <summary>
        /// Writes the name, then the eight pairs in time-then-temperature order, one register each,
        /// matching the ModeSetTime and ModeSetTemp addresses below.
        /// </summary>
        public static object[] SetWholeMode(int modeIndex, string name, string time0, string temp0, string time1, string temp1, string time2, string temp2, string time3, string temp3, string time4, string temp4, string time5, string temp5, string time6, string temp6, string time7, string temp7)
        {
            List<byte> data = new List<byte>();
            data.AddRange(GetSetMethods.SetName(name));
            data.AddRange(GetSetMethods.SetModeTime(time0));
            data.AddRange(GetSetMethods.SetModeTemp(temp0));
            data.AddRange(GetSetMethods.SetModeTime(time1));
            data.AddRange(GetSetMethods.SetModeTemp(temp1));
            data.AddRange(GetSetMethods.SetModeTime(time2));
            data.AddRange(GetSetMethods.SetModeTemp(temp2));
            data.AddRange(GetSetMethods.SetModeTime(time3));
            data.AddRange(GetSetMethods.SetModeTemp(temp3));
            data.AddRange(GetSetMethods.SetModeTime(time4));
            data.AddRange(GetSetMethods.SetModeTemp(temp4));
            data.AddRange(GetSetMethods.SetModeTime(time5));
            data.AddRange(GetSetMethods.SetModeTemp(temp5));
            data.AddRange(GetSetMethods.SetModeTime(time6));
            data.AddRange(GetSetMethods.SetModeTemp(temp6));
            data.AddRange(GetSetMethods.SetModeTime(time7));
            data.AddRange(GetSetMethods.SetModeTemp(temp7));

            return new object[] { 1248 + (modeIndex * 23), data.ToArray() };
        }
        
        /// <summary>
        /// Writes only the name registers at the start of the mode block, leaving the times and
        /// temperatures untouched.
        /// </summary>
        public static object[] ModeSetTitle(int modeIndex, string modeName)
        {
            return new object[] { 1248 + (modeIndex * 23), GetSetMethods.SetName(modeName) };
        }
        
        /// <summary>
        /// Time k of a mode is at 1255 + 2k + 23*modeIndex, so time 0 of mode 0 is at 1255.
        /// </summary>
        public static object[] ModeSetTime0(int modeIndex, string time)
        {
            return new object[] { 1255 + (modeIndex * 23), GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ModeSetTime1(int modeIndex, string time)
        {
            return new object[] { 1257 + (modeIndex * 23), GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ModeSetTime2(int modeIndex, string time)
        {
            return new object[] { 1259 + (modeIndex * 23), GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ModeSetTime3(int modeIndex, string time)
        {
            return new object[] { 1261 + (modeIndex * 23), GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ModeSetTime4(int modeIndex, string time)
        {
            return new object[] { 1263 + (modeIndex * 23), GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ModeSetTime5(int modeIndex, string time)
        {
            return new object[] { 1265 + (modeIndex * 23), GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ModeSetTime6(int modeIndex, string time)
        {
            return new object[] { 1267 + (modeIndex * 23), GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ModeSetTime7(int modeIndex, string time)
        {
            return new object[] { 1269 + (modeIndex * 23), GetSetMethods.SetModeTime(time) };
        }
        
        /// <summary>
        /// Temperature k is one register after its time, at 1256 + 2k + 23*modeIndex.
        /// </summary>
        public static object[] ModeSetTemp0(int modeIndex, string temp)
        {
            return new object[] { 1256 + (modeIndex * 23), GetSetMethods.SetModeTemp(temp) };
        }
        
        public static object[] ModeSetTemp1(int modeIndex, string temp)
        {
            return new object[] { 1258 + (modeIndex * 23), GetSetMethods.SetModeTemp(temp) };
        }
        
        public static object[] ModeSetTemp2(int modeIndex, string temp)
        {
            return new object[] { 1260 + (modeIndex * 23), GetSetMethods.SetModeTemp(temp) };
        }
        
        public static object[] ModeSetTemp3(int modeIndex, string temp)
        {
            return new object[] { 1262 + (modeIndex * 23), GetSetMethods.SetModeTemp(temp) };
        }
        
        public static object[] ModeSetTemp4(int modeIndex, string temp)
        {
            return new object[] { 1264 + (modeIndex * 23), GetSetMethods.SetModeTemp(temp) };
        }
        
        public static object[] ModeSetTemp5(int modeIndex, string temp)
        {
            return new object[] { 1266 + (modeIndex * 23), GetSetMethods.SetModeTemp(temp) };
        }
        
        public static object[] ModeSetTemp6(int modeIndex, string temp)
        {
            return new object[] { 1268 + (modeIndex * 23), GetSetMethods.SetModeTemp(temp) };
        }
        
        public static object[] ModeSetTemp7(int modeIndex, string temp)
        {
            return new object[] { 1270 + (modeIndex * 23), GetSetMethods.SetModeTemp(temp) };
        }
        
        /// <summary>
        /// The unit clock spans three registers from 2027. SetUnitDateTime below writes them in one
        /// payload.
        /// </summary>
        public static ushort[] UnitDateTime()
        {
            return new ushort[2] { 2027, 3 };
        }
        
        public static object[] SetUnitDateTime(string date, string time)
        {
            return new object[] { 2027, GetSetMethods.SetUnitDateTime(date, time) };
        }

        /// <summary>
        /// Groups use 28 registers each, starting at 828, so group 1 starts at 856. The layout
        /// follows the room block from +0 to +23 (addresses 835 to 851 are +7 to +23). Four
        /// registers from +24 (852) then hold the member circles in place of group and correction.
        /// </summary>
        public static ushort[] LoadWholeGroup(int groupIndex)
        {
            return new ushort[2] { (ushort)(828 + 28 * groupIndex), 28 };
        }

        /// <summary>
        /// Builds the same byte sequence as SetWholeCircle for the shared fields, in the same
        /// register order.
        /// </summary>
        public static object[] SetWholeGroup(int groupIndex, string name, bool activeLow, bool heatSeason, int typeHeating, bool isActive, float offset, byte coolkc, byte kcnet, int output, bool pwm, int window, int windowTemp, int card, int cardLowTemp, int cardTemp, int floorTemp, int[] modes, int beginWeek, bool[] circles)
        {
            List<byte> data = new List<byte>();
            data.AddRange(GetSetMethods.SetName(name));
            data.Add(GetSetMethods.SetMflags(activeLow, heatSeason, typeHeating));
            data.Add(GetSetMethods.SetBool(isActive));
            // The group offset is stored in tenths and truncated, so 1.25 goes out as 12.
            data.Add((byte)(offset * 10));
            data.Add((byte)((coolkc * 16) + kcnet));
            data.Add(255);//inactive this option in group
            data.Add(GetSetMethods.SetOutput(output, pwm));
            data.Add((byte)window);
            data.Add((byte)windowTemp);
            data.Add((byte)card);
            data.Add((byte)cardLowTemp);
            data.Add((byte)cardTemp);
            data.Add((byte)floorTemp);
            data.AddRange(GetSetMethods.SetModes(modes));
            data.Add((byte)beginWeek);
            // The circle membership is written last, from register +24 (852 for group 0), the same
            // place GroupSetCircles writes it.
            data.AddRange(GetSetMethods.SetCirclesToGroup(groupIndex, circles));

            return new object[] { 828 + (28 * groupIndex), data.ToArray() };
        }

        /// <summary>
        /// Writes only the group name, starting at 828 + 28*groupIndex.
        /// </summary>
        public static object[] GroupSetTitle(int groupIndex, string name)
        {
            return new object[] { (28 * groupIndex) + 828, GetSetMethods.SetName(name) };
        }
        
        public static ushort[] GroupActive(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 835), 1 };
        }
        
        public static object[] GroupSetActive(int groupIndex, bool status, byte mflagy)
        {
            // Convert.ToByte turns true into 1 and false into 0. mflagy keeps the first byte as
            // read.
            return new object[] { 28 * groupIndex + 835, new byte[2] { mflagy, Convert.ToByte(status) } };
        }
        
        public static ushort[] GroupActivelow(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 835), 1 };
        }
        
        public static object[] GroupSetActivelow(int groupIndex, bool status, byte active, byte mflagy)
        {
            // Same pairing as the room version: the merged mflags byte first and the active byte
            // carried over second.
            return new object[] { 28 * groupIndex + 835, new byte[2] { GetSetMethods.SetActivelow(status, mflagy), active } };
        }
        
        public static ushort[] GroupHeatseason(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 835), 1 };
        }
        
        public static object[] GroupSetHeatseason(int groupIndex, bool status, byte active, byte mflagy)
        {
            return new object[] { 28 * groupIndex + 835, new byte[2] { GetSetMethods.SetHeatseason(status, mflagy), active } };
        }
        
        public static ushort[] GroupOffsetmax(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 836), 1 };
        }
        
        /// <summary>
        /// The offset is in tenths, as in SetWholeGroup, and kc is the second byte carried over.
        /// </summary>
        public static object[] GroupSetOffsetmax(int groupIndex, float offset, byte kc)
        {
            return new object[] { 28 * groupIndex + 836, new byte[2] { (byte)(offset * 10), kc } };
        }
        
        public static ushort[] GroupActivekcnet(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 836), 1 };
        }
        
        /// <summary>
        /// Unlike the room version, kcnet is sent as given, so the caller must pass the already
        /// packed byte.
        /// </summary>
        public static object[] GroupSetActivekcnet(int groupIndex, byte kcnet, byte offset)
        {
            return new object[] { 28 * groupIndex + 836, new byte[2] { offset, kcnet } };
        }
        
        public static ushort[] GroupTypeheating(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 835), 1 };
        }
        
        /// <summary>
        /// SetTypeheating rewrites the type bits of the mflags byte read from 835 + 28*groupIndex.
        /// </summary>
        public static object[] GroupSetTypeheating(int groupIndex, int type, byte active, byte mflagy)
        {
            return new object[] { 28 * groupIndex + 835, new byte[2] { GetSetMethods.SetTypeheating(type, mflagy), active } };
        }
        
        public static ushort[] GroupBeginweek(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 851), 1 };
        }
        
        /// <summary>
        /// Register +23 (851) holds the last mode byte first and the begin week second.
        /// </summary>
        public static object[] GroupSetBeginweek(int groupIndex, int beginWeek, byte mode21)
        {
            return new object[] { 28 * groupIndex + 851, new byte[2] { mode21, (byte)beginWeek } };
        }
        
        public static ushort[] GroupWindowlookup(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 838), 1 };
        }
        
        /// <summary>
        /// Register +10 (838) holds the window byte first and the low window temperature second.
        /// </summary>
        public static object[] GroupSetWindowlookup(int groupIndex, int window, byte temp)
        {
            return new object[] { 28 * groupIndex + 838, new byte[2] { (byte)window, temp } };
        }

        /// <summary>
        /// Register +9 (837): the first byte is the one passed as beginWeek, and the output goes
        /// second as a plain byte cast.
        /// </summary>
        public static object[] GroupSetOutputlookup(int groupIndex, int output, byte beginWeek)
        {
            return new object[] { 28 * groupIndex + 837, new byte[2] { beginWeek, (byte)output } };
        }
        
        public static ushort[] GroupInputcardlookup(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 839), 1 };
        }
        
        /// <summary>
        /// Register +11 (839) holds the card byte first and the low card temperature second.
        /// </summary>
        public static object[] GroupSetInputcardlookup(int groupIndex, int card, byte temp)
        {
            return new object[] { 28 * groupIndex + 839, new byte[2] { (byte)card, temp } };
        }
        
        public static ushort[] GroupLowwindowtemp(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 838), 1 };
        }
        
        public static object[] GroupSetLowwindowtemp(int groupIndex, int temp, byte window)
        {
            return new object[] { 28 * groupIndex + 838, new byte[2] { window, (byte)temp } };
        }
        
        public static ushort[] GroupLowinputcardtemp(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 839), 1 };
        }
        
        public static object[] GroupSetLowinputcardtemp(int groupIndex, int temp, byte card)
        {
            return new object[] { 28 * groupIndex + 839, new byte[2] { card, (byte)temp } };
        }

        public static object[] GroupSetFirstEightModes(int groupIndex, int[] modes)
        {
            // Eight mode bytes go into four registers from +13 (841). The second eight start four
            // registers later, at 845.
            return new object[] { 28 * groupIndex + 841, GetSetMethods.SetEightModes(modes) };
        }
        
        public static object[] GroupSetSecondEightModes(int groupIndex, int[] modes)
        {
            return new object[] { 28 * groupIndex + 845, GetSetMethods.SetEightModes(modes) };
        }
        
        /// <summary>
        /// Reads three registers from +21 (849): the last five mode bytes and the begin week byte.
        /// </summary>
        public static ushort[] GroupGetLastFiveModes(int groupIndex)
        {
            return new ushort[2] { (ushort)(28 * groupIndex + 849), 3 };
        }
        
        /// <summary>
        /// beginWeek fills the byte after the five modes, so the caller passes the value read by
        /// GroupGetLastFiveModes.
        /// </summary>
        public static object[] GroupSetLastFiveModes(int groupIndex, int[] modes, byte beginWeek)
        {
            return new object[] { 28 * groupIndex + 849, GetSetMethods.SetFiveModes(modes, beginWeek) };
        }
        
        /// <summary>
        /// Writes the membership bits from register +24 (852 for group 0).
        /// </summary>
        public static object[] GroupSetCircles(int groupIndex, bool[] circles)
        {
            return new object[] { 28 * groupIndex + 852 , GetSetMethods.SetCirclesToGroup(groupIndex, circles) };
        }
        
        /// <summary>
        /// Reads two registers from 2015: active and mode at 2015, correction at 2016.
        /// </summary>
        public static ushort[] LoadWholeLowWtr()
        {
            return new ushort[2] { 2015, 2 };
        }
        
        /// <summary>
        /// Reads two registers from 2030. WtrSetTemp writes the second of them, 2031.
        /// </summary>
        public static ushort[] LoadWholeHighWtr()
        {
            return new ushort[2] { 2030, 2 };
        }
        
        public static ushort[] WtrActive()
        {
            return new ushort[2] { 2015, 1 };
        }
        
        /// <summary>
        /// Convert.ToByte gives 1 or 0, and mode carries the second byte of 2015 over.
        /// </summary>
        public static object[] WtrSetActive(bool active, byte mode)
        {
            return new object[] { 2015, new byte[2] { Convert.ToByte(active), mode } };
        }
        
        public static ushort[] WtrMode()
        {
            return new ushort[2] { 2015, 1 };
        }
        
        /// <summary>
        /// -1 means no mode and is stored as 0xFF. active is the first byte carried over.
        /// </summary>
        public static object[] WtrSetMode(byte active, int mode)
        {
            byte tmp = 0xFF;
            if (mode != -1)
            {
                tmp = (byte)mode;
            }
            return new object[] { 2015, new byte[2] { active, tmp } };
        }
        
        /// <summary>
        /// The first byte is forced to zero. The correction goes out in tenths as a signed byte, so
        /// 0.5 gives 5 and -0.5 gives 251.
        /// </summary>
        public static object[] WtrSetCorrection(float correction)
        {
            return new object[] { 2016, new byte[2] { 0, (byte)((sbyte)(correction * 10)) } };
        }
        
        /// <summary>
        /// temp is truncated to an int before encoding, so 21.8 goes out as 21.
        /// </summary>
        public static object[] WtrSetTemp(float temp)
        {
            return new object[] { 2031, GetSetMethods.SetIntTemp((int)temp) };
        }
        
        /// <summary>
        /// Each KC net has two registers starting at 2224. The requirement and status register is
        /// the second one, at 2225 + 2*index.
        /// </summary>
        public static ushort[] LoadWholeKcNet(int kcnetIndex)
        {
            return new ushort[2] { (ushort)(2224 + kcnetIndex * 2), 2 };
        }
        
        /// <summary>
        /// requirement is the first byte as read, and status replaces the second.
        /// </summary>
        public static object[] KcNetSetStatus(int kcnetIndex, byte requirement, byte status)
        {
            return new object[] { 2225 + kcnetIndex * 2, new byte[2] { requirement, status } };
        }
        
        public static ushort[] KcNetRequirement(int kcnetIndex)
        {
            return new ushort[2] { (ushort)(2225 + kcnetIndex * 2), 1 };
        }
        
        public static ushort[] HdoState()
        {
            return new ushort[2] { 2026, 1 };
        }
        
        /// <summary>
        /// Register 2026 is shared with UnitSetModBlc64, which writes the same two bytes.
        /// </summary>
        public static object[] HdoSetState(byte modBlc64, byte state)
        {
            return new object[] { 2026, new byte[2] { modBlc64, state } };
        }
        
        /// <summary>
        /// Reads fourteen registers from 2001: the login from 2001 and the password from 2008,
        /// seven registers each.
        /// </summary>
        public static ushort[] LoadWholeWebLogin()
        {
            return new ushort[2] { 2001, 14 };
        }
        
        public static object[] SetWebLogin(string name)
        {
            // The login is encoded by SetWebLogin into the seven registers from 2001.
            return new object[] { 2001, GetSetMethods.SetWebLogin(name) };
        }
        
        public static object[] SetWebPassword(string password)
        {
            // The password uses the same encoder as the login and starts right after it, at 2008.
            return new object[] { 2008, GetSetMethods.SetWebLogin(password) };
        }
        
        /// <summary>
        /// Uses the same addresses as SetWebLogin and SetWebPassword, with the text encoded by
        /// SetWebLoginShiftXor instead.
        /// </summary>
        public static object[] SetWebLoginShiftXor(string name)
        {
            return new object[] { 2001, GetSetMethods.SetWebLoginShiftXor(name) };
        }
        
        public static object[] SetWebPasswordShiftXor(string password)
        {
            return new object[] { 2008, GetSetMethods.SetWebLoginShiftXor(password) };
        }
        
        /// <summary>
        /// Three registers hold the six bytes of the MAC address.
        /// </summary>
        public static ushort[] MacAddress()
        {
            return new ushort[2] { 2240, 3 };
        }
        
        /// <summary>
        /// SetMac encodes the text form of the address into the payload for 2240.
        /// </summary>
        public static object[] MacSetAddress(string mac)
        {
            return new object[] { 2240, GetSetMethods.SetMac(mac) };
        }
        
        public static ushort[] GlobalKc()
        {
            return new ushort[2] { 2243, 1 };
        }
        
        /// <summary>
        /// eeprom is the first byte of 2243 as read by EepromSize. The second byte packs the heat
        /// and cool flags through SetGlobalKc.
        /// </summary>
        public static object[] SetGlobalKc(byte eeprom, bool heat, bool cool)
        {
            return new object[] { 2243, new byte[2] { eeprom, GetSetMethods.SetGlobalKc(heat, cool) } };
        }
        
        public static ushort[] EepromSize()
        {
            return new ushort[2] { 2243, 1 };
        }
        
        public static ushort[] ShowGroup()
        {
            return new ushort[2] { 2244, 1 };
        }
        
        /// <summary>
        /// Register 2244 holds the show-group flag first and the output-type flag second. Each
        /// setter passes the other byte through.
        /// </summary>
        public static object[] SetShowGroup(bool show, byte outputTypeTogether)
        {
            return new object[] { 2244, new byte[2] { GetSetMethods.SetBool(show), outputTypeTogether } };
        }
        
        public static ushort[] HcOutputTypeTogether()
        {
            return new ushort[2] { 2244, 1 };
        }
        
        /// <summary>
        /// The show-group byte is carried over first, and the output-type flag is encoded by
        /// SetOutputTypetogether.
        /// </summary>
        public static object[] SetHcOutputTypeTogether(bool outputTypeTogether, byte showGroup)
        {
            return new object[] { 2244, new byte[2] { showGroup, GetSetMethods.SetOutputTypetogether(outputTypeTogether) } };
        }
        
        public static ushort[] TemperatureProfile()
        {
            return new ushort[2] { 2245, 1 };
        }
        
        /// <summary>
        /// Register 2245 holds the profile flag first and the reservation byte second.
        /// ReservationNearTempProfile reads the same register.
        /// </summary>
        public static object[] SetTemperatureProfile(bool temperatureProfile, byte reservation)
        {
            return new object[] { 2245, new byte[2] { GetSetMethods.SetBool(temperatureProfile), reservation } };
        }
        
        public static ushort[] ReservationNearTempProfile()
        {
            return new ushort[2] { 2245, 1 };
        }
        
        /// <summary>
        /// Reads four registers from 2246. SwitchModuleSetAll writes them in one payload.
        /// </summary>
        public static ushort[] LoadWholeSwitchModule()
        {
            return new ushort[2] { 2246, 4 };
        }
        
        public static object[] SwitchModuleSetAll(byte[] switchmodules)
        {
            return new object[] { 2246, GetSetMethods.SetSwitchingModules(switchmodules) };
        }
        
        /// <summary>
        /// RS units take 17 registers each, starting at 2277. The name starts at +0, active and
        /// calibration are at +7, maximum current at +8 and duration at +9. Seven modes run from
        /// +10, with the central flag as the second byte of +13. Chinks and intermediate are at
        /// +14, and comm position and maximum rotation time at +15.
        /// </summary>
        public static ushort[] LoadWholeRs(int rsIndex)
        {
            return new ushort[2] { (ushort)(2277 + rsIndex * 17), 17 };
        }
        
        /// <summary>
        /// This shorter overload stops after chinks and intermediate, so register +15 is not
        /// written.
        /// </summary>
        public static object[] SetWholeRs(int rsIndex, string name, bool active, bool status, string current, int duration, int[] modes, bool central, byte chinks, byte intermediate)
        {
            List<byte> data = new List<byte>();
            data.AddRange(GetSetMethods.SetName(name));
            data.Add(GetSetMethods.SetBool(active));
            data.Add(GetSetMethods.SetBool(status));
            data.AddRange(GetSetMethods.SetFloatTemp(current));
            data.AddRange(GetSetMethods.SetIntTemp(duration));

            data.AddRange(GetSetMethods.SetModes(modes));

            data.Add(GetSetMethods.SetBool(central));
            data.Add(chinks);
            data.Add(intermediate);

            return new object[] { 2277 + rsIndex * 17, data.ToArray() };
        }
        
        /// <summary>
        /// The longer overload also writes register +15: comm position first, then the maximum
        /// rotation time encoded by SetMaxRotationTime.
        /// </summary>
        public static object[] SetWholeRs(int rsIndex, string name, bool active, bool status, string current, int duration, int[] modes, bool central, byte chinks, byte intermediate, byte commPosition, float maxRotationTime)
        {
            List<byte> data = new List<byte>();
            data.AddRange(GetSetMethods.SetName(name));
            data.Add(GetSetMethods.SetBool(active));
            data.Add(GetSetMethods.SetBool(status));
            data.AddRange(GetSetMethods.SetFloatTemp(current));
            data.AddRange(GetSetMethods.SetIntTemp(duration));

            data.AddRange(GetSetMethods.SetModes(modes));

            data.Add(GetSetMethods.SetBool(central));
            data.Add(chinks);
            data.Add(intermediate);
            data.Add(commPosition);
            data.Add(GetSetMethods.SetMaxRotationTime(maxRotationTime));

            return new object[] { 2277 + rsIndex * 17, data.ToArray() };
        }
        
        /// <summary>
        /// Writes only the RS name, from 2277 + 17*rsIndex.
        /// </summary>
        public static object[] RsSetTitle(int rsIndex, string rsName)
        {
            return new object[] { 2277 + rsIndex * 17, GetSetMethods.SetName(rsName) };
        }
        
        /// <summary>
        /// There are two overloads: the bool one encodes through SetBool, and the int one casts the
        /// value to a byte as is. calibration is carried over in both.
        /// </summary>
        public static object[] RsSetActive(int rsIndex, bool status, byte calibration)
        {
            return new object[] { 2284 + rsIndex * 17, new byte[2] { GetSetMethods.SetBool(status), calibration } };
        }
        
        public static object[] RsSetActive(int rsIndex, int status, byte calibration)
        {
            return new object[] { 2284 + rsIndex * 17, new byte[2] { (byte)status, calibration } };
        }
        
        /// <summary>
        /// Writes the same register as RsSetActive: active first as read, calibration second.
        /// </summary>
        public static object[] RsSetCalibration(int rsIndex, bool status, byte active)
        {
            return new object[] { 2284 + rsIndex * 17, new byte[2] { active, GetSetMethods.SetBool(status) } };
        }
        
        /// <summary>
        /// The maximum current is encoded from text by SetFloatTemp into register +8.
        /// </summary>
        public static object[] RsSetMaxCurrent(int rsIndex, string current)
        {
            return new object[] { 2285 + rsIndex * 17, GetSetMethods.SetFloatTemp(current) };
        }
        
        public static object[] RsSetCurrentDuration(int rsIndex, int duration)
        {
            return new object[] { 2286 + rsIndex * 17, GetSetMethods.SetIntTemp(duration) };
        }
        
        /// <summary>
        /// The seven mode bytes plus central fill registers +10 to +13. central is the byte read
        /// back.
        /// </summary>
        public static object[] RsSetSevenModes(int rsIndex, int[] modes, byte central)
        {
            return new object[] { 2287 + rsIndex * 17, GetSetMethods.SetSevenModes(modes, central) };
        }
        
        public static object[] RsSetCentral(int rsIndex, bool central, byte mode7)
        {
            return new object[] { 2290 + rsIndex * 17, new byte[2] { mode7, GetSetMethods.SetBool(central) } };
        }
        
        /// <summary>
        /// RsSetChinks and RsSetIntermediate build the same request, so the caller supplies both
        /// bytes of register +14.
        /// </summary>
        public static object[] RsSetChinks(int rsIndex, byte chinks, byte intermediate)
        {
            return new object[] { 2291 + rsIndex * 17, new byte[2] { chinks, intermediate } };
        }
        
        public static object[] RsSetIntermediate(int rsIndex, byte chinks, byte intermediate)
        {
            return new object[] { 2291 + rsIndex * 17, new byte[2] { chinks, intermediate } };
        }
        
        /// <summary>
        /// commPosition is carried over first, and the rotation time is encoded by
        /// SetMaxRotationTime.
        /// </summary>
        public static object[] RsSetMaxRotationTime(int rsIndex, byte commPosition, float maxRotationTime)
        {
            return new object[] { 2292 + rsIndex * 17, new byte[2] { commPosition, GetSetMethods.SetMaxRotationTime(maxRotationTime) } };
        }
        
        /// <summary>
        /// Reads live RS data, five registers per unit, starting at 2943.
        /// </summary>
        public static ushort[] LoadWholeOnlineRs(int rsIndex)
        {
            return new ushort[2] { (ushort)(2943 + rsIndex * 5), 5 };
        }
        
        /// <summary>
        /// Programs take 15 registers each, starting at 2821: seven for the name, then four steps.
        /// Each step has a time register at +7+2k and a rotation/position register at +8+2k.
        /// </summary>
        public static ushort[] LoadWholeProgram(int programIndex)
        {
            return new ushort[2] { (ushort)(2821 + (programIndex * 15)), 15 };
        }
        
        /// <summary>
        /// Each step adds the time, then the rotation as a raw byte, then the position through
        /// SetPosition, in register order.
        /// </summary>
        public static object[] SetWholeProgram(int programIndex, string programName, string time0, int position0, string time1, int position1, string time2, int position2, string time3, int position3, int rotation0, int rotation1, int rotation2, int rotation3)
        {
            List<byte> data = new List<byte>();
            data.AddRange(GetSetMethods.SetName(programName));

            data.AddRange(GetSetMethods.SetModeTime(time0));
            data.Add((byte)rotation0);
            data.Add(GetSetMethods.SetPosition(position0));

            data.AddRange(GetSetMethods.SetModeTime(time1));
            data.Add((byte)rotation1);
            data.Add(GetSetMethods.SetPosition(position1));

            data.AddRange(GetSetMethods.SetModeTime(time2));
            data.Add((byte)rotation2);
            data.Add(GetSetMethods.SetPosition(position2));

            data.AddRange(GetSetMethods.SetModeTime(time3));
            data.Add((byte)rotation3);
            data.Add(GetSetMethods.SetPosition(position3));

            return new object[] { 2821 + programIndex * 15, data.ToArray() };
        }
        
        /// <summary>
        /// Writes only the program name, from 2821 + 15*programIndex.
        /// </summary>
        public static object[] ProgramSetTitle(int programIndex, string programName)
        {
            return new object[] { 2821 + programIndex * 15, GetSetMethods.SetName(programName) };
        }
        
        /// <summary>
        /// Time k of a program is at 2828 + 2k + 15*programIndex.
        /// </summary>
        public static object[] ProgramSetTime0(int programIndex, string time)
        {
            return new object[] { 2828 + programIndex * 15, GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ProgramSetTime1(int programIndex, string time)
        {
            return new object[] { 2830 + programIndex * 15, GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ProgramSetTime2(int programIndex, string time)
        {
            return new object[] { 2832 + programIndex * 15, GetSetMethods.SetModeTime(time) };
        }
        
        public static object[] ProgramSetTime3(int programIndex, string time)
        {
            return new object[] { 2834 + programIndex * 15, GetSetMethods.SetModeTime(time) };
        }
        
        /// <summary>
        /// ProgramSetPos and ProgramSetRotation with the same step number write the same register,
        /// rotation first and position second. The byte not being set is the one read back.
        /// </summary>
        public static object[] ProgramSetPos0(int programIndex, byte rotation, int position)
        {
            return new object[] { 2829 + programIndex * 15, new byte[2] { rotation, (byte)position } };
        }
        
        public static object[] ProgramSetPos1(int programIndex, byte rotation, int position)
        {
            return new object[] { 2831 + programIndex * 15, new byte[2] { rotation, (byte)position } };
        }
        
        public static object[] ProgramSetPos2(int programIndex, byte rotation, int position)
        {
            return new object[] { 2833 + programIndex * 15, new byte[2] { rotation, (byte)position } };
        }
        
        public static object[] ProgramSetPos3(int programIndex, byte rotation, int position)
        {
            return new object[] { 2835 + programIndex * 15, new byte[2] { rotation, (byte)position } };
        }
        
        /// <summary>
        /// Here position is the carried byte, and rotation is cast from int, so values outside 0 to
        /// 255 wrap.
        /// </summary>
        public static object[] ProgramSetRotation0(int programIndex, int rotation, byte position)
        {
            return new object[] { 2829 + programIndex * 15, new byte[2] { (byte)rotation, position } };
        }
        
        public static object[] ProgramSetRotation1(int programIndex, int rotation, byte position)
        {
            return new object[] { 2831 + programIndex * 15, new byte[2] { (byte)rotation, position } };
        }
        
        public static object[] ProgramSetRotation2(int programIndex, int rotation, byte position)
        {
            return new object[] { 2833 + programIndex * 15, new byte[2] { (byte)rotation, position } };
        }
        
        public static object[] ProgramSetRotation3(int programIndex, int rotation, byte position)
        {
            return new object[] { 2835 + programIndex * 15, new byte[2] { (byte)rotation, position } };
        }
        
        /// <summary>
        /// Reads 27 registers from 2250: active and RS number at 2250, ids from 2251, calibration
        /// duration at 2267, name from 2268, and central and config at 2275.
        /// </summary>
        public static ushort[] LoadWholeRsService()
        {
            return new ushort[2] { 2250, 27 };
        }
        
        /// <summary>
        /// ids are copied in as given, so their length decides where the duration lands. The single
        /// setters put the duration at 2267, so ids must be 32 bytes for this payload to line up.
        /// </summary>
        public static object[] SetWholeRsService(bool active, byte rsNum, byte[] ids, int duration, string name, bool central, bool config)
        {
            List<byte> data = new List<byte>() { GetSetMethods.SetBool(active), rsNum };
            data.AddRange(ids);
            data.AddRange(GetSetMethods.SetIntTemp(duration));
            data.AddRange(GetSetMethods.SetName(name));
            data.Add(GetSetMethods.SetBool(central));
            data.Add(GetSetMethods.SetBool(config));

            return new object[] { 2250, data.ToArray() };
        }
        
        /// <summary>
        /// rsNum is carried over as the second byte of 2250.
        /// </summary>
        public static object[] RsServiceSetActive(bool active, byte rsNum)
        {
            return new object[] { 2250, new byte[2] { GetSetMethods.SetBool(active), rsNum } };
        }
        
        public static object[] RsServiceSetRsNum(byte active, byte rsNum)
        {
            return new object[] { 2250, new byte[2] { active, rsNum } };
        }
        
        /// <summary>
        /// ids go out unchanged from 2251, and their length sets how many registers are written.
        /// </summary>
        public static object[] RsServiceSetIds(byte[] ids)
        {
            return new object[] { 2251, ids };
        }
        
        /// <summary>
        /// The calibration duration is one register at 2267, encoded by SetIntTemp.
        /// </summary>
        public static object[] RsServiceSetCalDur(int duration)
        {
            return new object[] { 2267, GetSetMethods.SetIntTemp(duration) };
        }
        
        public static object[] RsServiceSetInterName(string name)
        {
            return new object[] { 2268, GetSetMethods.SetName(name) };
        }
        
        /// <summary>
        /// Register 2275 holds the central flag first and the config flag second. Each setter
        /// passes the other byte through.
        /// </summary>
        public static object[] RsServiceSetCentral(bool central, byte config)
        {
            return new object[] { 2275, new byte[2] { GetSetMethods.SetBool(central), config } };
        }
        
        public static object[] RsServiceSetConfig(byte central, bool config)
        {
            return new object[] { 2275, new byte[2] { central, GetSetMethods.SetBool(config) } };
        }
        
        /// <summary>
        /// Reads two registers from 2941. The setters below all write only 2941: status first, then
        /// the byte that SetPositionAndRotation packs.
        /// </summary>
        public static ushort[] LoadWholeCentral()
        {
            return new ushort[2] { 2941, 2 };
        }
        
        /// <summary>
        /// Rotation and position share the second byte, so both must be given even when only one
        /// changes.
        /// </summary>
        public static object[] SetWholeCentral(bool status, int rotation, int position)
        {
            return new object[] { 2941, new byte[2] { GetSetMethods.SetBool(status), GetSetMethods.SetPositionAndRotation(rotation, position) } };
        }
        
        public static object[] CentralSetStatus(bool status, byte position)
        {
            return new object[] { 2941, new byte[2] { GetSetMethods.SetBool(status), position } };
        }
        
        /// <summary>
        /// CentralSetPosition and CentralSetRotation are identical, and both need the current
        /// rotation and position to rebuild the packed byte.
        /// </summary>
        public static object[] CentralSetPosition(byte status, int rotation, int position)
        {
            return new object[] { 2941, new byte[2] { status, GetSetMethods.SetPositionAndRotation(rotation, position) } };
        }
        
        public static object[] CentralSetRotation(byte status, int rotation, int position)
        {
            return new object[] { 2941, new byte[2] { status, GetSetMethods.SetPositionAndRotation(rotation, position) } };
        }
        
        /// <summary>
        /// Reads registers 2025 and 2026: numCalRol and status at 2025, modBlc64 and the HDO state
        /// at 2026.
        /// </summary>
        public static ushort[] LoadWholeUnit()
        {
            return new ushort[2] { 2025, 2 };
        }
        
        /// <summary>
        /// status is the second byte of 2025 as read.
        /// </summary>
        public static object[] UnitSetNumCalRol(byte numCalRol, byte status)
        {
            return new object[] { 2025, new byte[2] { numCalRol, status } };
        }
        
        public static object[] UnitSetModBlc64(byte modBlc64, byte status)
        {
            return new object[] { 2026, new byte[2] { modBlc64, status } };
        }
        
        /// <summary>
        /// The SNTP server IP takes two registers, 3103 and 3104. The sync time is at 3105.
        /// </summary>
        public static ushort[] SntpIp()
        {
            return new ushort[2] { 3103, 2 };
        }
        
        public static object[] SetSntpIp(string ipAddress)
        {
            return new object[] { 3103, GetSetMethods.SetIp(ipAddress) };
        }
        
        public static ushort[] TimeSyncSntp()
        {
            return new ushort[2] { 3105, 1 };
        }
        
        public static object[] SetTimeSyncSntp(string time)
        {
            // The sync time is encoded like a mode time, into one register.
            return new object[] { 3105, GetSetMethods.SetModeTime(time) };
        }
        
        /// <summary>
        /// A restart is a read of one register at 0xFF00, not a write.
        /// </summary>
        public static ushort[] RestartUnit()
        {
            return new ushort[2] { 0xFF00, 1 };
        }
        
        /// <summary>
        /// Reset commands write to 65024 (0xFE00). The first byte selects what to reset, one bit
        /// each (1, 2, 4, 8 or 16), and the second byte is zero.
        /// </summary>
        public static object[] ResetHeating()
        {
            return new object[] { 65024, new byte[2] { 1, 0 } };
        }
        
        public static object[] ResetRs()
        {
            return new object[] { 65024, new byte[2] { 2, 0 } };
        }
        
        public static object[] ResetUnit()
        {
            return new object[] { 65024, new byte[2] { 4, 0 } };
        }
        
        public static object[] ResetEthernet()
        {
            return new object[] { 65024, new byte[2] { 8, 0 } };
        }
        
        public static object[] ResetAll()
        {
            return new object[] { 65024, new byte[2] { 16, 0 } };
        }
        
        /// <summary>
        /// The caller's byte array goes out unchanged to 64768 (0xFD00), and its length decides the
        /// register count.
        /// </summary>
        public static object[] ReloadVirtualCircles(byte[] field)
        {
            return new object[] { 64768, field };
        }
        
        /// <summary>
        /// Reads one register at 64512 (0xFC00).
        /// </summary>
        public static ushort[] GetProfileLength()
        {
            return new ushort[2] { 64512, 1 };
        }
        
        /// <summary>
        /// The second slot carries the page number rather than a register count, and the address
        /// 64256 (0xFB00) is the same for every page.
        /// </summary>
        public static ushort[] GetProfilePage(ushort pageNumber)
        {
            return new ushort[2] { (ushort)64256, pageNumber };
        }
    }
}
