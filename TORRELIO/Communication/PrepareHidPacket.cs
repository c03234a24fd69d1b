/*
 * Builds request packets for reading and writing numbered two-byte registers on a connected
 * device, mostly as one getter and one setter per setting. Each method picks a register address,
 * often base + index × stride for the per-room, per-group, per-mode, per-rotor and per-program
 * blocks. Setters encode their value through GetSetMethods. Every call then goes to one of three
 * private builders, which lay out the function byte, the address high byte first, and the count,
 * length and data fields. The class holds only constants, so calls share no state and can run in
 * any order. Many registers pack two one-byte settings, and a write replaces both bytes, so a
 * setter for one byte takes the other byte's current value as an argument.
 */
using System;
using System.Linq;
using System.Text;

namespace TORRELIO.Communication
{
    public static class PrepareHidPacket
    {
        /// <summary>
        /// Read requests are 18 bytes. Byte 0 stays zero, byte 1 carries function code 0x03, bytes
        /// 2–3 hold the start register and bytes 4–5 the register count; the rest is zero padding.
        /// </summary>
        private const byte LengthReadPacket = 18;
        private const byte FceReadRegisters = 0x03;
        private const byte PosFce = 0x01;
        private const byte PosAddrRegister = 0x02;
        private const byte PosNumRegisters = 0x04;

        /// <summary>
        /// Write requests share the read layout up to byte 5, then add a byte count at position 6
        /// and the payload from position 7. The 18 here is a minimum size, not a cap, because
        /// PrepareWritePacket grows the array for longer payloads.
        /// </summary>
        private const byte LengthWritePacket = 18;
        private const byte FceWriteRegisters = 0x10;
        private const byte PosWriteFce = 0x01;
        private const byte PosWriteAddrRegister = 0x02;
        private const byte PosWriteNumRegisters = 0x04;
        private const byte PosWriteNumData = 0x06;
        private const byte PosWriteData = 0x07;

        /// <summary>
        /// Name writes use their own function code and drop the count fields entirely. The address
        /// sits at 2–3 and the raw name bytes start directly at 4, which leaves room for 14 bytes
        /// in the fixed 18-byte packet.
        /// </summary>
        private const byte LengthWriteNamePacket = 18;
        private const byte FceWriteNameRegisters = 0x41;
        private const byte PosWriteNameFce = 0x01;
        private const byte PosWriteNameAddrRegister = 0x02;
        private const byte PosWriteNameData = 0x04;

        #region Prepare basic packets

        /// <summary>
        /// Builds a read request for regNum consecutive registers starting at regAddr, with no
        /// validation: a zero or negative count is encoded as given. Callers cast computed int
        /// addresses to short, so an address above 32767 becomes negative first, but it still
        /// yields the same two bytes here.
        /// </summary>
        private static byte[] PrepareReadPacket(short regAddr, short regNum)
        {
            byte[] packet = new byte[LengthReadPacket];
            packet[PosFce] = FceReadRegisters;

            // BitConverter returns host byte order, and reversing puts the high byte first on
            // little-endian hosts. Address 2019 (0x07E3) therefore lands as packet[2] = 0x07 and
            // packet[3] = 0xE3.
            byte[] byteAddr = BitConverter.GetBytes(regAddr);
            Array.Reverse(byteAddr);
            Array.Copy(byteAddr, 0, packet, PosAddrRegister, byteAddr.Length);

            // The count gets the same reversal: 7 registers become 0x00 at packet[4] and 0x07 at
            // packet[5].
            byte[] byteNum = BitConverter.GetBytes(regNum);
            Array.Reverse(byteNum);
            Array.Copy(byteNum, 0, packet, PosNumRegisters, byteNum.Length);

            return packet;
        }

        /// <summary>
        /// Builds a write request of regNum registers at regAddr carrying the given payload. The
        /// byte count at position 6 comes from data.Length alone, not from regNum, so the payload
        /// each caller builds decides what that byte says. A null data throws before any packet
        /// exists.
        /// </summary>
        private static byte[] PrepareWritePacket(short regAddr, short regNum, byte[] data)
        {
            // The packet is at least 18 bytes and grows to fit the payload. Two data bytes give
            // max(18, 9) = 18, while the 12 bytes ModeSetBytes0 sends give max(18, 19) = 19.
            byte[] packet = new byte[Math.Max(LengthWritePacket, PosWriteData + data.Length)];
            packet[PosWriteFce] = FceWriteRegisters;

            byte[] addrReg = BitConverter.GetBytes(regAddr);
            Array.Reverse(addrReg);
            Array.Copy(addrReg, 0, packet, PosWriteAddrRegister, addrReg.Length);

            byte[] numReg = BitConverter.GetBytes(regNum);
            Array.Reverse(numReg);
            Array.Copy(numReg, 0, packet, PosWriteNumRegisters, numReg.Length);

            // The cast keeps only the low eight bits, so a payload longer than 255 bytes would
            // report its length modulo 256. The copy below still moves every byte, because the
            // array was sized from data.Length.
            packet[PosWriteNumData] = (byte)data.Length;
            Array.Copy(data, 0, packet, PosWriteData, data.Length);

            return packet;
        }

        /// <summary>
        /// Builds the fixed 18-byte name write: function byte, address, and the name bytes from
        /// position 4, with no register or byte count. Names of up to 14 bytes fit, matching the
        /// seven-register title reads (7 × 2 = 14). A shorter name leaves zero bytes after it.
        /// </summary>
        private static byte[] PrepareWriteNamePacket(short regAddr, byte[] name)
        {
            byte[] packet = new byte[LengthWriteNamePacket];
            packet[PosWriteNameFce] = FceWriteNameRegisters;

            byte[] addrReg = BitConverter.GetBytes(regAddr);
            Array.Reverse(addrReg);
            Array.Copy(addrReg, 0, packet, PosWriteNameAddrRegister, addrReg.Length);

            // A name array longer than 14 bytes does not fit between position 4 and the end of the
            // 18-byte array, and Array.Copy then throws ArgumentException instead of truncating.
            Array.Copy(name, 0, packet, PosWriteNameData, name.Length);

            return packet;
        }

        #endregion

        #region LowGroup 2017-2024

        /// <summary>
        /// The start date spans two registers, 2019 and 2020, so the end-date pair begins at 2022,
        /// after the single start-time register 2021.
        /// </summary>
        public static byte[] LowStartDate()
        {
            return PrepareReadPacket(2019, 2);
        }

        /// <summary>
        /// Writes both start-date registers in one request; the bytes from GetSetMethods.SetDate
        /// become the data starting at packet position 7.
        /// </summary>
        public static byte[] SetLowStartDate(string date)
        {
            return PrepareWritePacket(2019, 2, GetSetMethods.SetDate(date));
        }

        public static byte[] LowStartTime()
        {
            return PrepareReadPacket(2021, 1);
        }

        public static byte[] SetLowStartTime(string time)
        {
            return PrepareWritePacket(2021, 1, GetSetMethods.SetTime(time));
        }

        public static byte[] LowEndDate()
        {
            return PrepareReadPacket(2022, 2);
        }

        public static byte[] SetLowEndDate(string date)
        {
            return PrepareWritePacket(2022, 2, GetSetMethods.SetDate(date));
        }

        public static byte[] LowEndTime()
        {
            return PrepareReadPacket(2024, 1);
        }

        public static byte[] SetLowEndTime(string time)
        {
            return PrepareWritePacket(2024, 1, GetSetMethods.SetTime(time));
        }

        /// <summary>
        /// Register 2018 holds the temperature as one whole register. SetLowTemp encodes it with
        /// GetSetMethods.SetIntTemp, the same helper RsSetCurrentDuration and RsServiceSetCalDur
        /// use.
        /// </summary>
        public static byte[] LowTemp()
        {
            return PrepareReadPacket(2018, 1);
        }

        public static byte[] SetLowTemp(int temp)
        {
            return PrepareWritePacket(2018, 1, GetSetMethods.SetIntTemp(temp));
        }

        public static byte[] LowActive()
        {
            return PrepareReadPacket(2017, 1);
        }

        /// <summary>
        /// The first byte is a fixed 0x00 rather than a caller-supplied value, so this write always
        /// leaves the first byte of register 2017 zero.
        /// </summary>
        public static byte[] SetLowActive(bool active)
        {
            return PrepareWritePacket(2017, 1, new byte[] { 0x00, GetSetMethods.SetBool(active) });
        }

        #endregion

        #region Unit 1984-2000

        /// <summary>
        /// Register 1984 carries two one-byte settings: the unit address in the first byte and the
        /// season flag in the second. UnitAddress, UnitHeatseason and UnitSummermodeStatus build
        /// the identical read, so nothing in the request says which byte the caller wants.
        /// </summary>
        public static byte[] UnitAddress()
        {
            return PrepareReadPacket(1984, 1);
        }

        /// <summary>
        /// A register write replaces both bytes, so the caller passes the current season byte back
        /// as the second byte. Example: address 5 with season 1 sends the data bytes 05 01.
        /// </summary>
        public static byte[] UnitSetAddress(byte address, byte season)
        {
            return PrepareWritePacket(1984, 1, new byte[] { address, season });
        }

        public static byte[] UnitHeatseason()
        {
            return PrepareReadPacket(1984, 1);
        }

        /// <summary>
        /// The second byte is SetBool of the negated flag, so isHeatSeason = true is sent as
        /// SetBool(false) and the register holds the opposite sense of this parameter. The address
        /// byte is passed through for the same two-byte reason as in UnitSetAddress.
        /// </summary>
        public static byte[] UnitSetHeatseason(bool isHeatSeason, byte address)
        {
            return PrepareWritePacket(1984, 1, new byte[] { address, GetSetMethods.SetBool(!isHeatSeason) });
        }

        /// <summary>
        /// Register 1985 pairs the circle count in the first byte with a kcnet byte in the second;
        /// UnitCirclescount and UnitKcnet produce the same request.
        /// </summary>
        public static byte[] UnitCirclescount()
        {
            return PrepareReadPacket(1985, 1);
        }

        public static byte[] UnitSetCirclescount(byte count, byte kcnet)
        {
            return PrepareWritePacket(1985, 1, new byte[] { count, kcnet });
        }

        public static byte[] UnitKcnet()
        {
            return PrepareReadPacket(1985, 1);
        }

        /// <summary>
        /// Packs two counts into the kcnet byte as nibbles and passes the circle count through as
        /// the first byte.
        /// </summary>
        public static byte[] UnitSetKcnet(byte count, byte countCool, byte circlescount)
        {
            // countCool goes to the high nibble and count to the low one, so count 3 with
            // countCool 2 gives 2 × 16 + 3 = 35 (0x23). A count of 16 or more spills into the high
            // nibble, and the byte cast drops anything above 255.
            byte kcnet = (byte)(countCool * 16 + count);
            return PrepareWritePacket(1985, 1, new byte[] { circlescount, kcnet });
        }

        /// <summary>
        /// In register 1986 the first byte is the tariff-display flag and the second is the
        /// hysteresis in tenths, as the positions the two setters below use for each value show.
        /// </summary>
        public static byte[] UnitShowtariff()
        {
            return PrepareReadPacket(1986, 1);
        }

        public static byte[] UnitSetShowtariff(bool isShown, byte hysteresis)
        {
            return PrepareWritePacket(1986, 1, new byte[] { GetSetMethods.SetBool(isShown), hysteresis });
        }

        public static byte[] UnitHysteresis()
        {
            return PrepareReadPacket(1986, 1);
        }

        public static byte[] UnitSetHysteresis(float hysteresis, byte unitTariff)
        {
            // Hysteresis goes out in tenths, so 0.5 becomes 5. The float is widened to double, and
            // Math.Round rounds halves to even by default, so 1.25 × 10 = 12.5 becomes 12.
            return PrepareWritePacket(1986, 1, new byte[] { unitTariff, (byte)(Math.Round(hysteresis * 10)) });
        }

        public static byte[] UnitBackcompatible()
        {
            return PrepareReadPacket(1997, 1);
        }

        /// <summary>
        /// Register 1997 keeps the modbus byte first and the back-compatibility flag second.
        /// UnitSetModbus writes the same register but encodes the first byte and passes the second
        /// through.
        /// </summary>
        public static byte[] UnitSetBackcompatible(bool isCompatible, byte modbus)
        {
            return PrepareWritePacket(1997, 1, new byte[] { modbus, GetSetMethods.SetBool(isCompatible) });
        }

        public static byte[] UnitFreezzeHeat()
        {
            return PrepareReadPacket(1987, 1);
        }

        /// <summary>
        /// Register 1987 holds the byte named isModulFreeze first and a temperature second.
        /// UnitSetFreezzeHeat and UnitSetTempfreezze write the same two positions; they differ only
        /// in how the temperature arrives.
        /// </summary>
        public static byte[] UnitSetFreezzeHeat(byte isModulFreeze, byte temp)
        {
            return PrepareWritePacket(1987, 1, new byte[] { isModulFreeze, temp });
        }

        public static byte[] UnitTempfreezze()
        {
            return PrepareReadPacket(1987, 1);
        }

        public static byte[] UnitSetTempfreezze(byte modulFreeze, float temp)
        {
            // The float cast truncates toward zero, so 5.9 is sent as 5. Unlike the hysteresis
            // setter, there is no tenths scaling here.
            return PrepareWritePacket(1987, 1, new byte[] { modulFreeze, (byte)temp });
        }

        public static byte[] UnitHysteresisFreezze()
        {
            return PrepareReadPacket(2000, 1);
        }

        public static byte[] UnitSetHysteresisFreezze(byte modulFreeze, byte temp)
        {
            return PrepareWritePacket(2000, 1, new byte[] { modulFreeze, temp });
        }

        /// <summary>
        /// Register 2000 mirrors 1987. UnitSetModfreezze builds the first byte from a bool and
        /// passes the second through, while UnitSetHysteresisFreezze takes both as raw bytes.
        /// </summary>
        public static byte[] UnitModfreezze()
        {
            return PrepareReadPacket(2000, 1);
        }

        public static byte[] UnitSetModfreezze(bool isModulFreeze, byte temp)
        {
            return PrepareWritePacket(2000, 1, new byte[] { GetSetMethods.SetBool(isModulFreeze), temp });
        }

        /// <summary>
        /// Register 1996 holds the Ethernet flag first and the web flag second. UnitSetEthactive
        /// and UnitSetWebactive each encode one flag with SetBool and pass the other byte through.
        /// </summary>
        public static byte[] UnitEthactive()
        {
            return PrepareReadPacket(1996, 1);
        }

        public static byte[] UnitSetEthactive(bool isEthernet, byte web)
        {
            return PrepareWritePacket(1996, 1, new byte[] { GetSetMethods.SetBool(isEthernet), web });
        }

        public static byte[] UnitWebactive()
        {
            return PrepareReadPacket(1996, 1);
        }

        public static byte[] UnitSetWebactive(bool isWeb, byte ethernet)
        {
            return PrepareWritePacket(1996, 1, new byte[] { ethernet, GetSetMethods.SetBool(isWeb) });
        }

        /// <summary>
        /// Each network address takes two registers: the IP at 1988–1989, the mask at 1990–1991 and
        /// the gateway at 1992–1993. Each is written from the bytes GetSetMethods.SetIp returns.
        /// </summary>
        public static byte[] UnitEthipaddress()
        {
            return PrepareReadPacket(1988, 2);
        }

        public static byte[] UnitSetEthipaddress(string ipAdress)
        {
            return PrepareWritePacket(1988, 2, GetSetMethods.SetIp(ipAdress));
        }

        public static byte[] UnitEthmask()
        {
            return PrepareReadPacket(1990, 2);
        }

        public static byte[] UnitSetEthmask(string mask)
        {
            return PrepareWritePacket(1990, 2, GetSetMethods.SetIp(mask));
        }

        public static byte[] UnitEthgw()
        {
            return PrepareReadPacket(1992, 2);
        }

        public static byte[] UnitSetEthgw(string gate)
        {
            return PrepareWritePacket(1992, 2, GetSetMethods.SetIp(gate));
        }

        /// <summary>
        /// Listen ports take one register each, the Ethernet port at 1995 and the web port at 1994;
        /// both are encoded by GetSetMethods.SetPort.
        /// </summary>
        public static byte[] UnitEthlistenport()
        {
            return PrepareReadPacket(1995, 1);
        }

        public static byte[] UnitSetEthlistenport(int port)
        {
            return PrepareWritePacket(1995, 1, GetSetMethods.SetPort(port));
        }

        public static byte[] UnitWeblistenport()
        {
            return PrepareReadPacket(1994, 1);
        }

        public static byte[] UnitSetWeblistenport(int port)
        {
            return PrepareWritePacket(1994, 1, GetSetMethods.SetPort(port));
        }

        /// <summary>
        /// Same request as UnitAddress and UnitHeatseason: a one-register read of 1984.
        /// </summary>
        public static byte[] UnitSummermodeStatus()
        {
            return PrepareReadPacket(1984, 1);
        }

        public static byte[] UnitModbus()
        {
            return PrepareReadPacket(1997, 1);
        }

        public static byte[] UnitSetModbus(bool isModbus, byte backComp)
        {
            return PrepareWritePacket(1997, 1, new byte[] { GetSetMethods.SetBool(isModbus), backComp });
        }

        /// <summary>
        /// Register 1998 carries the low-modem flag first and a version byte second. UnitVersion
        /// reads it, and a write passes the version byte back unchanged.
        /// </summary>
        public static byte[] UnitSetLowmodem(bool isShown, byte version)
        {
            return PrepareWritePacket(1998, 1, new byte[] { GetSetMethods.SetBool(isShown), version });
        }

        public static byte[] UnitVersion()
        {
            return PrepareReadPacket(1998, 1);
        }

        /// <summary>
        /// Register 1999 holds the saver flag first and the language second. UnitSetSaver encodes
        /// the flag from a bool, but UnitSetLanguage takes both bytes raw, so its saver argument
        /// must already be in the encoded form.
        /// </summary>
        public static byte[] UnitSaver()
        {
            return PrepareReadPacket(1999, 1);
        }

        public static byte[] UnitSetSaver(bool saver, byte language)
        {
            return PrepareWritePacket(1999, 1, new byte[] { GetSetMethods.SetBool(saver), language });
        }

        public static byte[] UnitLanguage()
        {
            return PrepareReadPacket(1999, 1);
        }

        public static byte[] UnitSetLanguage(byte saver, byte language)
        {
            return PrepareWritePacket(1999, 1, new byte[] { saver, language });
        }

        #endregion

        #region Room Online

        /// <summary>
        /// Live room values sit in six-register blocks from 2032. For room r the data register is
        /// 2032 + 6r, temperature 2033 + 6r, heating/window 2034 + 6r, offset/card 2035 + 6r,
        /// manual temperature 2036 + 6r and required temperature 2037 + 6r. Room 2 therefore reads
        /// its temperature at 2045.
        /// </summary>
        public static byte[] GetOnlineRoomTemperature(int roomIndex)
        {
            return PrepareReadPacket((short)(2033 + roomIndex * 6), 1);
        }

        public static byte[] GetOnlineRoomManualTemperature(int roomIndex)
        {
            return PrepareReadPacket((short)(2036 + roomIndex * 6), 1);
        }

        /// <summary>
        /// Writes the manual setpoint register directly with the bytes of
        /// GetSetMethods.SetFloatTemp. The value arrives as a string, and turning the text into
        /// bytes is left to that helper.
        /// </summary>
        public static byte[] SetOnlineRoomManualTemperature(int roomIndex, string temp)
        {
            return PrepareWritePacket((short)(2036 + roomIndex * 6), 1, GetSetMethods.SetFloatTemp(temp));
        }

        public static byte[] GetOnlineRoomRequiredTemperature(int roomIndex)
        {
            return PrepareReadPacket((short)(2037 + roomIndex * 6), 1);
        }

        public static byte[] GetOnlineRoomOffset(int roomIndex)
        {
            return PrepareReadPacket((short)(2035 + roomIndex * 6), 1);
        }

        /// <summary>
        /// Register 2035 + 6r carries two bytes: tmp is passed through as the first, and the offset
        /// encoded by GetSetMethods.SetOffset becomes the second. GetOnlineRoomCard reads the same
        /// register.
        /// </summary>
        public static byte[] SetOnlineRoomOffset(int roomIndex, float offset, byte tmp)
        {
            return PrepareWritePacket((short)(2035 + roomIndex * 6), 1, new byte[] { tmp, GetSetMethods.SetOffset(offset) });
        }

        /// <summary>
        /// GetOnlineRoomHeating and GetOnlineRoomWindow both read 2034 + 6r, so they return
        /// identical request packets.
        /// </summary>
        public static byte[] GetOnlineRoomHeating(int roomIndex)
        {
            return PrepareReadPacket((short)(2034 + roomIndex * 6), 1);
        }

        public static byte[] GetOnlineRoomWindow(int roomIndex)
        {
            return PrepareReadPacket((short)(2034 + roomIndex * 6), 1);
        }

        public static byte[] GetOnlineRoomCard(int roomIndex)
        {
            return PrepareReadPacket((short)(2035 + roomIndex * 6), 1);
        }

        public static byte[] GetOnlineRoomData(int roomIndex)
        {
            return PrepareReadPacket((short)(2032 + roomIndex * 6), 1);
        }

        #endregion

        #region Room

        /// <summary>
        /// Room settings take 25 registers per room from 0: title at 25r to 25r + 6, flags at +7,
        /// offset/kcnet at +8, output/pwm/virtual circle at +9, window at +10, input card at +11,
        /// card/floor temperatures at +12, mode bytes at +13 to +23 and correction/group at +24.
        /// Room 3 thus starts at 75, with its flags at 82.
        /// </summary>
        public static byte[] RoomTitle(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex), 7);
        }

        /// <summary>
        /// The title goes through the name write rather than a register write, to the same start
        /// address the seven-register title read uses.
        /// </summary>
        public static byte[] RoomSetTitle(int roomIndex, string name)
        {
            return PrepareWriteNamePacket((short)(25 * roomIndex), GetSetMethods.SetName(name));
        }

        /// <summary>
        /// RoomActive, RoomActivelow, RoomHeatseason and RoomTypeheating all build the same read of
        /// the +7 register.
        /// </summary>
        public static byte[] RoomActive(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 7), 1);
        }

        /// <summary>
        /// The active flag is the second byte of +7, and the first byte, mflagy, is passed through
        /// unchanged. RoomSetActivelow, RoomSetHeatseason and RoomSetTypeheating work the other way
        /// round: they rebuild the first byte from mflagy with a GetSetMethods helper and pass the
        /// second byte, active, back.
        /// </summary>
        public static byte[] RoomSetActive(int roomIndex, bool status, byte mflagy)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 7), 1, new byte[] { mflagy, GetSetMethods.SetBool(status) });
        }

        public static byte[] RoomActivelow(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 7), 1);
        }

        public static byte[] RoomSetActivelow(int roomIndex, bool status, byte active, byte mflagy)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 7), 1, new byte[] { GetSetMethods.SetActivelow(status, mflagy), active });
        }

        public static byte[] RoomHeatseason(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 7), 1);
        }

        public static byte[] RoomSetHeatseason(int roomIndex, bool status, byte active, byte mflagy)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 7), 1, new byte[] { GetSetMethods.SetHeatseason(status, mflagy), active });
        }

        public static byte[] RoomOffsetmax(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 8), 1);
        }

        /// <summary>
        /// Register +8 holds the maximum offset first and the kcnet byte second. The int offset is
        /// cast straight to a byte with no scaling, so 3 goes out as 3 and −1 becomes 255.
        /// GroupSetOffsetmax, by contrast, sends tenths.
        /// </summary>
        public static byte[] RoomSetOffsetmax(int roomIndex, int offset, byte kc)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 8), 1, new byte[] { (byte)offset, kc });
        }

        public static byte[] RoomActivekcnet(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 8), 1);
        }

        /// <summary>
        /// Packs the cooling value into the high nibble and kcnet into the low nibble, the same
        /// scheme as UnitSetKcnet, and keeps the offset byte first.
        /// </summary>
        public static byte[] RoomSetActivekcnet(int roomIndex, byte kcnet, byte offset, byte coolkc)
        {
            // The kcnet parameter is overwritten with the packed value: kcnet 4 with coolkc 1
            // gives 1 × 16 + 4 = 20 (0x14).
            kcnet = (byte)(coolkc * 16 + kcnet);
            return PrepareWritePacket((short)(25 * roomIndex + 8), 1, new byte[] { offset, kcnet });
        }

        public static byte[] RoomTypeheating(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 7), 1);
        }

        public static byte[] RoomSetTypeheating(int roomIndex, int type, byte active, byte mflagy)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 7), 1, new byte[] { GetSetMethods.SetTypeheating(type, mflagy), active });
        }

        public static byte[] RoomBeginweek(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 23), 1);
        }

        /// <summary>
        /// Register +23 is also the last of the three registers RoomSetLastFiveModes writes, which
        /// is why that setter takes a beginWeek byte. Here mode21 is passed through first and the
        /// week start goes second.
        /// </summary>
        public static byte[] RoomSetBeginweek(int roomIndex, int beginWeek, byte mode21)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 23), 1, new byte[] { mode21, (byte)beginWeek });
        }

        public static byte[] RoomCorrection(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 24), 1);
        }

        /// <summary>
        /// Register +24 holds the group byte first and the correction second; RoomSetBelongsToGroup
        /// writes the same register with the roles swapped.
        /// </summary>
        public static byte[] RoomSetCorrection(int roomIndex, float correction, byte group)
        {
            // Correction goes out as signed tenths in one byte: −1.5 × 10 = −15, which the sbyte
            // cast keeps and the byte cast stores as 241 (0xF1). The float-to-sbyte cast truncates
            // toward zero, so −1.55 also becomes −15.
            return PrepareWritePacket((short)(25 * roomIndex + 24), 1, new byte[] { group, (byte)(sbyte)(correction * 10) });
        }

        public static byte[] RoomWindowlookup(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 10), 1);
        }

        public static byte[] RoomSetWindowlookup(int roomIndex, int window, byte temp)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 10), 1, new byte[] { (byte)window, temp });
        }

        /// <summary>
        /// Register +9 holds the virtual circle first and an output/PWM byte second.
        /// RoomOutputlookup, RoomPwm and RoomVirtualcircle all read it, and each setter rebuilds
        /// the second byte from output and pwm through a GetSetMethods helper.
        /// </summary>
        public static byte[] RoomOutputlookup(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 9), 1);
        }

        public static byte[] RoomSetOutputlookup(int roomIndex, int output, bool pwm, byte virtualCircle)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 9), 1, new byte[] { virtualCircle, GetSetMethods.SetOutput(output, pwm) });
        }

        public static byte[] RoomPwm(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 9), 1);
        }

        public static byte[] RoomSetPwm(int roomIndex, bool pwm, int output, byte virtualCircle)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 9), 1, new byte[] { virtualCircle, GetSetMethods.SetPwm(pwm, output) });
        }

        public static byte[] RoomVirtualcircle(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 9), 1);
        }

        /// <summary>
        /// An index of −1 is stored as 255; any other value is cast straight to a byte, so 3 goes
        /// out as 3.
        /// </summary>
        public static byte[] RoomSetVirtualcircle(int roomIndex, int virtualCircle, int output, bool pwm)
        {
            if (virtualCircle == -1)
            {
                virtualCircle = 255;
            }
            return PrepareWritePacket((short)(25 * roomIndex + 9), 1, new byte[] { (byte)virtualCircle, GetSetMethods.SetOutput(output, pwm) });
        }

        /// <summary>
        /// Register +11 pairs the input-card byte (first) with a low temperature (second); register
        /// +10 follows the same pattern for the window byte and its temperature.
        /// </summary>
        public static byte[] RoomInputcardlookup(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 11), 1);
        }

        public static byte[] RoomSetInputcardlookup(int roomIndex, int card, byte temp)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 11), 1, new byte[] { (byte)card, temp });
        }

        public static byte[] RoomLowwindowtemp(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 10), 1);
        }

        public static byte[] RoomSetLowwindowtemp(int roomIndex, int temp, byte window)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 10), 1, new byte[] { window, (byte)temp });
        }

        /// <summary>
        /// Register +12 keeps the card-activation temperature in the first byte and the floor
        /// temperature in the second. Each setter casts its int to a byte and passes the other byte
        /// through, so values outside 0–255 wrap.
        /// </summary>
        public static byte[] RoomActivationcardtemp(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 12), 1);
        }

        public static byte[] RoomSetActivationcardtemp(int roomIndex, int temp, byte temp2)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 12), 1, new byte[] { (byte)temp, temp2 });
        }

        public static byte[] RoomFloortemp(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 12), 1);
        }

        public static byte[] RoomSetFloortemp(int roomIndex, int temp, byte temp2)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 12), 1, new byte[] { temp2, (byte)temp });
        }

        public static byte[] RoomLowinputcardtemp(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 11), 1);
        }

        public static byte[] RoomSetLowinputcardtemp(int roomIndex, int temp, byte card)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 11), 1, new byte[] { card, (byte)temp });
        }

        /// <summary>
        /// The per-room mode entries are read in three chunks: eight from +13 over four registers,
        /// eight from +17 over four, and five from +21 over three registers whose last byte is the
        /// week start.
        /// </summary>
        public static byte[] RoomGetFirstEightModes(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 13), 4);
        }

        public static byte[] RoomSetFirstEightModes(int roomIndex, int[] modes)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 13), 4, GetSetMethods.SetEightModes(modes));
        }

        public static byte[] RoomGetSecondEightModes(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 17), 4);
        }

        public static byte[] RoomSetSecondEightModes(int roomIndex, int[] modes)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 17), 4, GetSetMethods.SetEightModes(modes));
        }

        public static byte[] RoomGetLastFiveModes(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 21), 3);
        }

        /// <summary>
        /// The three registers written here end with the +23 register, whose second byte is the
        /// week start. GetSetMethods.SetFiveModes is therefore handed beginWeek, so the current
        /// week-start byte travels with the mode values.
        /// </summary>
        public static byte[] RoomSetLastFiveModes(int roomIndex, int[] modes, byte beginWeek)
        {
            return PrepareWritePacket((short)(25 * roomIndex + 21), 3, GetSetMethods.SetFiveModes(modes, beginWeek));
        }

        public static byte[] RoomGetBelongsToGroup(int roomIndex)
        {
            return PrepareReadPacket((short)(25 * roomIndex + 24), 1);
        }

        /// <summary>
        /// The group register stores −1 as 255 and any other index one higher, so group 0 is sent
        /// as 1 and group 4 as 5. The correction byte is passed through second.
        /// </summary>
        public static byte[] RoomSetBelongsToGroup(int roomIndex, int group, byte correction)
        {
            byte correct;
            if (group == -1) correct = 255;
            else correct = (byte)(group + 1);

            return PrepareWritePacket((short)(25 * roomIndex + 24), 1, new byte[] { correct, correction });
        }

        #endregion

        #region Modes

        /// <summary>
        /// Each mode takes 23 registers from 1248: a seven-register title, then eight
        /// time/temperature pairs from 1255 to 1270, one register each. ModeSetBytes0 writes slots
        /// 0–2 (six registers from 1255), ModeSetBytes1 slots 3–5 from 1261 and ModeSetBytes2 slots
        /// 6–7 from 1267, so the three calls together cover all sixteen registers.
        /// </summary>
        public static byte[] ModeSetBytes0(int modeIndex, string time0, string temp0, string time1, string temp1, string time2, string temp2)
        {
            byte[] points = GetBytes(time0, temp0, time1, temp1, time2, temp2);

            // Twelve payload bytes make PrepareWritePacket grow the packet to 7 + 12 = 19 bytes,
            // one past the usual 18.
            return PrepareWritePacket((short)(1255 + modeIndex * 23), 6, points);
        }

        /// <summary>
        /// Here time0 to temp2 fill the mode's slots 3, 4 and 5, not 0 to 2; only the start address
        /// differs from ModeSetBytes0.
        /// </summary>
        public static byte[] ModeSetBytes1(int modeIndex, string time0, string temp0, string time1, string temp1, string time2, string temp2)
        {
            byte[] points = GetBytes(time0, temp0, time1, temp1, time2, temp2);

            return PrepareWritePacket((short)(1261 + modeIndex * 23), 6, points);
        }

        /// <summary>
        /// Only two pairs are sent, so eight payload bytes fill four registers. With no extra
        /// arguments GetBytes takes its eight-byte branch, and the packet stays at 18 bytes.
        /// </summary>
        public static byte[] ModeSetBytes2(int modeIndex, string time0, string temp0, string time1, string temp1)
        {
            byte[] points = GetBytes(time0, temp0, time1, temp1);
            return PrepareWritePacket((short)(1267 + modeIndex * 23), 4, points);
        }

        /// <summary>
        /// Interleaves encoded times and temperatures in register order, two bytes each: time,
        /// temperature, time, temperature. Exactly two extra strings select the twelve-byte layout
        /// with a third pair. Any other count, including none, gives the eight-byte layout and
        /// ignores the extras. Only the first two bytes of each helper result are used, and a
        /// shorter result makes the indexing throw.
        /// </summary>
        private static byte[] GetBytes(string time0, string temp0, string time1, string temp1, params string[] list)
        {
            byte[] points;
            // C# passes an empty array for an omitted params argument, so the call from
            // ModeSetBytes2 arrives here with a length of 0.
            if (list.Length == 2)
            {
                points = new byte[12];
                byte[] t0 = GetSetMethods.SetModeTime(time0);
                byte[] tm0 = GetSetMethods.SetModeTemp(temp0);
                byte[] t1 = GetSetMethods.SetModeTime(time1);
                byte[] tm1 = GetSetMethods.SetModeTemp(temp1);
                byte[] t2 = GetSetMethods.SetModeTime(list[0]);
                byte[] tm2 = GetSetMethods.SetModeTemp(list[1]);

                points[0] = t0[0];
                points[1] = t0[1];
                points[2] = tm0[0];
                points[3] = tm0[1];
                points[4] = t1[0];
                points[5] = t1[1];
                points[6] = tm1[0];
                points[7] = tm1[1];
                points[8] = t2[0];
                points[9] = t2[1];
                points[10] = tm2[0];
                points[11] = tm2[1];
            }
            else
            {
                points = new byte[8];
                byte[] t0 = GetSetMethods.SetModeTime(time0);
                byte[] tm0 = GetSetMethods.SetModeTemp(temp0);
                byte[] t1 = GetSetMethods.SetModeTime(time1);
                byte[] tm1 = GetSetMethods.SetModeTemp(temp1);

                points[0] = t0[0];
                points[1] = t0[1];
                points[2] = tm0[0];
                points[3] = tm0[1];
                points[4] = t1[0];
                points[5] = t1[1];
                points[6] = tm1[0];
                points[7] = tm1[1];
            }
            return points;
        }

        /// <summary>
        /// Each title is seven registers, so a mode's name carries at most 14 bytes, matching what
        /// PrepareWriteNamePacket has room for.
        /// </summary>
        public static byte[] ModeTitle(int modeIndex)
        {
            return PrepareReadPacket((short)(1248 + modeIndex * 23), 7);
        }

        public static byte[] ModeSetTitle(int modeIndex, string modeName)
        {
            return PrepareWriteNamePacket((short)(1248 + modeIndex * 23), GetSetMethods.SetName(modeName));
        }

        /// <summary>
        /// Single-slot accessors address one register: time n sits at 1255 + 2n and temperature n
        /// at 1256 + 2n, plus 23 per mode. Mode 1's time 2 is therefore at 1255 + 4 + 23 = 1282.
        /// </summary>
        public static byte[] ModeTime0(int modeIndex)
        {
            return PrepareReadPacket((short)(1255 + modeIndex * 23), 1);
        }

        /// <summary>
        /// Writes one register with the bytes GetSetMethods.SetModeTime produces. The same helper
        /// feeds GetBytes, so single-slot and bulk writes encode times alike.
        /// </summary>
        public static byte[] ModeSetTime0(int modeIndex, string time)
        {
            return PrepareWritePacket((short)(1255 + modeIndex * 23), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ModeTime1(int modeIndex)
        {
            return PrepareReadPacket((short)(1257 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTime1(int modeIndex, string time)
        {
            return PrepareWritePacket((short)(1257 + modeIndex * 23), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ModeTime2(int modeIndex)
        {
            return PrepareReadPacket((short)(1259 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTime2(int modeIndex, string time)
        {
            return PrepareWritePacket((short)(1259 + modeIndex * 23), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ModeTime3(int modeIndex)
        {
            return PrepareReadPacket((short)(1261 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTime3(int modeIndex, string time)
        {
            return PrepareWritePacket((short)(1261 + modeIndex * 23), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ModeTime4(int modeIndex)
        {
            return PrepareReadPacket((short)(1263 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTime4(int modeIndex, string time)
        {
            return PrepareWritePacket((short)(1263 + modeIndex * 23), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ModeTime5(int modeIndex)
        {
            return PrepareReadPacket((short)(1265 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTime5(int modeIndex, string time)
        {
            return PrepareWritePacket((short)(1265 + modeIndex * 23), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ModeTime6(int modeIndex)
        {
            return PrepareReadPacket((short)(1267 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTime6(int modeIndex, string time)
        {
            return PrepareWritePacket((short)(1267 + modeIndex * 23), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ModeTime7(int modeIndex)
        {
            return PrepareReadPacket((short)(1269 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTime7(int modeIndex, string time)
        {
            return PrepareWritePacket((short)(1269 + modeIndex * 23), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ModeTemp0(int modeIndex)
        {
            return PrepareReadPacket((short)(1256 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTemp0(int modeIndex, string temp)
        {
            return PrepareWritePacket((short)(1256 + modeIndex * 23), 1, GetSetMethods.SetModeTemp(temp));
        }

        public static byte[] ModeTemp1(int modeIndex)
        {
            return PrepareReadPacket((short)(1258 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTemp1(int modeIndex, string temp)
        {
            return PrepareWritePacket((short)(1258 + modeIndex * 23), 1, GetSetMethods.SetModeTemp(temp));
        }

        public static byte[] ModeTemp2(int modeIndex)
        {
            return PrepareReadPacket((short)(1260 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTemp2(int modeIndex, string temp)
        {
            return PrepareWritePacket((short)(1260 + modeIndex * 23), 1, GetSetMethods.SetModeTemp(temp));
        }

        public static byte[] ModeTemp3(int modeIndex)
        {
            return PrepareReadPacket((short)(1262 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTemp3(int modeIndex, string temp)
        {
            return PrepareWritePacket((short)(1262 + modeIndex * 23), 1, GetSetMethods.SetModeTemp(temp));
        }

        public static byte[] ModeTemp4(int modeIndex)
        {
            return PrepareReadPacket((short)(1264 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTemp4(int modeIndex, string temp)
        {
            return PrepareWritePacket((short)(1264 + modeIndex * 23), 1, GetSetMethods.SetModeTemp(temp));
        }

        public static byte[] ModeTemp5(int modeIndex)
        {
            return PrepareReadPacket((short)(1266 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTemp5(int modeIndex, string temp)
        {
            return PrepareWritePacket((short)(1266 + modeIndex * 23), 1, GetSetMethods.SetModeTemp(temp));
        }

        public static byte[] ModeTemp6(int modeIndex)
        {
            return PrepareReadPacket((short)(1268 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTemp6(int modeIndex, string temp)
        {
            return PrepareWritePacket((short)(1268 + modeIndex * 23), 1, GetSetMethods.SetModeTemp(temp));
        }

        public static byte[] ModeTemp7(int modeIndex)
        {
            return PrepareReadPacket((short)(1270 + modeIndex * 23), 1);
        }

        public static byte[] ModeSetTemp7(int modeIndex, string temp)
        {
            return PrepareWritePacket((short)(1270 + modeIndex * 23), 1, GetSetMethods.SetModeTemp(temp));
        }

        #endregion

        #region Unit Date Time 2027-2029

        /// <summary>
        /// Date and time share three consecutive registers, 2027 to 2029, and are read and written
        /// as one block in a single packet.
        /// </summary>
        public static byte[] UnitDateTime()
        {
            return PrepareReadPacket(2027, 3);
        }

        public static byte[] SetUnitDateTime(string date, string time)
        {
            return PrepareWritePacket(2027, 3, GetSetMethods.SetUnitDateTime(date, time));
        }

        #endregion

        #region KC groups

        /// <summary>
        /// Groups take 28 registers each from 828: title at +0 to +6, flags at +7, offset/kcnet at
        /// +8, output at +9, window at +10, input card at +11, modes at +13 to +23 and circles at
        /// +24 to +27. Group 1's flags are therefore at 863 and its circles at 880 to 883.
        /// </summary>
        public static byte[] GroupTitle(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 828), 7);
        }

        public static byte[] GroupSetTitle(int groupIndex, string name)
        {
            return PrepareWriteNamePacket((short)(28 * groupIndex + 828), GetSetMethods.SetName(name));
        }

        public static byte[] GroupActive(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 835), 1);
        }

        /// <summary>
        /// Unlike RoomSetActive, the flag byte comes from Convert.ToByte, which yields 1 for true
        /// and 0 for false, rather than from GetSetMethods.SetBool.
        /// </summary>
        public static byte[] GroupSetActive(int groupIndex, bool status, byte mflagy)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 835), 1, new byte[] { mflagy, Convert.ToByte(status) });
        }

        public static byte[] GroupActivelow(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 835), 1);
        }

        public static byte[] GroupSetActivelow(int groupIndex, bool status, byte active, byte mflagy)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 835), 1, new byte[] { GetSetMethods.SetActivelow(status, mflagy), active });
        }

        public static byte[] GroupHeatseason(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 835), 1);
        }

        public static byte[] GroupSetHeatseason(int groupIndex, bool status, byte active, byte mflagy)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 835), 1, new byte[] { GetSetMethods.SetHeatseason(status, mflagy), active });
        }

        public static byte[] GroupOffsetmax(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 836), 1);
        }

        /// <summary>
        /// The offset goes out in tenths, truncated toward zero, so 1.5 becomes 15 and 1.57 also
        /// becomes 15. RoomSetOffsetmax sends its int unscaled.
        /// </summary>
        public static byte[] GroupSetOffsetmax(int groupIndex, float offset, byte kc)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 836), 1, new byte[] { (byte)(offset * 10), kc });
        }

        public static byte[] GroupActivekcnet(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 836), 1);
        }

        /// <summary>
        /// The kcnet byte is sent as given, with no nibble packing, unlike RoomSetActivekcnet and
        /// UnitSetKcnet.
        /// </summary>
        public static byte[] GroupSetActivekcnet(int groupIndex, byte kcnet, byte offset)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 836), 1, new byte[] { offset, kcnet });
        }

        public static byte[] GroupTypeheating(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 835), 1);
        }

        public static byte[] GroupSetTypeheating(int groupIndex, int type, byte active, byte mflagy)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 835), 1, new byte[] { GetSetMethods.SetTypeheating(type, mflagy), active });
        }

        public static byte[] GroupBeginweek(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 851), 1);
        }

        public static byte[] GroupSetBeginweek(int groupIndex, int beginWeek, byte mode21)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 851), 1, new byte[] { mode21, (byte)beginWeek });
        }

        public static byte[] GroupWindowlookup(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 838), 1);
        }

        public static byte[] GroupSetWindowlookup(int groupIndex, int window, byte temp)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 838), 1, new byte[] { (byte)window, temp });
        }

        public static byte[] GroupOutputlookup(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 837), 1);
        }

        /// <summary>
        /// The first byte of the output register is a fixed 0x00 rather than a passed-through
        /// value, and the output index becomes the second byte.
        /// </summary>
        public static byte[] GroupSetOutputlookup(int groupIndex, int output)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 837), 1, new byte[] { 0x00, (byte)output });
        }

        public static byte[] GroupInputcardlookup(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 839), 1);
        }

        public static byte[] GroupSetInputcardlookup(int groupIndex, int card, byte temp)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 839), 1, new byte[] { (byte)card, temp });
        }

        public static byte[] GroupLowwindowtemp(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 838), 1);
        }

        public static byte[] GroupSetLowwindowtemp(int groupIndex, int temp, byte window)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 838), 1, new byte[] { window, (byte)temp });
        }

        public static byte[] GroupLowinputcardtemp(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 839), 1);
        }

        public static byte[] GroupSetLowinputcardtemp(int groupIndex, int temp, byte card)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 839), 1, new byte[] { card, (byte)temp });
        }

        public static byte[] GroupGetFirstEightModes(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 841), 4);
        }

        public static byte[] GroupSetFirstEightModes(int groupIndex, int[] modes)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 841), 4, GetSetMethods.SetEightModes(modes));
        }

        public static byte[] GroupGetSecondEightModes(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 845), 4);
        }

        public static byte[] GroupSetSecondEightModes(int groupIndex, int[] modes)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 845), 4, GetSetMethods.SetEightModes(modes));
        }

        public static byte[] GroupGetLastFiveModes(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 849), 3);
        }

        /// <summary>
        /// The last-five chunk ends at 851 + 28g, the group's week-start register, so beginWeek is
        /// passed along just as for rooms.
        /// </summary>
        public static byte[] GroupSetLastFiveModes(int groupIndex, int[] modes, byte beginWeek)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 849), 3, GetSetMethods.SetFiveModes(modes, beginWeek));
        }

        public static byte[] GroupGetCircles(int groupIndex)
        {
            return PrepareReadPacket((short)(28 * groupIndex + 852), 4);
        }

        /// <summary>
        /// Writes four registers of circle membership from 852 + 28g;
        /// GetSetMethods.SetCirclesToGroup receives the group index along with the flags.
        /// </summary>
        public static byte[] GroupSetCircles(int groupIndex, bool[] circles)
        {
            return PrepareWritePacket((short)(28 * groupIndex + 852), 4, GetSetMethods.SetCirclesToGroup(groupIndex, circles));
        }

        #endregion

        #region Wtr

        /// <summary>
        /// Register 2015 holds the active flag first and the mode second; WtrActive and WtrMode
        /// build the same read.
        /// </summary>
        public static byte[] WtrActive()
        {
            return PrepareReadPacket(2015, 1);
        }

        /// <summary>
        /// Convert.ToByte maps true to 1 and false to 0; the mode byte is passed through unchanged.
        /// </summary>
        public static byte[] WtrSetActive(bool active, byte mode)
        {
            return PrepareWritePacket(2015, 1, new byte[] { Convert.ToByte(active), mode });
        }

        public static byte[] WtrMode()
        {
            return PrepareReadPacket(2015, 1);
        }

        public static byte[] WtrSetMode(byte active, int mode)
        {
            // A mode of −1 selects 0xFF; any other mode is cast straight to a byte, so mode 2 goes
            // out as 2.
            byte wtrMode = 0xFF;
            if (mode != -1) wtrMode = (byte)mode;
            return PrepareWritePacket(2015, 1, new byte[] { active, wtrMode });
        }

        public static byte[] WtrCorrection()
        {
            return PrepareReadPacket(2016, 1);
        }

        /// <summary>
        /// The first byte is a fixed 0x00, and the correction goes second as signed tenths, encoded
        /// as in RoomSetCorrection: −0.5 becomes −5, stored as 251.
        /// </summary>
        public static byte[] WtrSetCorrection(float correction)
        {
            return PrepareWritePacket(2016, 1, new byte[] { 0x00, (byte)(sbyte)(correction * 10) });
        }

        public static byte[] WtrTemp()
        {
            return PrepareReadPacket(2031, 1);
        }

        /// <summary>
        /// The float is truncated to int before SetIntTemp, so 21.7 is written as 21.
        /// </summary>
        public static byte[] WtrSetTemp(float temp)
        {
            return PrepareWritePacket(2031, 1, GetSetMethods.SetIntTemp((int)temp));
        }

        /// <summary>
        /// WtrValidity and WtrHeating read the same register, 2030, and build identical packets.
        /// </summary>
        public static byte[] WtrValidity()
        {
            return PrepareReadPacket(2030, 1);
        }

        public static byte[] WtrHeating()
        {
            return PrepareReadPacket(2030, 1);
        }

        #endregion

        #region KC-Net

        /// <summary>
        /// Each KC-Net entry takes two registers from 2224: validation at 2224 + 2k and
        /// status/requirement at 2225 + 2k, so entry 3 has its status at 2231.
        /// </summary>
        public static byte[] KcNetStatus(int kcnetIndex)
        {
            return PrepareReadPacket((short)(2225 + kcnetIndex * 2), 1);
        }

        /// <summary>
        /// The requirement byte goes first and the status second; KcNetStatus and KcNetRequirement
        /// both read this register.
        /// </summary>
        public static byte[] KcNetSetStatus(int kcnetIndex, byte requirement, byte status)
        {
            return PrepareWritePacket((short)(2225 + kcnetIndex * 2), 1, new byte[] { requirement, status });
        }

        public static byte[] KcNetValidation(int kcnetIndex)
        {
            return PrepareReadPacket((short)(2224 + kcnetIndex * 2), 1);
        }

        public static byte[] KcNetRequirement(int kcnetIndex)
        {
            return PrepareReadPacket((short)(2225 + kcnetIndex * 2), 1);
        }

        #endregion

        #region Hdo

        /// <summary>
        /// Register 2026 is the one UnitGetModBlc64 reads, and HdoSetState and UnitSetModBlc64
        /// build identical packets from the same two bytes.
        /// </summary>
        public static byte[] HdoState()
        {
            return PrepareReadPacket(2026, 1);
        }

        public static byte[] HdoSetState(byte modBlc64, byte state)
        {
            return PrepareWritePacket(2026, 1, new byte[] { modBlc64, state });
        }

        #endregion

        #region Web login 2001-2014

        /// <summary>
        /// Login and password take seven registers each, 2001–2007 and 2008–2014, so an encoded
        /// value has the 14 bytes a name write carries.
        /// </summary>
        public static byte[] WebLogin()
        {
            return PrepareReadPacket(2001, 7);
        }

        /// <summary>
        /// The plain and ShiftXor setters target the same address and differ only in which
        /// GetSetMethods encoder turns the string into bytes.
        /// </summary>
        public static byte[] SetWebLogin(string name)
        {
            return PrepareWriteNamePacket(2001, GetSetMethods.SetWebLogin(name));
        }

        public static byte[] SetWebLoginShiftXor(string name)
        {
            return PrepareWriteNamePacket(2001, GetSetMethods.SetWebLoginShiftXor(name));
        }

        public static byte[] WebPassword()
        {
            return PrepareReadPacket(2008, 7);
        }

        public static byte[] SetWebPassword(string password)
        {
            return PrepareWriteNamePacket(2008, GetSetMethods.SetWebLogin(password));
        }

        public static byte[] SetWebPasswordShiftXor(string password)
        {
            return PrepareWriteNamePacket(2008, GetSetMethods.SetWebLoginShiftXor(password));
        }

        #endregion

        #region Bluetooth

        /// <summary>
        /// The address spans three registers (six bytes) from 2240 and is written as one block from
        /// GetSetMethods.SetMac.
        /// </summary>
        public static byte[] MacAddress()
        {
            return PrepareReadPacket(2240, 3);
        }

        public static byte[] MacSetAddress(string mac)
        {
            return PrepareWritePacket(2240, 3, GetSetMethods.SetMac(mac));
        }

        #endregion

        #region EEPROM

        public static byte[] GlobalKc()
        {
            return PrepareReadPacket(2243, 1);
        }

        /// <summary>
        /// Register 2243 keeps the eeprom byte first and a heat/cool byte, built by
        /// GetSetMethods.SetGlobalKc, second. GlobalKc and EepromSize read it identically.
        /// </summary>
        public static byte[] SetGlobalKc(byte eeprom, bool heat, bool cool)
        {
            return PrepareWritePacket(2243, 1, new byte[] { eeprom, GetSetMethods.SetGlobalKc(heat, cool) });
        }

        public static byte[] EepromSize()
        {
            return PrepareReadPacket(2243, 1);
        }

        #endregion

        #region HC

        /// <summary>
        /// Register 2244 holds the group-display flag first and the output-type byte second.
        /// ShowGroup and HcOutputTypeTogether build the same read, and each setter passes the other
        /// byte back.
        /// </summary>
        public static byte[] ShowGroup()
        {
            return PrepareReadPacket(2244, 1);
        }

        public static byte[] SetShowGroup(bool show, byte outputTypeTogether)
        {
            return PrepareWritePacket(2244, 1, new byte[] { GetSetMethods.SetBool(show), outputTypeTogether });
        }

        public static byte[] HcOutputTypeTogether()
        {
            return PrepareReadPacket(2244, 1);
        }

        public static byte[] SetHcOutputTypeTogether(bool outputTypeTogether, byte showGroup)
        {
            return PrepareWritePacket(2244, 1, new byte[] { showGroup, GetSetMethods.SetOutputTypetogether(outputTypeTogether) });
        }

        public static byte[] TemperatureProfile()
        {
            return PrepareReadPacket(2245, 1);
        }

        /// <summary>
        /// Register 2245 pairs the temperature-profile flag (first) with a reservation byte
        /// (second); TemperatureProfile and ReservationNearTempProfile both read it.
        /// </summary>
        public static byte[] SetTemperatureProfile(bool temperatureProfile, byte reservation)
        {
            return PrepareWritePacket(2245, 1, new byte[] { GetSetMethods.SetBool(temperatureProfile), reservation });
        }

        public static byte[] ReservationNearTempProfile()
        {
            return PrepareReadPacket(2245, 1);
        }

        #endregion

        #region Switching Modules

        public static byte[] LoadWholeSwitchModule()
        {
            return PrepareReadPacket(2246, 4);
        }

        /// <summary>
        /// Writes the four registers at 2246 in one request, from the bytes
        /// GetSetMethods.SetSwitchingModules derives from the caller's array.
        /// </summary>
        public static byte[] SwitchModuleSetAll(byte[] switchmodules)
        {
            return PrepareWritePacket(2246, 4, GetSetMethods.SetSwitchingModules(switchmodules));
        }

        #endregion

        public static byte[] ReloadVirtualCircles(byte[] field)
        {
            return new byte[0];
        }

        #region Rotor system

        /// <summary>
        /// Each rotor system takes 17 registers from 2277: title +0 to +6, active/calibration +7,
        /// max current +8, current duration +9, seven modes plus central +10 to +13,
        /// chinks/intermediate +14 and comm position/max rotation time +15. Rotor system 2's active
        /// register is 2284 + 34 = 2318.
        /// </summary>
        public static byte[] RsGetTitle(int rsIndex)
        {
            return PrepareReadPacket((short)(2277 + rsIndex * 17), 7);
        }

        public static byte[] RsSetTitle(int rsIndex, string rsName)
        {
            return PrepareWriteNamePacket((short)(2277 + rsIndex * 17), GetSetMethods.SetName(rsName));
        }

        public static byte[] RsGetActive(int rsIndex)
        {
            return PrepareReadPacket((short)(2284 + rsIndex * 17), 1);
        }

        /// <summary>
        /// The bool overload encodes the flag with SetBool. The int overload below casts its value
        /// straight to a byte, so a caller can write any byte value, not only the two a bool can
        /// produce.
        /// </summary>
        public static byte[] RsSetActive(int rsIndex, bool status, byte calibration)
        {
            return PrepareWritePacket((short)(2284 + rsIndex * 17), 1, new byte[] { GetSetMethods.SetBool(status), calibration });
        }

        public static byte[] RsSetActive(int rsIndex, int status, byte calibration)
        {
            return PrepareWritePacket((short)(2284 + rsIndex * 17), 1, new byte[] { (byte)status, calibration });
        }

        public static byte[] RsGetCalibration(int rsIndex)
        {
            return PrepareReadPacket((short)(2284 + rsIndex * 17), 1);
        }

        /// <summary>
        /// Calibration is the second byte of the same register, and the active byte is passed
        /// through first.
        /// </summary>
        public static byte[] RsSetCalibration(int rsIndex, bool status, byte active)
        {
            return PrepareWritePacket((short)(2284 + rsIndex * 17), 1, new byte[] { active, GetSetMethods.SetBool(status) });
        }

        public static byte[] RsGetMaxCurrent(int rsIndex)
        {
            return PrepareReadPacket((short)(2285 + rsIndex * 17), 1);
        }

        /// <summary>
        /// The max current arrives as a string and is encoded with GetSetMethods.SetFloatTemp, the
        /// same helper as the manual room temperature.
        /// </summary>
        public static byte[] RsSetMaxCurrent(int rsIndex, string current)
        {
            return PrepareWritePacket((short)(2285 + rsIndex * 17), 1, GetSetMethods.SetFloatTemp(current));
        }

        public static byte[] RsGetCurrentDuration(int rsIndex)
        {
            return PrepareReadPacket((short)(2286 + rsIndex * 17), 1);
        }

        public static byte[] RsSetCurrentDuration(int rsIndex, int duration)
        {
            return PrepareWritePacket((short)(2286 + rsIndex * 17), 1, GetSetMethods.SetIntTemp(duration));
        }

        public static byte[] RsGetSevenModes(int rsIndex)
        {
            return PrepareReadPacket((short)(2287 + rsIndex * 17), 4);
        }

        /// <summary>
        /// The four registers at 2287 + 17s end with 2290, whose second byte is the central flag,
        /// so the current central byte goes to GetSetMethods.SetSevenModes along with the modes.
        /// RsSetCentral passes the seventh mode byte back for the same reason.
        /// </summary>
        public static byte[] RsSetSevenModes(int rsIndex, int[] modes, byte central)
        {
            return PrepareWritePacket((short)(2287 + rsIndex * 17), 4, GetSetMethods.SetSevenModes(modes, central));
        }

        public static byte[] RsGetCentral(int rsIndex)
        {
            return PrepareReadPacket((short)(2290 + rsIndex * 17), 1);
        }

        public static byte[] RsSetCentral(int rsIndex, bool central, byte mode7)
        {
            return PrepareWritePacket((short)(2290 + rsIndex * 17), 1, new byte[] { mode7, GetSetMethods.SetBool(central) });
        }

        public static byte[] RsGetChinks(int rsIndex)
        {
            return PrepareReadPacket((short)(2291 + rsIndex * 17), 1);
        }

        /// <summary>
        /// RsSetChinks and RsSetIntermediate take the same two bytes in the same order and build
        /// identical packets.
        /// </summary>
        public static byte[] RsSetChinks(int rsIndex, byte chinks, byte intermediate)
        {
            return PrepareWritePacket((short)(2291 + rsIndex * 17), 1, new byte[] { chinks, intermediate });
        }

        public static byte[] RsGetIntermediate(int rsIndex)
        {
            return PrepareReadPacket((short)(2291 + rsIndex * 17), 1);
        }

        public static byte[] RsSetIntermediate(int rsIndex, byte chinks, byte intermediate)
        {
            return PrepareWritePacket((short)(2291 + rsIndex * 17), 1, new byte[] { chinks, intermediate });
        }

        public static byte[] RsGetCommPosition(int rsIndex)
        {
            return PrepareReadPacket((short)(2292 + rsIndex * 17), 1);
        }

        /// <summary>
        /// RsGetCommPosition and RsGetMaxRotationTime share 2292 + 17s. The setter keeps the comm
        /// position first and encodes the time with GetSetMethods.SetMaxRotationTime.
        /// </summary>
        public static byte[] RsGetMaxRotationTime(int rsIndex)
        {
            return PrepareReadPacket((short)(2292 + rsIndex * 17), 1);
        }

        public static byte[] RsSetMaxRotationTime(int rsIndex, byte commPosition, float maxRotationTime)
        {
            return PrepareWritePacket((short)(2292 + rsIndex * 17), 1, new byte[] { commPosition, GetSetMethods.SetMaxRotationTime(maxRotationTime) });
        }

        /// <summary>
        /// Live rotor data uses five registers per system from 2943: data at +0, positions and
        /// requested rotation at +1, central/hand at +2, hand rotation/error at +3, hand
        /// position/actual rotation at +4. Getters that share a register send identical requests.
        /// </summary>
        public static byte[] RsOnlineGetData(int rsIndex)
        {
            return PrepareReadPacket((short)(2943 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetActPos(int rsIndex)
        {
            return PrepareReadPacket((short)(2944 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetReqPos(int rsIndex)
        {
            return PrepareReadPacket((short)(2944 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetReqRotation(int rsIndex)
        {
            return PrepareReadPacket((short)(2944 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetCentral(int rsIndex)
        {
            return PrepareReadPacket((short)(2945 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetHand(int rsIndex)
        {
            return PrepareReadPacket((short)(2945 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetHandRotation(int rsIndex)
        {
            return PrepareReadPacket((short)(2946 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetError(int rsIndex)
        {
            return PrepareReadPacket((short)(2946 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetHandPosition(int rsIndex)
        {
            return PrepareReadPacket((short)(2947 + rsIndex * 5), 1);
        }

        public static byte[] RsOnlineGetActRotation(int rsIndex)
        {
            return PrepareReadPacket((short)(2947 + rsIndex * 5), 1);
        }

        #endregion

        #region Program use multiple addresses for writing - 4 in total. That's why there are more methods and not every program has 4 setters.

        /// <summary>
        /// Programs take 15 registers each from 2821: a seven-register title, then four time/entry
        /// pairs, with time n at 2828 + 2n and its rotation/position register at 2829 + 2n. Program
        /// 1's time 3 is at 2834 + 15 = 2849.
        /// </summary>
        public static byte[] ProgramGetTitle(int programIndex)
        {
            return PrepareReadPacket((short)(2821 + programIndex * 15), 7);
        }

        public static byte[] ProgramSetTitle(int programIndex, string programName)
        {
            return PrepareWriteNamePacket((short)(2821 + programIndex * 15), GetSetMethods.SetName(programName));
        }

        public static byte[] ProgramGetTime0(int programIndex)
        {
            return PrepareReadPacket((short)(2828 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetTime0(int programIndex, string time)
        {
            return PrepareWritePacket((short)(2828 + programIndex * 15), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ProgramGetTime1(int programIndex)
        {
            return PrepareReadPacket((short)(2830 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetTime1(int programIndex, string time)
        {
            return PrepareWritePacket((short)(2830 + programIndex * 15), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ProgramGetTime2(int programIndex)
        {
            return PrepareReadPacket((short)(2832 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetTime2(int programIndex, string time)
        {
            return PrepareWritePacket((short)(2832 + programIndex * 15), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ProgramGetTime3(int programIndex)
        {
            return PrepareReadPacket((short)(2834 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetTime3(int programIndex, string time)
        {
            return PrepareWritePacket((short)(2834 + programIndex * 15), 1, GetSetMethods.SetModeTime(time));
        }

        public static byte[] ProgramGetPos0(int programIndex)
        {
            return PrepareReadPacket((short)(2829 + programIndex * 15), 1);
        }

        /// <summary>
        /// Each position register carries rotation first and position second. ProgramSetPos encodes
        /// the position with GetSetMethods.SetPosition and passes rotation through, while
        /// ProgramSetRotation casts rotation to a byte and passes position through, so each needs
        /// the other's current byte.
        /// </summary>
        public static byte[] ProgramSetPos0(int programIndex, byte rotation, int position)
        {
            return PrepareWritePacket((short)(2829 + programIndex * 15), 1, new byte[] { rotation, GetSetMethods.SetPosition(position) });
        }

        public static byte[] ProgramGetPos1(int programIndex)
        {
            return PrepareReadPacket((short)(2831 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetPos1(int programIndex, byte rotation, int position)
        {
            return PrepareWritePacket((short)(2831 + programIndex * 15), 1, new byte[] { rotation, GetSetMethods.SetPosition(position) });
        }

        public static byte[] ProgramGetPos2(int programIndex)
        {
            return PrepareReadPacket((short)(2833 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetPos2(int programIndex, byte rotation, int position)
        {
            return PrepareWritePacket((short)(2833 + programIndex * 15), 1, new byte[] { rotation, GetSetMethods.SetPosition(position) });
        }

        public static byte[] ProgramGetPos3(int programIndex)
        {
            return PrepareReadPacket((short)(2835 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetPos3(int programIndex, byte rotation, int position)
        {
            return PrepareWritePacket((short)(2835 + programIndex * 15), 1, new byte[] { rotation, GetSetMethods.SetPosition(position) });
        }

        public static byte[] ProgramGetRotation0(int programIndex)
        {
            return PrepareReadPacket((short)(2829 + programIndex * 15), 1);
        }

        /// <summary>
        /// The rotation int is cast to a byte with no check, so values above 255 wrap.
        /// </summary>
        public static byte[] ProgramSetRotation0(int programIndex, int rotation, byte position)
        {
            return PrepareWritePacket((short)(2829 + programIndex * 15), 1, new byte[] { (byte)rotation, position });
        }

        public static byte[] ProgramGetRotation1(int programIndex)
        {
            return PrepareReadPacket((short)(2831 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetRotation1(int programIndex, int rotation, byte position)
        {
            return PrepareWritePacket((short)(2831 + programIndex * 15), 1, new byte[] { (byte)rotation, position });
        }

        public static byte[] ProgramGetRotation2(int programIndex)
        {
            return PrepareReadPacket((short)(2833 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetRotation2(int programIndex, int rotation, byte position)
        {
            return PrepareWritePacket((short)(2833 + programIndex * 15), 1, new byte[] { (byte)rotation, position });
        }

        public static byte[] ProgramGetRotation3(int programIndex)
        {
            return PrepareReadPacket((short)(2835 + programIndex * 15), 1);
        }

        public static byte[] ProgramSetRotation3(int programIndex, int rotation, byte position)
        {
            return PrepareWritePacket((short)(2835 + programIndex * 15), 1, new byte[] { (byte)rotation, position });
        }

        #endregion

        #region Rotor System Basics 2250-2275

        /// <summary>
        /// Register 2250 carries the service flag first and the rotor count second, and the getters
        /// for both read the same register.
        /// </summary>
        public static byte[] RsServiceGetActive()
        {
            return PrepareReadPacket(2250, 1);
        }

        public static byte[] RsServiceSetActive(bool active, byte rsNum)
        {
            return PrepareWritePacket(2250, 1, new byte[] { GetSetMethods.SetBool(active), rsNum });
        }

        public static byte[] RsServiceGetRsNum()
        {
            return PrepareReadPacket(2250, 1);
        }

        public static byte[] RsServiceSetRsNum(byte active, byte rsNum)
        {
            return PrepareWritePacket(2250, 1, new byte[] { active, rsNum });
        }

        /// <summary>
        /// The ID table spans sixteen registers from 2251, split into reads of six, six and four at
        /// 2251, 2257 and 2263, ending before the calibration duration at 2267.
        /// </summary>
        public static byte[] RsServiceGetIds0()
        {
            return PrepareReadPacket(2251, 6);
        }

        /// <summary>
        /// The ids array is sent as given, so its length sets the byte count; twelve bytes fill six
        /// registers and grow the packet to 19 bytes.
        /// </summary>
        public static byte[] RsServiceSetIds0(byte[] ids)
        {
            return PrepareWritePacket(2251, 6, ids);
        }

        public static byte[] RsServiceGetIds1()
        {
            return PrepareReadPacket(2257, 6);
        }

        public static byte[] RsServiceSetIds1(byte[] ids)
        {
            return PrepareWritePacket(2257, 6, ids);
        }

        public static byte[] RsServiceGetIds2()
        {
            return PrepareReadPacket(2263, 4);
        }

        public static byte[] RsServiceSetIds2(byte[] ids)
        {
            return PrepareWritePacket(2263, 4, ids);
        }

        public static byte[] RsServiceGetCalDur()
        {
            return PrepareReadPacket(2267, 1);
        }

        public static byte[] RsServiceSetCalDur(int duration)
        {
            return PrepareWritePacket(2267, 1, GetSetMethods.SetIntTemp(duration));
        }

        /// <summary>
        /// The inter name sits in the seven registers 2268 to 2274, the same size as a title, and
        /// is written with the name write.
        /// </summary>
        public static byte[] RsServiceGetInterName()
        {
            return PrepareReadPacket(2268, 7);
        }

        public static byte[] RsServiceSetInterName(string name)
        {
            return PrepareWriteNamePacket(2268, GetSetMethods.SetName(name));
        }

        public static byte[] RsServiceGetCentral()
        {
            return PrepareReadPacket(2275, 1);
        }

        public static byte[] RsServiceSetCentral(bool central, byte config)
        {
            return PrepareWritePacket(2275, 1, new byte[] { GetSetMethods.SetBool(central), config });
        }

        public static byte[] RsServiceGetConfig()
        {
            return PrepareReadPacket(2275, 1);
        }

        /// <summary>
        /// Register 2275 holds the central flag first and the config flag second; each setter
        /// encodes its own flag with SetBool and passes the other byte through.
        /// </summary>
        public static byte[] RsServiceSetConfig(byte central, bool config)
        {
            return PrepareWritePacket(2275, 1, new byte[] { central, GetSetMethods.SetBool(config) });
        }

        #endregion

        #region Rotor online 2941-2942

        /// <summary>
        /// Writes the whole central register 2941 at once: the status first, then one byte
        /// combining position and rotation from GetSetMethods.SetPositionAndRotation, so no byte
        /// needs to be passed through.
        /// </summary>
        public static byte[] SetWholeCentral(bool status, int rotation, int position)
        {
            return PrepareWritePacket(2941, 1, new byte[] { GetSetMethods.SetBool(status), GetSetMethods.SetPositionAndRotation(rotation, position) });
        }

        public static byte[] CentralGetStatus()
        {
            return PrepareReadPacket(2941, 1);
        }

        public static byte[] CentralSetStatus(bool status, byte position)
        {
            return PrepareWritePacket(2941, 1, new byte[] { GetSetMethods.SetBool(status), position });
        }

        public static byte[] CentralGetPosition()
        {
            return PrepareReadPacket(2941, 1);
        }

        /// <summary>
        /// CentralSetPosition and CentralSetRotation both rebuild the second byte from rotation and
        /// position and pass the status through; they differ only in which argument is a byte and
        /// which an int.
        /// </summary>
        public static byte[] CentralSetPosition(byte status, byte rotation, int position)
        {
            return PrepareWritePacket(2941, 1, new byte[] { status, GetSetMethods.SetPositionAndRotation(rotation, position) });
        }

        public static byte[] CentralGetRotation()
        {
            return PrepareReadPacket(2941, 1);
        }

        public static byte[] CentralSetRotation(byte status, int rotation, byte position)
        {
            return PrepareWritePacket(2941, 1, new byte[] { status, GetSetMethods.SetPositionAndRotation(rotation, position) });
        }

        public static byte[] CentralGetErrComm()
        {
            return PrepareReadPacket(2942, 1);
        }

        #endregion

        #region Unit mod blc64

        /// <summary>
        /// Register 2025 pairs numCalRol (first) with a status byte (second), both written raw with
        /// no encoding.
        /// </summary>
        public static byte[] UnitGetNumCalRol()
        {
            return PrepareReadPacket(2025, 1);
        }

        public static byte[] UnitSetNumCalRol(byte numCalRol, byte status)
        {
            return PrepareWritePacket(2025, 1, new byte[] { numCalRol, status });
        }

        public static byte[] UnitGetModBlc64()
        {
            return PrepareReadPacket(2026, 1);
        }

        public static byte[] UnitSetModBlc64(byte modBlc64, byte status)
        {
            return PrepareWritePacket(2026, 1, new byte[] { modBlc64, status });
        }

        #endregion

        #region Sntp 3103-3105

        /// <summary>
        /// The server address takes two registers, 3103 and 3104, encoded by GetSetMethods.SetIp
        /// like the unit's own IP.
        /// </summary>
        public static byte[] SntpIp()
        {
            return PrepareReadPacket(3103, 2);
        }

        public static byte[] SetSntpIp(string ipAddress)
        {
            return PrepareWritePacket(3103, 2, GetSetMethods.SetIp(ipAddress));
        }

        public static byte[] TimeSyncSntp()
        {
            return PrepareReadPacket(3105, 1);
        }

        /// <summary>
        /// The sync time at 3105 is encoded with GetSetMethods.SetModeTime, the same helper the
        /// mode and program time slots use.
        /// </summary>
        public static byte[] SetTimeSyncSntp(string time)
        {
            return PrepareWritePacket(3105, 1, GetSetMethods.SetModeTime(time));
        }

        #endregion
    }
}
