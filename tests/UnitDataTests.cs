/*
 * Exercises the device's setters and getters over TCP and HID through one dynamic device per test,
 * so each member name binds at run time on whichever class Unit.Open returns. Each theory writes
 * values with the setters and seeds the registers that only the unit itself fills. It then reads
 * everything back through the getters, casting each result to its expected type. TCP-only branches
 * cover the Set-Whole methods and service registers checked straight in Unit.Server.Registers.
 * Members numbered per slot are reached by reflection. All tests share one unit memory and run one
 * at a time.
 */
using System;
using System.Linq;
using TORRELIO.Communication;
using Xunit;

namespace Tests
{
    /// <summary>
    ///     The unit's settings and states over both transports: the setters with chosen values, then the getters
    ///     (the TCP device loads a whole block at the first getter of a group, as the app calls them).
    /// </summary>
    public class UnitDataTests
    {
        /// <summary>Writes measured values into consecutive registers, one packet of either transport at a time.</summary>
        private static void Seed(dynamic d, int register, params byte[] data)
        {
            // Eight bytes, four registers, per call keeps every write within one HID packet; 12
            // bytes at 2050 go out as 8 bytes at 2050 and 4 bytes at 2054.
            for (int i = 0; i < data.Length; i += 8)
                d.SetDataToUnit((short)(register + i / 2), data.Skip(i).Take(8).ToArray());
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void HeatSetback(string transport)
        {
            var d = Unit.Open(transport);
            d.SetHeatLowActive(true);
            // A negative setback temperature must survive the round trip.
            d.SetHeatLowTemp(-4);
            // Dates are set without leading zeros and must read back exactly as written, while the
            // times keep two digits.
            d.SetHeatLowStartDate("24.12.2026");
            d.SetHeatLowStartTime("07:45");
            d.SetHeatLowEndDate("2.1.2027");
            d.SetHeatLowEndTime("18:05");
            Assert.Equal("24.12.2026", (string)d.GetHeatLowStartDate());
            Assert.Equal("07:45", (string)d.GetHeatLowStartTime());
            Assert.Equal("2.1.2027", (string)d.GetHeatLowEndDate());
            Assert.Equal("18:05", (string)d.GetHeatLowEndTime());
            Assert.Equal(-4, (int)d.GetHeatLowTemp());
            Assert.True((bool)d.GetHeatLowActive());
            // SetWholeLow exists only on the TCP device.
            if (transport != "tcp") return;

            // Every field gets a value different from the ones above, so each getter shows the
            // single call wrote the whole block and the next first getter reloaded it.
            d.SetWholeLow(false, 19, "3.4.2027", "06:10", "5.6.2028", "23:59");
            Assert.Equal("3.4.2027", (string)d.GetHeatLowStartDate());
            Assert.Equal("06:10", (string)d.GetHeatLowStartTime());
            Assert.Equal("5.6.2028", (string)d.GetHeatLowEndDate());
            Assert.Equal("23:59", (string)d.GetHeatLowEndTime());
            Assert.Equal(19, (int)d.GetHeatLowTemp());
            Assert.False((bool)d.GetHeatLowActive());

            // with the connection gone each fetch fails at once, and gets all its trials again
            d.CloseCommunications();
            int trials = 0;
            ((TcpLogic)d.CommInterface).OnException += (id, function, exception) => trials++;
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Assert.Throws<Exception>(() => { d.GetHeatLowStartDate(); });
            Assert.Throws<Exception>(() => { d.GetHeatLowStartDate(); });
            // Both fetches finishing within a second shows no attempt waits for the 5 s reply
            // timeout.
            Assert.True(watch.ElapsedMilliseconds < 1000);
            // Eight events over two fetches means four tries each; the first failure does not
            // shorten the second fetch.
            Assert.Equal(8, trials);
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void UnitConfiguration(string transport)
        {
            var d = Unit.Open(transport);
            d.SetUnitAddress((byte)7);
            d.SetUnitHeatSeason(true);
            d.SetUnitHeatingCircleCount((byte)12);
            // The first argument is the count expected back as kc and the second as kcCool;
            // GetUnitNumKcnet returns them as { kcCool, kc }, here { 2, 3 }.
            d.SetUnitNumKcnet((byte)3, (byte)2);
            d.SetUnitShowTariff(true);
            d.SetUnitHysteresis(0.6f);
            d.SetUnitBackCompatible(true);
            d.SetUnitModFreezze(true);
            d.SetUnitTempFreezze(6f);
            d.SetUnitFreezzeHeat((byte)4);
            d.SetUnitHysteresisFreezze((byte)3);
            d.SetUnitEthActive(true);
            d.SetUnitWebActive(true);
            // Addresses are set as plain dotted strings and read back with every octet padded to
            // three digits.
            d.SetUnitEthIPaddress("192.168.1.20");
            d.SetUnitEthMask("255.255.255.0");
            d.SetUnitEthGw("192.168.1.1");
            d.SetUnitEthListenPort(502);
            d.SetUnitWebListenPort(8080);
            d.SetUnitModbus(true);
            d.SetUnitLowModem(true);
            d.SetUnitSaver(true);
            d.SetUnitLanguage((byte)2);
            // AssertUnitConfig still expects the summer status to be the negation of the heat
            // season flag, which is false here.
            d.SetOnlineSummerModeStatus(true);
            AssertUnitConfig(d, 7, true, 12, 3, 2, true, 0.6f, true, true, 6f, 4, 3, true, true,
                "192.168.001.020", "255.255.255.000", "192.168.001.001", 502, 8080, true, true, true, 2);
            Assert.Equal((byte)12, (byte)d.GetUnitHeatingCircleCount());

            var now = new DateTime(2026, 12, 10, 14, 35, 0);
            // The date and time are set as separate strings and come back as one DateTime with
            // zero seconds.
            d.SetUnitDateTime("10.12.2026", "14:35");
            Assert.Equal(now, (DateTime)d.GetUnitDateTime());
            if (transport != "tcp") return;

            // The expected values show this setter takes the two KC counts in the other order (1,
            // 5 gives kc 5 and kcCool 1) and the web port before the Ethernet port (81, 503). The
            // expected mod-freeze true and freeze hysteresis 3 are the ones the single setters
            // wrote above.
            d.SetWholeUnitConfig((byte)9, false, (byte)20, (byte)1, (byte)5, false, 1.2f, (byte)2, 4f,
                "10.0.0.5", "255.255.0.0", "10.0.0.1", 81, 503, false, false, false, false, false,
                (byte)0x35, false, (byte)1);
            AssertUnitConfig(d, 9, false, 20, 5, 1, false, 1.2f, false, true, 4f, 2, 3, false, false,
                "010.000.000.005", "255.255.000.000", "010.000.000.001", 503, 81, false, false, false, 1);
            // The byte 0x35 passed above reads back as the version text "3.5", one digit per
            // nibble.
            Assert.Equal("3.5", (string)d.GetUnitVersion());
        }

        private static void AssertUnitConfig(dynamic d, byte address, bool heatSeason, byte count, byte kc,
            byte kcCool, bool tariff, float hysteresis, bool backCompatible, bool modFreeze, float tempFreeze,
            byte freezeHeat, byte hysteresisFreeze, bool eth, bool web, string ip, string mask, string gw,
            int ethPort, int webPort, bool modbus, bool lowModem, bool saver, byte language)
        {
            Assert.Equal(address, (byte)d.GetUnitAddress());
            Assert.Equal(heatSeason, (bool)d.GetUnitHeatSeason());
            Assert.Equal(!heatSeason, (bool)d.GetOnlineSummerModeStatus());
            Assert.Equal(new[] { kcCool, kc }, (byte[])d.GetUnitNumKcnet());
            Assert.Equal(tariff, (bool)d.GetUnitShowTariff());
            // Float settings are compared to three decimal places.
            Assert.Equal(hysteresis, (float)d.GetUnitHysteresis(), 3);
            Assert.Equal(backCompatible, (bool)d.GetUnitBackCompatible());
            Assert.Equal(modFreeze, (bool)d.GetUnitModFreezze());
            Assert.Equal(tempFreeze, (float)d.GetUnitTempFreezze());
            Assert.Equal(freezeHeat, (byte)d.GetUnitFreezzeHeat());
            Assert.Equal(hysteresisFreeze, (byte)d.GetUnitHysteresisFreezze());
            Assert.Equal(eth, (bool)d.GetUnitEthActive());
            Assert.Equal(web, (bool)d.GetUnitWebActive());
            Assert.Equal(ip, (string)d.GetUnitEthIPaddress());
            Assert.Equal(mask, (string)d.GetUnitEthMask());
            Assert.Equal(gw, (string)d.GetUnitEthGw());
            Assert.Equal(ethPort, (int)d.GetUnitEthListenPort());
            Assert.Equal(webPort, (int)d.GetUnitWebListenPort());
            Assert.Equal(modbus, (bool)d.GetUnitModbus());
            Assert.Equal(lowModem, (bool)d.GetUnitLowModem());
            Assert.Equal(saver, (bool)d.GetUnitSaver());
            Assert.Equal(language, (byte)d.GetUnitLanguage());
            Assert.Equal(count, (byte)d.GetUnitHeatingCircleCount());
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void OnlineRoomState(string transport)
        {
            var d = Unit.Open(transport);
            // room 3 at registers 2050-2055: data byte, temperature, heating/window, card/offset, manual, required
            Seed(d, 2050, 0, 245, 0x00, 0xE3, 0, 1, 1, 0, 0, 0, 0x00, 0xD2);
            // Registers 2050-2055 were seeded with data byte 245, temperature 0x00E3 (227 tenths),
            // heating byte 0 with window byte 1, card byte 1, and required 0x00D2 (210 tenths).
            // The manual temperature and offset set here replace the seeded zeros.
            d.SetOnlineHeatCircleManualTemperature(3, "23.5");
            d.SetOnlineHeatCircleOffset(3, -1.5f);
            // 227 tenths reads as 22.7, and 210 tenths as 21.0.
            Assert.Equal(22.7f, (float)d.GetOnlineHeatCircleTemperature(3));
            Assert.Equal(21.0f, (float)d.GetOnlineHeatCircleRequiredTemperature(3));
            Assert.Equal(23.5f, (float)d.GetOnlineHeatCircleManualTemperature(3));
            Assert.Equal(-1.5f, (float)d.GetOnlineHeatCircleOffset(3));
            // Heating comes from register 2052's high byte, which is 0, and the window from its
            // low byte, which is 1.
            Assert.False((bool)d.GetOnlineHeatCircleHeating(3));
            Assert.True((bool)d.GetOnlineHeatCircleWindow(3));
            // The card flag comes from the high byte of 2053.
            Assert.True((bool)d.GetOnlineHeatCircleCard(3));
            Assert.True((bool)d.GetOnlineHeatCircleData(3));
            Assert.Equal((byte)245, (byte)d.GetOnlineHeatCircleDataByte(3));
            // A negative manual value must round-trip as well; the temperature getter is called
            // first so the TCP device reloads the room's block before the manual value is read.
            d.SetOnlineHeatCircleManualTemperature(3, "-2.5");
            d.GetOnlineHeatCircleTemperature(3);
            Assert.Equal(-2.5f, (float)d.GetOnlineHeatCircleManualTemperature(3));
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void RoomConfiguration(string transport)
        {
            var d = Unit.Open(transport);
            // Circle 2 gets every field through its own setter before a single full check.
            d.SetHeatCircleTitle(2, "Kitchen");
            d.SetHeatCircleFlagActive(2, true);
            d.SetHeatCircleFlagActiveLow(2, true);
            d.SetHeatCircleFlagHeatSeason(2, false);
            d.SetHeatCircleTypeHeating(2, 1);
            d.SetMaxOffset(2, 3);
            // Set as (5, 2), the KC pair reads back as { 2, 5 }.
            d.SetHeatCircleActiveKcnet(2, (byte)5, (byte)2);
            d.SetHeatCircleFirstEightModes(2, new[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            // A -1 in a mode slot must come back as -1.
            d.SetHeatCircleSecondEightModes(2, new[] { 9, 10, 11, 12, 13, 14, 15, -1 });
            d.SetHeatCircleLastFiveModes(2, new[] { 17, 18, 19, 20, 21 });
            d.SetHeatCircleBeginWeek(2, 6);
            // A negative correction is checked through both getter forms in AssertRoom.
            d.SetHeatCircleCorrection(2, -0.7f);
            d.SetHeatCircleBelongsToGroup(2, 4);
            d.SetHeatCircleWindowLookup(2, 11);
            d.SetHeatCircleLowWindowTemp(2, 8);
            d.SetHeatCircleOutputLookup(2, 1);
            d.SetHeatCirclePwm(2, true);
            d.SetHeatCircleVirtualCircle(2, 9);
            d.SetHeatCircleInputcardLookup(2, 13);
            d.SetHeatCircleLowInputcardTemp(2, -3);
            d.SetHeatCircleActivationCardTemp(2, 19);
            d.SetHeatCircleLowFloorTemp(2, 27);
            AssertRoom(d, 2, "Kitchen", true, true, false, 1, 3, new byte[] { 2, 5 }, 9, 1, true, 11, 8, 13, -3, 19,
                27, new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { 9, 10, 11, 12, 13, 14, 15, -1 },
                new[] { 17, 18, 19, 20, 21 }, 6, 4, -0.7f);
            // On HID, ReloadVirtualCircles with two zero bytes must pass, while { 0, 1 } must
            // throw exactly Exception.
            if (transport != "tcp")
            {
                d.ReloadVirtualCircles(new byte[2]);
                Assert.Throws<Exception>(() => { d.ReloadVirtualCircles(new byte[] { 0, 1 }); });
                return;
            }

            // The expected values show this setter's order: the false after heating type 1 is the
            // active flag, 2f reads back as max offset 2, and the 21 modes come back split into 8,
            // 8 and 5.
            d.SetWholeCircle(5, "Bath", true, true, 1, false, 2f, (byte)1, (byte)3, -1, 0, true, 12, 6, 14, 5, 21,
                25, new[] { 8, 7, 6, 5, 4, 3, 2, 1, 16, 15, 14, 13, 12, 11, 10, 9, 21, 20, 19, 18, 17 }, 3, -1, 1.2f);
            AssertRoom(d, 5, "Bath", false, true, true, 1, 2, new byte[] { 1, 3 }, -1, 0, true, 12, 6, 14, 5, 21, 25,
                new[] { 8, 7, 6, 5, 4, 3, 2, 1 }, new[] { 16, 15, 14, 13, 12, 11, 10, 9 },
                new[] { 21, 20, 19, 18, 17 }, 3, -1, 1.2f);
            // The two bytes land in register 64768 as one big-endian word, 0x0F30.
            d.ReloadVirtualCircles(new byte[] { 0x0F, 0x30 });
            Assert.Equal(0x0F30, Unit.Server.Registers[64768]);
        }

        private static void AssertRoom(dynamic d, int room, string title, bool active, bool activeLow, bool heatSeason,
            byte typeHeating, int maxOffset, byte[] kcnet, int virtualCircle, byte output, bool pwm, byte window,
            int lowWindow, byte card, int lowCard, int cardTemp, int floorTemp, int[] first, int[] second, int[] last,
            byte beginWeek, int group, float correction)
        {
            Assert.Equal(title, (string)d.GetHeatCircleTitle(room));
            Assert.Equal(active, (bool)d.GetHeatCircleFlagActive(room));
            Assert.Equal(activeLow, (bool)d.GetHeatCircleFlagActiveLow(room));
            Assert.Equal(heatSeason, (bool)d.GetHeatCircleFlagHeatSeason(room));
            Assert.Equal(typeHeating, (byte)d.GetHeatCircleTypeHeating(room));
            Assert.Equal(maxOffset, (int)d.GetMaxOffset(room));
            Assert.Equal(kcnet, (byte[])d.GetHeatCircleActiveKcnet(room));
            Assert.Equal(virtualCircle, (int)d.GetHeatCircleVirtualCircle(room));
            Assert.Equal(output, (byte)d.GetHeatCircleOutputLookup(room));
            Assert.Equal(pwm, (bool)d.GetHeatCirclePwm(room));
            Assert.Equal(window, (byte)d.GetHeatCircleWindowLookup(room));
            Assert.Equal(lowWindow, (int)d.GetHeatCircleLowWindowTemp(room));
            Assert.Equal(card, (byte)d.GetHeatCircleInputcardLookup(room));
            Assert.Equal(lowCard, (int)d.GetHeatCircleLowInputcardTemp(room));
            Assert.Equal(cardTemp, (int)d.GetHeatCircleActivationCardTemp(room));
            Assert.Equal(floorTemp, (int)d.GetHeatCircleLowFloorTemp(room));
            Assert.Equal(first, (int[])d.GetHeatCircleFirstEightModes(room));
            Assert.Equal(second, (int[])d.GetHeatCircleSecondEightModes(room));
            Assert.Equal(last, (int[])d.GetHeatCircleLastFiveModes(room));
            Assert.Equal(beginWeek, (byte)d.GetHeatCircleBeginWeek(room));
            Assert.Equal(group, (int)d.GetHeatCircleBelongsToGroup(room));
            Assert.Equal(correction, (float)d.GetHeatCircleCorrection(room), 3);
            // The getter with the extra true argument must give the same correction as without it.
            Assert.Equal(correction, (float)d.GetHeatCircleCorrection(room, true), 3);
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void HeatingModes(string transport)
        {
            var d = Unit.Open(transport);
            // Slot 2 is empty and slot 7 is 23:59, covering an unset slot and the last minute of
            // the day.
            var times = new[] { "05:30", "07:15", "", "12:00", "16:45", "19:05", "22:30", "23:59" };
            // -5 covers a negative value, and the empty last slot covers the unset marker.
            var temps = new[] { "21", "-5", "18", "22", "19", "23", "16", "" };
            d.SetHeatModeTitle(3, "Weekday");
            for (int i = 0; i < 8; i++)
            {
                // The per-slot setters differ only by the digit in their name, so the name is
                // built as a string and resolved by reflection.
                SetSlot(d, "SetHeatModeTime" + i, 3, times[i]);
                SetSlot(d, "SetHeatModeTemp" + i, 3, temps[i]);
            }
            AssertMode(d, 3, "Weekday", times, temps);

            var wholeTimes = new[] { "06:00", "08:20", "10:40", "13:00", "15:20", "17:40", "20:00", "22:20" };
            var wholeTemps = new[] { "17", "18", "19", "20", "-1", "22", "23", "24" };
            // SetWholeMode takes the title and then eight time and temperature pairs in one call.
            d.SetWholeMode(4, "Weekend", wholeTimes[0], wholeTemps[0], wholeTimes[1], wholeTemps[1], wholeTimes[2],
                wholeTemps[2], wholeTimes[3], wholeTemps[3], wholeTimes[4], wholeTemps[4], wholeTimes[5],
                wholeTemps[5], wholeTimes[6], wholeTemps[6], wholeTimes[7], wholeTemps[7]);
            AssertMode(d, 4, "Weekend", wholeTimes, wholeTemps);
        }

        private static void SetSlot(object device, string setter, int index, object value)
        {
            // The index and value are passed as object arguments; GetMethod looks the member up by
            // name alone.
            device.GetType().GetMethod(setter).Invoke(device, new[] { index, value });
        }

        private static object GetSlot(object device, string getter, int index)
        {
            return device.GetType().GetMethod(getter).Invoke(device, new object[] { index });
        }

        private static void AssertMode(dynamic d, int mode, string title, string[] times, string[] temps)
        {
            Assert.Equal(title, (string)d.GetHeatModeTitle(mode));
            for (int i = 0; i < 8; i++)
            {
                // An empty time reads back as an empty string.
                Assert.Equal(times[i], GetSlot(d, "GetHeatModeTime" + i, mode));
                // an empty temperature is stored as 0xFFFF and reads back as -1
                Assert.Equal(temps[i] == "" ? "-1" : temps[i], GetSlot(d, "GetHeatModeTemp" + i, mode));
            }
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void Groups(string transport)
        {
            var d = Unit.Open(transport);
            // 64 flags, with both ends (0 and 63) and two inner circles set.
            var circles = new bool[64];
            circles[0] = circles[5] = circles[17] = circles[63] = true;
            d.SetHeatGroupTitle(1, "Ground floor");
            d.SetHeatGroupFlagActive(1, true);
            d.SetHeatGroupFlagActiveLow(1, false);
            d.SetHeatGroupFlagHeatSeason(1, true);
            d.SetHeatGroupTypeHeating(1, 1);
            // The group max offset is a float, unlike the circle's integer one.
            d.SetGroupMaxOffset(1, 2.5f);
            // A group takes a single KC byte and reads it back as one byte.
            d.SetHeatGroupActiveKcnet(1, (byte)6);
            d.SetHeatGroupFirstEightModes(1, new[] { 11, 12, 13, 14, 15, 16, 17, 18 });
            d.SetHeatGroupSecondEightModes(1, new[] { 21, 22, 23, 24, 25, 26, 27, -1 });
            d.SetHeatGroupBeginWeek(1, 2);
            d.SetHeatGroupLastFiveModes(1, new[] { 31, 32, 33, 34, 35 });
            d.SetHeatGroupWindowLookup(1, 7);
            d.SetHeatGroupLowWindowTemp(1, 9);
            d.SetHeatGroupOutputLookup(1, 1);
            d.SetHeatGroupInputcardLookup(1, 14);
            d.SetHeatGroupLowInputcardTemp(1, -2);
            d.SetHeatGroupCircles(1, circles);
            AssertGroup(d, 1, "Ground floor", true, false, true, 1, 2.5f, 6, 7, 9, 1, 14, -2,
                new[] { 11, 12, 13, 14, 15, 16, 17, 18 }, new[] { 21, 22, 23, 24, 25, 26, 27, -1 },
                new[] { 31, 32, 33, 34, 35 }, 2, circles);
            // the week start shares a register with the 21st mode, the last five modes keep it
            d.SetHeatGroupBeginWeek(1, 5);
            // The title getter comes first so the TCP device reloads the group's block before the
            // modes and week start are read.
            d.GetHeatGroupTitle(1);
            Assert.Equal(new[] { 31, 32, 33, 34, 35 }, (int[])d.GetHeatGroupLastFiveModes(1));
            Assert.Equal((byte)5, (byte)d.GetHeatGroupBeginWeek(1));
            if (transport != "tcp") return;

            var wholeCircles = new bool[64];
            wholeCircles[2] = wholeCircles[40] = true;
            // The expected values show this setter's order: active, heat season, heating type,
            // then active-low. The KC bytes 1 and 4 come back as one byte 0x14, one nibble each,
            // and 20 and 24 have no getter checked here.
            d.SetWholeGroup(3, "Attic", true, false, 0, true, 1.5f, (byte)1, (byte)4, 0, false, 5, 6, 8, 3, 20, 24,
                new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 }, 4, wholeCircles);
            AssertGroup(d, 3, "Attic", true, true, false, 0, 1.5f, 0x14, 5, 6, 0, 8, 3,
                new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { 9, 10, 11, 12, 13, 14, 15, 16 },
                new[] { 17, 18, 19, 20, 21 }, 4, wholeCircles);
        }

        private static void AssertGroup(dynamic d, int group, string title, bool active, bool activeLow,
            bool heatSeason, byte typeHeating, float maxOffset, byte kcnet, byte window, int lowWindow, byte output,
            byte card, int lowCard, int[] first, int[] second, int[] last, byte beginWeek, bool[] circles)
        {
            Assert.Equal(title, (string)d.GetHeatGroupTitle(group));
            Assert.Equal(active, (bool)d.GetHeatGroupFlagActive(group));
            Assert.Equal(activeLow, (bool)d.GetHeatGroupFlagActiveLow(group));
            Assert.Equal(heatSeason, (bool)d.GetHeatGroupFlagHeatSeason(group));
            Assert.Equal(typeHeating, (byte)d.GetHeatGroupTypeHeating(group));
            Assert.Equal(maxOffset, (float)d.GetGroupMaxOffset(group), 3);
            Assert.Equal(kcnet, (byte)d.GetHeatGroupActiveKcnet(group));
            Assert.Equal(window, (byte)d.GetHeatGroupWindowLookup(group));
            Assert.Equal(lowWindow, (int)d.GetHeatGroupLowWindowTemp(group));
            Assert.Equal(output, (byte)d.GetHeatGroupOutputLookup(group));
            Assert.Equal(card, (byte)d.GetHeatGroupInputcardLookup(group));
            Assert.Equal(lowCard, (int)d.GetHeatGroupLowInputcardTemp(group));
            Assert.Equal(first, (int[])d.GetHeatGroupFirstEightModes(group));
            Assert.Equal(second, (int[])d.GetHeatGroupSecondEightModes(group));
            Assert.Equal(last, (int[])d.GetHeatGroupLastFiveModes(group));
            Assert.Equal(beginWeek, (byte)d.GetHeatGroupBeginWeek(group));
            Assert.Equal(circles, (bool[])d.GetHeatGroupCircles(group));
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void ModulesAndGlobalSettings(string transport)
        {
            var d = Unit.Open(transport);
            d.SetModuleWtr01Active(true);
            d.SetModuleWtr01Mode(3);
            d.SetModuleWtr01Correction(0.8f);
            // measured by the unit: validity and heating (2030), temperature in tenths (2031)
            Seed(d, 2030, 245, 0, 0x00, 0xE6);
            // Registers 2030-2031 were seeded so that 0x00E6, which is 230 tenths, reads as 23.0;
            // validity comes from the byte 245 and heating from the 0 after it.
            Assert.True((bool)d.GetModuleWtr01Active());
            Assert.Equal(3, (int)d.GetModuleWtr01Mode());
            Assert.Equal(0.8f, (float)d.GetModuleWtr01Correction(), 3);
            Assert.Equal(23.0f, (float)d.GetModuleWtr01Temp());
            Assert.True((bool)d.GetModuleWtr01Validity());
            Assert.False((bool)d.GetModuleWtr01Heating());
            // The temperature is written in whole degrees: 19 lands as the word 0x0013, not 190
            // tenths.
            d.SetModuleWtr01Temp(19f);
            Assert.Equal(new byte[] { 0, 19 }, (byte[])d.GetDataFromUnit((short)2031, (short)2));

            Seed(d, 2228, 0x00, 0x37, 0x05, 0x00);
            // Registers 2228 and 2229 were seeded with 0x0037 and 0x0500 just before this status
            // write.
            d.SetModuleKcnetStatus(2, (byte)0x21);
            Assert.Equal((byte)0x21, (byte)d.GetModuleKcnetStatus(2));
            Assert.Equal((byte)0x37, (byte)d.GetModuleKcnetValidation(2));
            // Only the low byte of 2229 changes, so its high byte 0x05 stays; the validation comes
            // from the low byte of 2228.
            Assert.Equal(new byte[] { 0x05, 0x21 }, (byte[])d.GetDataFromUnit((short)2229, (short)2));

            d.SetmodBlc64((byte)0x40);
            d.SetModuleHdoState((byte)3);
            Assert.Equal((byte)3, (byte)d.GetModuleHdoState());

            // stored as n-1 (0 as 255) and read raw
            d.SetSwitchingModules(new byte[] { 1, 0, 5, 9, 2, 3, 4, 6 });
            Assert.Equal(new byte[] { 0, 255, 4, 8, 1, 2, 3, 5 }, (byte[])d.GetSwitchingModules());

            // The EEPROM size comes from the high byte of 2243, seeded as 0x40.
            Seed(d, 2243, 0x40, 0x00);
            // Heat false and cool true, so swapping the two arguments would fail both asserts.
            d.SetGlobalKc(false, true);
            Assert.False((bool)d.GetGlobalHeatKc());
            Assert.True((bool)d.GetGlobalCoolKc());
            Assert.Equal((byte)0x40, (byte)d.GetEepromSize());
            d.SetShowGroups(true);
            d.SetHcOutputTypeTogether(true);
            Assert.True((bool)d.GetShowGroups());
            Assert.True((bool)d.GetHcOutputTypeTogether());
            // A MAC address with colons and capital hex digits must read back unchanged.
            d.SetMacAddress("00:1A:2B:3C:4D:5E");
            Assert.Equal("00:1A:2B:3C:4D:5E", (string)d.GetMacAddress());
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void WebLogin(string transport)
        {
            var d = Unit.Open(transport);
            d.SetWebLoginName("admin");
            d.SetWebLoginPassword("s3cret!");
            Assert.Equal("admin", (string)d.GetWebLoginName());
            Assert.Equal("s3cret!", (string)d.GetWebLoginPassword());
            // The shift-xor pair is written with values different from the plain pair and must
            // return its own values.
            d.SetWebLoginNameShiftXor("operator");
            d.SetWebLoginPasswordShiftXor("pa55word");
            Assert.Equal("operator", (string)d.GetWebLoginNameShiftXor());
            Assert.Equal("pa55word", (string)d.GetWebLoginPasswordShiftXor());
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void Service(string transport)
        {
            var d = Unit.Open(transport);
            d.SetTemperatureProfile(true);
            Assert.True((bool)d.GetTemperatureProfile());
            // The SNTP address reads back with three-digit octets, like the Ethernet addresses.
            d.SetSntpIp("10.1.20.3");
            d.SetTimeSyncSntp("03:30");
            Assert.Equal("010.001.020.003", (string)d.GetSntpIp());
            Assert.Equal("03:30", (string)d.GetTimeSyncSntp());
            if (transport != "tcp") return;

            // The profile length is the register's high byte, so 0x0C00 gives 12.
            Unit.Server.Registers[64512] = 0x0C00;
            Assert.Equal(12, (int)d.GetSavedProfileLength());
            Unit.Server.Registers[64256] = 0x1122;
            Unit.Server.Registers[64257] = 0x3344;
            // Page 2 begins at register 64256, and its bytes come back in register order, high
            // byte first.
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44 }, (byte[])d.GetSavedProfilePage((ushort)2));
            // Each reset, looked up by name on TcpCommDevice, must leave a single bit in register
            // 65024: bit 8 for ResetHeating through bit 12 for ResetAll.
            var resets = new[] { "ResetHeating", "ResetRs", "ResetUnit", "ResetEthernet", "ResetAll" };
            for (int i = 0; i < resets.Length; i++)
            {
                typeof(TcpCommDevice).GetMethod(resets[i]).Invoke(d, null);
                Assert.Equal(1 << (i + 8), Unit.Server.Registers[65024]);
            }
            // RestartUnit is only required to complete without throwing.
            d.RestartUnit();
        }

        [Theory, InlineData("tcp"), InlineData("hid")]
        public void RotorSystem(string transport)
        {
            var d = Unit.Open(transport);
            // drive configuration (drive 1 at 2294-2310); the comm position is the unit's
            Seed(d, 2309, 7, 0);
            // Register 2309 was seeded 0x0700, and the comm position 7 is read from its high byte.
            d.SetRsName(1, "Blind south");
            d.SetRsActive(1, true);
            d.SetRsCalibration(1, true);
            // The maximum current is set as a string and read back as a float.
            d.SetRsMaxCurrent(1, "1.5");
            d.SetRsDurCurrent(1, 300);
            d.SetRsSevenModes(1, new[] { 1, 2, 3, 4, 5, 6, -1 });
            d.SetRsCentral(1, true);
            d.SetRsChinks(1, (byte)4);
            d.SetRsIntermediate(1, (byte)2);
            d.SetRsMaxRotationTime(1, 2.5f);
            AssertDrive(d, 1, "Blind south", true, true, 1.5f, 300, new[] { 1, 2, 3, 4, 5, 6, -1 }, true, 4, 2, 7, 2.5f);
            // The int overload stores 2, which GetRsActiveV6_5 returns; the name getter comes
            // first so the TCP device reloads the drive's block.
            d.SetRsActive(1, 2);
            d.GetRsName(1);
            Assert.Equal(2, (int)d.GetRsActiveV6_5(1));
            // This ten-argument form takes no comm position or rotation time, so the check still
            // expects 7 and 2.5.
            d.SetWholeRs(1, "Blind west", false, true, "0.8", 45, new[] { 7, 6, 5, 4, 3, 2, 1 }, false, (byte)3, (byte)5);
            AssertDrive(d, 1, "Blind west", false, true, 0.8f, 45, new[] { 7, 6, 5, 4, 3, 2, 1 }, false, 3, 5, 7, 2.5f);

            // online state of drive 2, measured by the unit (2953-2957)
            Seed(d, 2953, 0, 242, 55, 0x37, 1, 1, 4, 9, 33, 2);
            // Register 2953 holds 0 and the data byte 242. Register 2954 holds actual position 55
            // and 0x37, whose nibbles give required rotation 3 and required position 7.
            Assert.True((bool)d.GetOnlineRsData(2));
            Assert.Equal((byte)242, (byte)d.GetOnlineRsDataByte(2));
            Assert.Equal((byte)55, (byte)d.GetOnlineRsActualPos(2));
            Assert.Equal((byte)7, (byte)d.GetOnlineRsRequiredPos(2));
            Assert.Equal((byte)3, (byte)d.GetOnlineRsRequiredRotation(2));
            // 2955 holds the central and manual flags; 2956 holds the manual rotation 4 and error
            // 9; 2957 holds the manual position 33 and actual rotation 2.
            Assert.True((bool)d.GetOnlineRsCentral(2));
            Assert.True((bool)d.GetOnlineRsHand(2));
            Assert.Equal((byte)4, (byte)d.GetOnlineRsHandRotation(2));
            Assert.Equal((byte)9, (byte)d.GetOnlineRsError(2));
            Assert.Equal((byte)33, (byte)d.GetOnlineRsHandPos(2));
            Assert.Equal((byte)2, (byte)d.GetOnlineRsActualRotation(2));

            // programs
            d.SetWholeProgram(2, "Morning", "06:30", 80, "08:00", -1, "18:15", 20, "", 0, 1, 2, 3, 0);
            // The program was written as four time and position pairs followed by four rotations;
            // an empty time, position -1 and position 0 must all round-trip.
            AssertProgram(d, 2, "Morning", new[] { "06:30", "08:00", "18:15", "" }, new[] { 80, -1, 20, 0 },
                new[] { 1, 2, 3, 0 });
            if (transport != "tcp")
            {
                d.SetProgramName(3, "Evening");
                for (int i = 0; i < 4; i++)
                {
                    // Gives times 10:40 to 13:43, rotations 1 to 4 and positions 5, 15, 25 and 35.
                    SetSlot(d, "SetProgramTime" + i, 3, "1" + i + ":4" + i);
                    SetSlot(d, "SetProgramRotation" + i, 3, i + 1);
                    SetSlot(d, "SetProgramPosition" + i, 3, 10 * i + 5);
                }
                AssertProgram(d, 3, "Evening", new[] { "10:40", "11:41", "12:42", "13:43" }, new[] { 5, 15, 25, 35 },
                    new[] { 1, 2, 3, 4 });
            }

            // service
            var ids = Enumerable.Range(1, 32).Select(i => (byte)(i * 3)).ToArray();
            // Thirty-two ids, 3 to 96 in steps of 3.
            d.SetRsServiceActive(true);
            d.SetRsServiceRsCount((byte)5);
            d.SetRsServiceIds(ids);
            d.SetRsServiceCalTime(120);
            d.SetRsServiceIntermediateName("Half");
            d.SetRsServiceCentral(true);
            d.SetRsServiceConfig(false);
            AssertService(d, true, 5, ids, 120, "Half", true, false);

            // central and the unit's calibration settings
            Seed(d, 2942, 1, 0);
            // Register 2942 was seeded 0x0100, which the error flag reads as true; the call (true,
            // 2, 9) reads back as position 9 and rotation 2.
            d.SetWholeCentral(true, 2, 9);
            AssertCentral(d, true, 9, 2, true);
            d.SetNumCalibrRs((byte)6);
            d.SetmodBlc64((byte)0x21);
            Assert.Equal((byte)6, (byte)d.GetNumCalibrRs());
            Assert.Equal((byte)0x21, (byte)d.GetModBlc64());
            if (transport != "tcp")
            {
                // Each central field is set on its own; the error flag stays as seeded.
                d.SetCentralStatus(false);
                d.SetCentralPosition(4);
                d.SetCentralRotation(1);
                AssertCentral(d, false, 4, 1, true);
                return;
            }

            // The twelve-argument form also writes comm position 8 and rotation time 1.2, which
            // are now checked.
            d.SetWholeRs(1, "Blind east", true, false, "2.1", 60, new[] { 1, 1, 2, 2, 3, 3, 4 }, true, (byte)1, (byte)6,
                (byte)8, 1.2f);
            AssertDrive(d, 1, "Blind east", true, false, 2.1f, 60, new[] { 1, 1, 2, 2, 3, 3, 4 }, true, 1, 6, 8, 1.2f);
            // Reversing the ids changes every slot, so a partial write would show.
            var otherIds = ids.Reverse().ToArray();
            d.SetWholeRsService(false, (byte)3, otherIds, 90, "Middle", false, true);
            AssertService(d, false, 3, otherIds, 90, "Middle", false, true);
        }

        private static void AssertDrive(dynamic d, int rs, string name, bool active, bool calibration, float current,
            int duration, int[] modes, bool central, byte chinks, byte intermediate, byte commPosition,
            float maxRotation)
        {
            Assert.Equal(name, (string)d.GetRsName(rs));
            Assert.Equal(active, (bool)d.GetRsActive(rs));
            Assert.Equal(calibration, (bool)d.GetRsCalibration(rs));
            Assert.Equal(current, (float)d.GetRsMaxCurrent(rs), 3);
            Assert.Equal(duration, (int)d.GetRsDurCurrent(rs));
            Assert.Equal(modes, (int[])d.GetRsSevenModes(rs));
            Assert.Equal(central, (bool)d.GetRsCentral(rs));
            Assert.Equal(chinks, (byte)d.GetRsChinks(rs));
            Assert.Equal(intermediate, (byte)d.GetRsIntermediate(rs));
            Assert.Equal(commPosition, (byte)d.GetRsCommPosition(rs));
            Assert.Equal(maxRotation, (float)d.GetRsMaxRotationTime(rs), 3);
        }

        private static void AssertProgram(dynamic d, int program, string name, string[] times, int[] positions,
            int[] rotations)
        {
            Assert.Equal(name, (string)d.GetProgramName(program));
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(times[i], GetSlot(d, "GetProgramTime" + i, program));
                Assert.Equal(positions[i], GetSlot(d, "GetProgramPosition" + i, program));
                Assert.Equal(rotations[i], GetSlot(d, "GetProgramRotation" + i, program));
            }
        }

        private static void AssertService(dynamic d, bool active, byte count, byte[] ids, int calTime, string name,
            bool central, bool config)
        {
            Assert.Equal(active, (bool)d.GetRsServiceActive());
            Assert.Equal(count, (byte)d.GetRsServiceRsCount());
            Assert.Equal(ids, (byte[])d.GetRsServiceIds());
            Assert.Equal(calTime, (int)d.GetRsServiceCalTime());
            Assert.Equal(name, (string)d.GetRsServiceIntermediateName());
            Assert.Equal(central, (bool)d.GetRsServiceCentral());
            Assert.Equal(config, (bool)d.GetRsServiceConfig());
        }

        private static void AssertCentral(dynamic d, bool status, int position, int rotation, bool errComm)
        {
            Assert.Equal(status, (bool)d.GetCentralStatus());
            Assert.Equal(position, (int)d.GetCentralPosition());
            Assert.Equal(rotation, (int)d.GetCentralRotation());
            Assert.Equal(errComm, (bool)d.GetCentralErrComm());
        }
    }
}
