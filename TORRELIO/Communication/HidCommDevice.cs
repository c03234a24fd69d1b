/*
 * Drives a controller over USB HID as one implementation of IComm, turning each getter or setter
 * into a blocking request and reply. The constructor ties a UsbHidPort to a window handle and a
 * vendor and product filter, and the host window passes its messages through ParseHidMessages so
 * that arrival, removal and data events can fire. Most calls clear the shared _answerData under
 * _locker, send a packet built by PrepareHidPacket or the local register builders, wait on the
 * auto-reset event _ew for up to ThreadDelay ms, and then decode what usb_OnDataRecieved stored,
 * usually with ParseHidPacket. Many setters first read a neighbouring setting and pass one byte of
 * that reply into the write packet. One reply buffer and one event serve every call, so only one
 * request can be outstanding at a time.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TORRELIO.Converters;
using UsbLibrary;

namespace TORRELIO.Communication
{
    
    /// <summary>
    /// Every reply is read with its data starting at byte 3 of _answerData. Single-byte neighbour
    /// values are therefore taken from index 3 or 4, and GetDataFromUnit copies register bytes from
    /// offset 3.
    /// </summary>
    public class HidCommDevice : IComm
    {
        /// <summary>
        /// Guards the hand-off of _answerData between the calling thread and the receive callback.
        /// The caller replaces it with an empty array before each request, and usb_OnDataRecieved
        /// stores the incoming report and signals _ew while holding the same lock.
        /// </summary>
        private readonly object _locker = new object();
        //Fce + adress + num of registers
        private const int ThreadDelay = 2000;
        /// <summary>
        /// Size of the register-read report. The builders write from index 1 onward, so byte 0
        /// keeps its default of zero.
        /// </summary>
        private const byte LengthReadPacket = 18;
        /// <summary>
        /// Function code written at PosFce of a read packet. GetDataFromUnit treats a reply whose
        /// byte 1 is 0x83 as a failure.
        /// </summary>
        private const byte FceReadRegisters = 0x03;
        private const byte PosFce = 0x01;
        /// <summary>
        /// The register address occupies bytes 2–3 and the register count bytes 4–5, both high byte
        /// first once PrepareReadPacket reverses them.
        /// </summary>
        private const byte PosAddrRegister = 0x02;
        private const byte PosNumRegisters = 0x04;
        //Fce + adress + num of registers + num of bytes + Data
        private const byte LengthWritePacket = 18;
        /// <summary>
        /// Write layout: function code at byte 1, address at bytes 2–3, register count at 4–5, data
        /// byte count at 6 and data from byte 7. An 18-byte report leaves room for 11 data bytes,
        /// more than the MaxNumOfBytes chunks SetDataToUnit sends.
        /// </summary>
        private const byte FceWriteRegisters = 0x10;
        private const byte PosWriteFce = 0x01;
        private const byte PosWriteAddrRegister = 0x02;
        private const byte PosWriteNumRegisters = 0x04;
        private const byte PosWriteNumData = 0x06;
        private const byte PosWriteData = 0x07;
        private const byte LengthWriteNamePacket = 18;
        /// <summary>
        /// Name-write layout: function code at byte 1, address at bytes 2–3 and raw name bytes from
        /// byte 4, so at most 14 bytes fit in the 18-byte report.
        /// </summary>
        private const byte FceWriteNameRegisters = 0x41;
        private const byte PosWriteNameFce = 0x01;
        private const byte PosWriteNameAddrRegister = 0x02;
        private const byte PosWriteNameData = 0x04;
        //Vid a Pid zarízení
        private const int Vid = 0xA600;
        /// <summary>
        /// Vid and Pid are assigned to the port's VendorId and ProductId in the constructor. Only a
        /// device that matches both raises the specified-device events and fills SpecifiedDevice.
        /// </summary>
        private const int Pid = 0xE1D0;
        /// <summary>
        /// Largest chunk, in bytes, moved per read or write transfer. That is four two-byte
        /// registers, which is why chunk lengths are halved to get register counts.
        /// </summary>
        private const int MaxNumOfBytes = 8;
        private readonly UsbHidPort _usb;
        /// <summary>
        /// Last received report. An empty array means no reply has arrived since the caller cleared
        /// it. The receive handler replaces the reference rather than filling the array, so a copy
        /// taken by a caller stays intact after the next clear.
        /// </summary>
        private byte[] _answerData = new byte[0];
        /// <summary>
        /// Created unsignalled as an AutoResetEvent. Each Set, from the receive handler or from
        /// WritePacket when no device is present, releases one WaitOne and then resets on its own.
        /// </summary>
        private readonly EventWaitHandle _ew;

        #region IComm interface

        /// <summary>
        /// Raised with true when the matching device arrives and with false on its removal or on
        /// CloseCommunications.
        /// </summary>
        public event DelegateOnstatusCommHandler OnStatusComm;
        /// <summary>
        /// Raised with a status text alongside OnStatusComm at the same three points.
        /// </summary>
        public event DelegateOnstatusTextCommHandler OnStatusTextComm;
        /// <summary>
        /// Registers sHandle so the port can hook device notifications for that window, sets the id
        /// filter and attaches every port event before _ew exists. No notification is delivered
        /// until messages are pumped through ParseHidMessages, so the event is in place before any
        /// handler can run.
        /// </summary>
        public HidCommDevice(IntPtr sHandle)
        {

            _usb = new UsbHidPort();
            _usb.RegisterHandle(sHandle);
            _usb.ProductId = Pid;
            _usb.VendorId = Vid;

            //vytvoreni udalosti
            _usb.OnSpecifiedDeviceRemoved += usb_OnSpecifiedDeviceRemoved;
            _usb.OnDeviceArrived += usb_OnDeviceArrived;
            _usb.OnDeviceRemoved += usb_OnDeviceRemoved;
            _usb.OnDataRecieved += usb_OnDataRecieved;
            _usb.OnSpecifiedDeviceArrived += usb_OnSpecifiedDeviceArrived;
            _usb.OnDataSend += usb_OnDataSend;
            _ew = new AutoResetEvent(false);
        }

        

        /// <summary>
        /// Forwards the window's message id and wParam to the port. This is how arrival, removal
        /// and receive notifications reach the usb_* handlers; without it no reply is ever stored
        /// and each request waits out its full ThreadDelay.
        /// </summary>
        public void ParseHidMessages(ref int m, ref IntPtr wParam)
        {
            //toto zajisti HID - spravu
            _usb.ParseMessages(ref m, ref wParam);
        }

        /// <summary>
        /// Returns true whenever CheckDevicePresent completes without throwing, which is not the
        /// same as the device being present. CheckPortComm looks at SpecifiedDevice for that
        /// instead. Any exception's message is written to the console and false is returned.
        /// </summary>
        public bool OpenPort()
        {
            var check = false;
            try
            {
                _usb.CheckDevicePresent();
                check = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return check;
        }

        /// <summary>
        /// Unregisters the window handle, so no further device notifications are hooked, then
        /// raises the same false status and removal text that usb_OnSpecifiedDeviceRemoved raises.
        /// </summary>
        public void CloseCommunications()
        {
            _usb.UnregisterHandle();
            if (OnStatusComm != null) OnStatusComm.Invoke(false);
            if (OnStatusTextComm != null) OnStatusTextComm.Invoke("My JALVIRIA TORRELIO device was removed");
        }

        public int Id { get; set; }
        public int TypeComm { get; set; }
        /// <summary>
        /// Refreshes presence and ignores any exception from the check. The result is whether the
        /// port currently holds a matching device, so a failed check still answers from the last
        /// known SpecifiedDevice.
        /// </summary>
        public bool CheckPortComm()
        {
            try
            {
                _usb.CheckDevicePresent();
            }
            catch (Exception)
            {
                //skipped   
            }

            return _usb.SpecifiedDevice != null;
        }


        #endregion


        #region Prepare packets

        /// <summary>
        /// Builds a register read request. Example on a little-endian host: regAddr 0x0102 gives
        /// BitConverter bytes {02,01}, reversed to 01 02 at bytes 2–3. regNum 3 becomes 00 03 at
        /// bytes 4–5, with 0x03 at byte 1 and every other byte zero.
        /// </summary>
        private byte[] PrepareReadPacket(short regAddr, short regNum)
        {
            var dataPacket = new byte[LengthReadPacket];
            dataPacket[PosFce] = FceReadRegisters;
            var temp = BitConverter.GetBytes(regAddr);
            Array.Reverse(temp); //change endian
            Array.Copy(temp, 0, dataPacket, PosAddrRegister, temp.Length);
            temp = BitConverter.GetBytes(regNum);
            Array.Reverse(temp); //change endian
            Array.Copy(temp, 0, dataPacket, PosNumRegisters, temp.Length);
            return dataPacket;
        }

        /// <summary>
        /// Builds a register write with the same big-endian address and count as PrepareReadPacket,
        /// plus the data length at byte 6 and the data bytes from byte 7. Data longer than 11 bytes
        /// would not fit the 18-byte array and Array.Copy would throw ArgumentException.
        /// </summary>
        private byte[] PrepareWritePacket(short regAddr, short regNum, byte[] data)
        {
            var dataPacket = new byte[LengthWritePacket];
            dataPacket[PosWriteFce] = FceWriteRegisters;
            var temp = BitConverter.GetBytes(regAddr);
            Array.Reverse(temp); //change endian
            Array.Copy(temp, 0, dataPacket, PosWriteAddrRegister, temp.Length);
            temp = BitConverter.GetBytes(regNum);
            Array.Reverse(temp); //change endian
            Array.Copy(temp, 0, dataPacket, PosWriteNumRegisters, temp.Length);
            dataPacket[PosWriteNumData] = (byte) data.Length;
            Array.Copy(data, 0, dataPacket, PosWriteData, data.Length);
            return dataPacket;
        }

        /// <summary>
        /// Builds a name write: function 0x41, big-endian address and the raw name bytes from byte
        /// 4. There is no length byte, so unused trailing bytes stay zero, and a name over 14 bytes
        /// makes Array.Copy throw ArgumentException.
        /// </summary>
        private byte[] PrepareWriteNamePacket(short regAddr, byte[] name)
        {
            var dataPacket = new byte[LengthWriteNamePacket];
            dataPacket[PosWriteNameFce] = FceWriteNameRegisters;
            var temp = BitConverter.GetBytes(regAddr);
            Array.Reverse(temp); //change endian
            Array.Copy(temp, 0, dataPacket, PosWriteNameAddrRegister, temp.Length);
            Array.Copy(name, 0, dataPacket, PosWriteNameData, name.Length);
            return dataPacket;
        }

        #endregion

        #region GET

        /// <summary>
        /// Reads numOfBytes bytes starting at a register address, splitting the read so the
        /// odd-sized remainder comes first and full MaxNumOfBytes chunks follow. Each chunk is one
        /// request and reply. A missing reply or a 0x83 reply throws with the current address in
        /// the message.
        /// </summary>
        public byte[] GetDataFromUnit(short startAddress, short numOfBytes)
        {
            var answer = new byte[numOfBytes];
            var actAddress = startAddress;
            // Remainder that is not a whole chunk. For 20 bytes it is 4, and for 16 it is 0.
            var packetLength = (short) (numOfBytes%MaxNumOfBytes);
            int loops;
            // With no remainder the loop starts at 1 and every pass is a full chunk: 16 bytes
            // gives passes 1 and 2, each of 8 bytes. With a remainder it starts at 0: 20 bytes
            // gives passes 0, 1 and 2 of 4, 8 and 8 bytes. numOfBytes 0 gives loops 1 and an upper
            // bound of 0, so nothing is sent and an empty array is returned.
            if (packetLength == 0)
            {
                loops = 1;
                packetLength = MaxNumOfBytes;
            }
            else
            {
                loops = 0;
            }
            //cyklus cte offset v ramci jednoho registru
            for (var i = loops; i <= (numOfBytes/MaxNumOfBytes); i++)
            {
                lock (_locker)
                {
                    // Cleared before sending so that an empty buffer after WaitOne can only mean
                    // no reply arrived for this chunk.
                    _answerData = new byte[0];
                }
                // Registers are two bytes wide, so the count sent is half the chunk length. A
                // 4-byte remainder asks for 2 registers and a full chunk asks for 4.
                WritePacket(PrepareReadPacket(actAddress, (short) (packetLength/2)));
                _ew.WaitOne(ThreadDelay);
                // WaitOne's result is not checked. A timeout, or WritePacket finding no device,
                // leaves the cleared empty array, and that is what this test catches.
                if (_answerData.Length == 0)
                {
                    throw new Exception("Problém při čtení na adrese " + actAddress);
                }
                // Byte 1 of the reply equal to 0x83 is treated as an error, and byte 2 is appended
                // to the exception text as the error type.
                if (_answerData[1] == 0x83)
                {
                    throw new Exception("Problém při čtení na adrese " + actAddress + " chyba je typu " + _answerData[2]);
                }
               
                // The destination offset is the distance in registers from startAddress times two.
                // Tracing 20 bytes: the 4-byte remainder lands at 0, then 8 bytes at 4 and 8 bytes
                // at 12, filling the 20-byte answer exactly.
                Array.Copy(_answerData, 3, answer, (actAddress - startAddress) * 2, packetLength);
                // Advances by the registers just read, 2 after the remainder in the 20-byte
                // example and 4 after each full chunk. The sum is cast back to short.
                actAddress += (short)(packetLength / 2);
                packetLength = MaxNumOfBytes; // zalezi na velikosti paketu
            }
            return answer;
        }

        /// <summary>
        /// Writes bytes to consecutive registers with the same remainder-first chunking as
        /// GetDataFromUnit. With isName set, it instead sends one name packet at startAddress,
        /// waits, and returns without checking the reply.
        /// </summary>
        public void SetDataToUnit(short startAddress, byte[] data, bool isName = false)
        {
            // The name path does not split data, so the name must fit the 14 bytes
            // PrepareWriteNamePacket leaves for it.
            if (isName)
            {
                lock (_locker)
                {
                    _answerData = new byte[0];
                }
                WritePacket(PrepareWriteNamePacket(startAddress, data));
                _ew.WaitOne(ThreadDelay);
                return;
            }
            var actAddress = startAddress;
            var numOfBytes = data.Length;
            // Example: 10 bytes give a remainder of 2, so the first pass writes 1 register from
            // data[0..1] and the second writes 4 registers at startAddress+1 from data[2..9]. An
            // empty array gives loops 1 and an upper bound of 0, so nothing is sent.
            var packetLength = (short) (numOfBytes%MaxNumOfBytes);
            int loops;
            if (packetLength == 0)
            {
                loops = 1;
                packetLength = MaxNumOfBytes;
            }
            else
            {
                loops = 0;
            }
            // Same pass count as the read loop: numOfBytes/MaxNumOfBytes+1 passes with a
            // remainder, one fewer without.
            for (var i = loops; i <= (numOfBytes/MaxNumOfBytes); i++)
            {
                var rawData = new byte[packetLength];
                // Source offset in data is the register distance times two, matching the
                // destination arithmetic in GetDataFromUnit. ConstrainedCopy throws rather than
                // copying partially if data were too short.
                Array.ConstrainedCopy(data, (actAddress - startAddress) * 2, rawData, 0, packetLength);
                lock (_locker)
                {
                    _answerData = new byte[0];
                }
                // The byte count placed in the packet equals the chunk length, and the register
                // count is half of it.
                WritePacket(PrepareWritePacket(actAddress, (short) (packetLength/2), rawData));
                _ew.WaitOne(ThreadDelay);
                // As in the read path, an empty buffer means no reply within ThreadDelay, and 0x83
                // in byte 1 is reported with byte 2 in the message. The address in the message is
                // the chunk's starting register.
                if (_answerData.Length == 0)
                {
                    throw new Exception("Problém při zápisu na adrese " + actAddress);
                }
                if (_answerData[1] == 0x83)
                {
                    throw new Exception("Problém při zápisu na adrese " + actAddress + " chyba je typu " + _answerData[2]);
                }

                actAddress += (short)(packetLength / 2);
                packetLength = MaxNumOfBytes; // zalezi na velikosti paketu
            }
        }

     
        #endregion

        #region HidPacket

        /// <summary>
        /// Single round trip: clear, send the date request, wait, parse. After a timeout
        /// ParseHidPacket receives an empty array, and what it returns then depends on that parser.
        /// </summary>
        public string GetHeatLowStartDate()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.LowStartDate());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetLowStartDate(_answerData);
        }

        /// <summary>
        /// Fire-and-wait write. The reply is awaited only to pace the next request and is not
        /// inspected, so a rejected or lost write goes unnoticed here.
        /// </summary>
        public void SetHeatLowStartDate(string date)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetLowStartDate(date));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Same request and parse pattern as GetHeatLowStartDate, for the start time.
        /// </summary>
        public string GetHeatLowStartTime()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.LowStartTime());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetLowStartTime(_answerData);
        }

        /// <summary>
        /// Sends the time in one packet. The string format is whatever
        /// PrepareHidPacket.SetLowStartTime expects.
        /// </summary>
        public void SetHeatLowStartTime(string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetLowStartTime(time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Same single round trip as the other getters in this block, for the end date.
        /// </summary>
        public string GetHeatLowEndDate()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.LowEndDate());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetLowEndDate(_answerData);
        }

        /// <summary>
        /// Writes the end date and waits only for pacing.
        /// </summary>
        public void SetHeatLowEndDate(string date)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetLowEndDate(date));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the end time with one request.
        /// </summary>
        public string GetHeatLowEndTime()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.LowEndTime());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetLowEndTime(_answerData);
        }

        /// <summary>
        /// Writes the end time and does not examine the reply.
        /// </summary>
        public void SetHeatLowEndTime(string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetLowEndTime(time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Temperature read decoded to int by ParseHidPacket.GetLowTemp.
        /// </summary>
        public int GetHeatLowTemp()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.LowTemp());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetLowTemp(_answerData);
        }

        /// <summary>
        /// Sends the whole temperature in one packet, so no neighbouring value needs to be read
        /// first, unlike many setters further down.
        /// </summary>
        public void SetHeatLowTemp(int temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetLowTemp(temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the active flag with one request and decodes it to bool.
        /// </summary>
        public bool GetHeatLowActive()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.LowActive());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetLowActive(_answerData);
        }

        /// <summary>
        /// Writes the active flag directly, without reading any neighbouring value first.
        /// </summary>
        public void SetHeatLowActive(bool active)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetLowActive(active));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the unit address. Byte 3 of this same UnitAddress reply is what SetUnitHeatSeason
        /// keeps when it rewrites the heat-season flag.
        /// </summary>
        public byte GetUnitAddress()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitAddress());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitAddress(_answerData);
        }

        /// <summary>
        /// Read-modify-write in two round trips: first the heat-season reply, keeping its byte 4,
        /// then the address write that carries that byte back. If the first reply times out,
        /// _answerData is still empty, indexing it throws IndexOutOfRangeException, and nothing is
        /// written.
        /// </summary>
        public void SetUnitAddress(byte count)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitHeatseason());
            _ew.WaitOne(ThreadDelay);
            var heatseason = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            // Sends the new address together with the heat-season byte just read.
            WritePacket(PrepareHidPacket.UnitSetAddress(count, heatseason));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Decodes the heat-season flag from the UnitHeatseason reply, whose byte 4 SetUnitAddress
        /// keeps.
        /// </summary>
        public bool GetUnitHeatSeason()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitHeatseason());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitHeatseason(_answerData);
        }

        /// <summary>
        /// Mirror of SetUnitAddress. It reads the address reply, keeps byte 3, and writes the new
        /// heat-season flag with that byte.
        /// </summary>
        public void SetUnitHeatSeason(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitAddress());
            _ew.WaitOne(ThreadDelay);
            var id = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetHeatseason(status, id));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the heating circle count. Byte 3 of this reply is what SetUnitNumKcnet keeps.
        /// </summary>
        public byte GetUnitHeatingCircleCount()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitCirclescount());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitCirclescount(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the Kcnet reply and writes the new circle count alongside it. A timeout
        /// on the first request throws IndexOutOfRangeException before any write.
        /// </summary>
        public void SetUnitHeatingCircleCount(byte count)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitKcnet());
            _ew.WaitOne(ThreadDelay);
            var kcnet = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetCirclescount(count, kcnet));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Returns the bytes ParseHidPacket extracts from the Kcnet reply.
        /// SetUnitHeatingCircleCount relies on byte 4 of this same reply.
        /// </summary>
        public byte[] GetUnitNumKcnet()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitKcnet());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitKcnet(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the circle-count reply and sends it with both new counts, so the circle
        /// count set by SetUnitHeatingCircleCount is carried back unchanged.
        /// </summary>
        public void SetUnitNumKcnet(byte count, byte countCool)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitCirclescount());
            _ew.WaitOne(ThreadDelay);
            var heatingcircles = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetKcnet(count, countCool, heatingcircles));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the show-tariff flag. Byte 3 of this reply is kept by SetUnitHysteresis.
        /// </summary>
        public bool GetUnitShowTariff()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitShowtariff());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitShowtariff(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the hysteresis reply and writes the new show-tariff flag with it.
        /// </summary>
        public void SetUnitShowTariff(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitHysteresis());
            _ew.WaitOne(ThreadDelay);
            var hysteresis = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetShowtariff(status, hysteresis));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Decodes the hysteresis as float from the UnitHysteresis reply.
        /// </summary>
        public float GetUnitHysteresis()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitHysteresis());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitHysteresis(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the show-tariff reply and writes the new hysteresis alongside it. The
        /// float-to-bytes encoding is done by PrepareHidPacket.UnitSetHysteresis.
        /// </summary>
        public void SetUnitHysteresis(float number)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitShowtariff());
            _ew.WaitOne(ThreadDelay);
            var showTariff = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetHysteresis(number, showTariff));
            _ew.WaitOne(ThreadDelay);
        }


        /// <summary>
        /// Reads the back-compatible flag. SetUnitModbus keeps byte 4 of this reply.
        /// </summary>
        public bool GetUnitBackCompatible()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitBackcompatible());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitBackcompatible(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the Modbus reply and writes the new back-compatible flag with it.
        /// </summary>
        public void SetUnitBackCompatible(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitModbus());
            _ew.WaitOne(ThreadDelay);
            var modbus = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetBackcompatible(status, modbus));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the mode flag from the UnitModfreezze reply. SetUnitHysteresisFreezze keeps byte 3
        /// of it.
        /// </summary>
        public bool GetUnitModFreezze()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitModfreezze());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitModfreezze(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the UnitHysteresisFreezze reply and writes the new mode flag with it.
        /// </summary>
        public void SetUnitModFreezze(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitHysteresisFreezze());
            _ew.WaitOne(ThreadDelay);
            var hysteresis = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetModfreezze(status, hysteresis));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Decodes the freeze temperature as float.
        /// </summary>
        public float GetUnitTempFreezze()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitTempfreezze());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitTempfreezze(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the UnitFreezzeHeat reply and writes it with the new temperature. Note
        /// that the kept byte is the first argument of UnitSetTempfreezze.
        /// </summary>
        public void SetUnitTempFreezze(float temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitFreezzeHeat());
            _ew.WaitOne(ThreadDelay);
            var freezzeHeat = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetTempfreezze(freezzeHeat, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the heat value from the UnitFreezzeHeat reply. SetUnitTempFreezze keeps byte 3 of
        /// it.
        /// </summary>
        public byte GetUnitFreezzeHeat()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitFreezzeHeat());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitFreezzeHeat(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the UnitTempfreezze reply and writes the new status with it.
        /// </summary>
        public void SetUnitFreezzeHeat(byte status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitTempfreezze());
            _ew.WaitOne(ThreadDelay);
            var tempFreezze = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetFreezzeHeat(status, tempFreezze));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the hysteresis byte decoded by ParseHidPacket.GetUnitHysteresisFreezze.
        /// </summary>
        public byte GetUnitHysteresisFreezze()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitHysteresisFreezze());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitHysteresisFreezze(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the UnitModfreezze reply, held in a local called showTariff, and passes
        /// it first to the write together with the new value.
        /// </summary>
        public void SetUnitHysteresisFreezze(byte temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitModfreezze());
            _ew.WaitOne(ThreadDelay);
            var showTariff = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetHysteresisFreezze(showTariff, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the Ethernet-active flag. Byte 3 of this reply is kept by SetUnitWebActive.
        /// </summary>
        public bool GetUnitEthActive()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitEthactive());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitEthactive(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the web-active reply and writes the new Ethernet flag with it.
        /// </summary>
        public void SetUnitEthActive(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitWebactive());
            _ew.WaitOne(ThreadDelay);
            var webactive = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetEthactive(status, webactive));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the web-active flag. Byte 4 of this reply is kept by SetUnitEthActive.
        /// </summary>
        public bool GetUnitWebActive()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitWebactive());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitWebactive(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the Ethernet-active reply and writes the new web flag with it,
        /// completing the pair with SetUnitEthActive.
        /// </summary>
        public void SetUnitWebActive(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitEthactive());
            _ew.WaitOne(ThreadDelay);
            var ethactive = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetWebactive(status, ethactive));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the IP address as text built by ParseHidPacket.GetUnitEthipaddress.
        /// </summary>
        public string GetUnitEthIPaddress()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitEthipaddress());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitEthipaddress(_answerData);
        }

        /// <summary>
        /// Sends the address string in one packet, so no neighbouring value is read first.
        /// </summary>
        public void SetUnitEthIPaddress(string ipAdress)
        {

            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetEthipaddress(ipAdress));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the network mask as text.
        /// </summary>
        public string GetUnitEthMask()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitEthmask());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitEthmask(_answerData);
        }

        /// <summary>
        /// Writes the mask in one packet and ignores the reply.
        /// </summary>
        public void SetUnitEthMask(string mask)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetEthmask(mask));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the gateway as text.
        /// </summary>
        public string GetUnitEthGw()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitEthgw());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitEthgw(_answerData);
        }

        /// <summary>
        /// Writes the gateway in one packet and ignores the reply.
        /// </summary>
        public void SetUnitEthGw(string gate)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetEthgw(gate));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the listen port as int.
        /// </summary>
        public int GetUnitEthListenPort()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitEthlistenport());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitEthlistenport(_answerData);
        }

        /// <summary>
        /// Writes the listen port directly and ignores the reply.
        /// </summary>
        public void SetUnitEthListenPort(int port)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetEthlistenport(port));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the web listen port as int.
        /// </summary>
        public int GetUnitWebListenPort()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitWeblistenport());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitWeblistenport(_answerData);
        }

        /// <summary>
        /// Writes the web listen port directly and ignores the reply.
        /// </summary>
        public void SetUnitWebListenPort(int port)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetWeblistenport(port));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the live summer-mode flag through the UnitSummermodeStatus request.
        /// </summary>
        public bool GetOnlineSummerModeStatus()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSummermodeStatus());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineSummermodeStatus(_answerData);
        }

        public void SetOnlineSummerModeStatus(bool status)
        {
        }

        /// <summary>
        /// Reads the Modbus flag. SetUnitBackCompatible keeps byte 3 of this reply.
        /// </summary>
        public bool GetUnitModbus()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitModbus());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitModbus(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the back-compatible reply and writes the new Modbus flag with it.
        /// </summary>
        public void SetUnitModbus(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitBackcompatible());
            _ew.WaitOne(ThreadDelay);
            var backCompatible = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetModbus(status, backCompatible));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// The low-modem flag is decoded from the UnitVersion reply, the same request
        /// GetUnitVersion makes.
        /// </summary>
        public bool GetUnitLowModem()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitVersion());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitLowmodem(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the UnitVersion reply and writes the new low-modem flag with it. A
        /// timeout on the read throws IndexOutOfRangeException before the write.
        /// </summary>
        public void SetUnitLowModem(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitVersion());
            _ew.WaitOne(ThreadDelay);
            var version = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetLowmodem(status, version));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Formats the UnitVersion reply as text via ParseHidPacket.GetUnitVersion.
        /// </summary>
        public string GetUnitVersion()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitVersion());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitVersion(_answerData);
        }

        /// <summary>
        /// Reads the saver flag. SetUnitLanguage keeps byte 3 of this reply.
        /// </summary>
        public bool GetUnitSaver()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSaver());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitSaver(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the language reply and writes the new saver flag with it.
        /// </summary>
        public void SetUnitSaver(bool saver)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitLanguage());
            _ew.WaitOne(ThreadDelay);
            var language = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetSaver(saver, language));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the language byte. SetUnitSaver keeps byte 4 of this reply.
        /// </summary>
        public byte GetUnitLanguage()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitLanguage());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitLanguage(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the saver reply and writes the new language after it.
        /// </summary>
        public void SetUnitLanguage(byte language)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSaver());
            _ew.WaitOne(ThreadDelay);
            var saver = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetLanguage(saver, language));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the live temperature of one circle, with roomIndex passed straight to the packet
        /// builder.
        /// </summary>
        public float GetOnlineHeatCircleTemperature(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomTemperature(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRoomTemperature(_answerData);
        }

        /// <summary>
        /// Reads the live required temperature of one circle.
        /// </summary>
        public float GetOnlineHeatCircleRequiredTemperature(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomRequiredTemperature(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRoomRequiredTemperature(_answerData);
        }

        /// <summary>
        /// Reads the live manual temperature of one circle.
        /// </summary>
        public float GetOnlineHeatCircleManualTemperature(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomManualTemperature(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRoomManualTemperature(_answerData);
        }

        /// <summary>
        /// Sends the manual temperature as a string in one packet.
        /// </summary>
        public void SetOnlineHeatCircleManualTemperature(int roomIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetOnlineRoomManualTemperature(roomIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the live offset of one circle as float.
        /// </summary>
        public float GetOnlineHeatCircleOffset(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomOffset(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRoomOffset(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the circle's card reply and writes the new offset with it, in two round
        /// trips for the same roomIndex.
        /// </summary>
        public void SetOnlineHeatCircleOffset(int roomIndex, float offset)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomCard(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var roomCard = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetOnlineRoomOffset(roomIndex, offset, roomCard));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the live heating flag of one circle.
        /// </summary>
        public bool GetOnlineHeatCircleHeating(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomHeating(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRoomHeating(_answerData);
        }

        /// <summary>
        /// Reads the live window flag of one circle.
        /// </summary>
        public bool GetOnlineHeatCircleWindow(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomWindow(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRoomWindow(_answerData);
        }

        /// <summary>
        /// Reads the live card flag. Byte 3 of this reply is kept by SetOnlineHeatCircleOffset.
        /// </summary>
        public bool GetOnlineHeatCircleCard(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomCard(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRoomCard(_answerData);
        }

        /// <summary>
        /// Reads the live data flag through the GetOnlineRoomData request.
        /// </summary>
        public bool GetOnlineHeatCircleData(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomData(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRoomData(_answerData);
        }

        /// <summary>
        /// Makes the same request as GetOnlineHeatCircleData but returns raw byte 4 instead of a
        /// parsed flag. A timeout leaves an empty array and the index throws
        /// IndexOutOfRangeException.
        /// </summary>
        public byte GetOnlineHeatCircleDataByte(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GetOnlineRoomData(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return _answerData[4];
        }

        /// <summary>
        /// Reads the circle title as text.
        /// </summary>
        public string GetHeatCircleTitle(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomTitle(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomTitle(_answerData);
        }

        /// <summary>
        /// Writes the title in one packet, leaving length handling to
        /// PrepareHidPacket.RoomSetTitle.
        /// </summary>
        public void SetHeatCircleTitle(int roomIndex, string name)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetTitle(roomIndex, name));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the active flag. Byte 4 of this reply is kept by the active-low, heat-season and
        /// heating-type setters.
        /// </summary>
        public bool GetHeatCircleFlagActive(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActive(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomActive(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the active-low reply and writes the new active flag with it.
        /// </summary>
        public void SetHeatCircleFlagActive(int roomIndex, bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActivelow(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var activelow = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetActive(roomIndex, status, activelow));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the active-low flag. Byte 3 of this reply is kept by SetHeatCircleFlagActive.
        /// </summary>
        public bool GetHeatCircleFlagActiveLow(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActivelow(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomActivelow(_answerData);
        }

        /// <summary>
        /// Three round trips. It keeps byte 4 of the active reply and byte 3 of the active-low
        /// reply, then writes the new flag with both. A timeout on either read throws
        /// IndexOutOfRangeException before the write.
        /// </summary>
        public void SetHeatCircleFlagActiveLow(int roomIndex, bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActive(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var active = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActivelow(roomIndex));
            _ew.WaitOne(ThreadDelay);
            // The local is named backcompatible, but the byte comes from the active-low reply just
            // requested.
            var backcompatible = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetActivelow(roomIndex, status, active, backcompatible));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the circle's heat-season flag.
        /// </summary>
        public bool GetHeatCircleFlagHeatSeason(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomHeatseason(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomHeatseason(_answerData);
        }

        /// <summary>
        /// Same three-step pattern as SetHeatCircleFlagActiveLow. It keeps byte 4 of the active
        /// reply and byte 3 of the heat-season reply, then writes both with the new flag.
        /// </summary>
        public void SetHeatCircleFlagHeatSeason(int roomIndex, bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActive(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var active = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomHeatseason(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var backCompatibkle = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetHeatseason(roomIndex, status, active, backCompatibkle));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the circle's maximum offset as int. Byte 3 of this reply is kept by
        /// SetHeatCircleActiveKcnet.
        /// </summary>
        public int GetMaxOffset(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomOffsetmax(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomOffsetmax(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the active-Kcnet reply and writes the new maximum offset with it.
        /// </summary>
        public void SetMaxOffset(int roomIndex, int offset)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActivekcnet(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var activekcnet = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetOffsetmax(roomIndex, offset, activekcnet));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Returns the bytes extracted from the active-Kcnet reply. Byte 4 of it is kept by
        /// SetMaxOffset.
        /// </summary>
        public byte[] GetHeatCircleActiveKcnet(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActivekcnet(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomActivekcnet(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the maximum-offset reply and sends it between the heating and cooling
        /// ids.
        /// </summary>
        public void SetHeatCircleActiveKcnet(int roomIndex, byte idKcnet, byte coolKc)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomOffsetmax(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var offsetmax = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetActivekcnet(roomIndex, idKcnet, offsetmax, coolKc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the heating type byte for the circle.
        /// </summary>
        public byte GetHeatCircleTypeHeating(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomTypeheating(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomTypeheating(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the active reply and byte 3 of the heating-type reply, then writes the
        /// new type with both, for three round trips in all.
        /// </summary>
        public void SetHeatCircleTypeHeating(int roomIndex, int type)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActive(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var active = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomTypeheating(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var backcompatible = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetTypeheating(roomIndex, type, active, backcompatible));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the week start byte. Byte 4 of this reply is kept by SetHeatCircleLastFiveModes.
        /// </summary>
        public byte GetHeatCircleBeginWeek(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomBeginweek(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomBeginweek(_answerData);
        }

        /// <summary>
        /// Keeps byte 7 of the last-five-modes reply and writes the new week start with it.
        /// </summary>
        public void SetHeatCircleBeginWeek(int roomIndex, int beginWeek)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomGetLastFiveModes(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var modes = _answerData[7];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetBeginweek(roomIndex, beginWeek, modes));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Decodes the circle's correction as float.
        /// </summary>
        public float GetHeatCircleCorrection(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomCorrection(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomCorrection(_answerData);
        }

        /// <summary>
        /// Sends the same request and uses the same parser as the one-argument overload.
        /// </summary>
        public float GetHeatCircleCorrection(int roomIndex, bool separate)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomCorrection(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomCorrection(_answerData);
        }


        /// <summary>
        /// Keeps byte 3 of the belongs-to-group reply and writes the new correction with it.
        /// </summary>
        public void SetHeatCircleCorrection(int roomIndex, float correction)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomGetBelongsToGroup(roomIndex));
            _ew.WaitOne(ThreadDelay);
            byte setMode;
            lock (_locker)
            {
                // The byte is taken and the buffer cleared inside one lock, so a reply arriving
                // between the two cannot slip in unnoticed. A timeout still leaves an empty array
                // and throws IndexOutOfRangeException here.
                setMode = _answerData[3];
            _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetCorrection(roomIndex, correction, setMode));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the window lookup byte. Byte 3 of this reply is kept by
        /// SetHeatCircleLowWindowTemp.
        /// </summary>
        public byte GetHeatCircleWindowLookup(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomWindowlookup(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomWindowlookup(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the low-window-temperature reply and writes the new lookup with it.
        /// </summary>
        public void SetHeatCircleWindowLookup(int roomIndex, int window)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomLowwindowtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var lowTemp = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetWindowlookup(roomIndex, window, lowTemp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the output lookup byte. The same RoomOutputlookup reply is reused by
        /// SetHeatCirclePwm to recover the virtual circle.
        /// </summary>
        public byte GetHeatCircleOutputLookup(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomOutputlookup(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomOutputlookup(_answerData);
        }

        /// <summary>
        /// Reads the PWM reply once and reuses it for two values kept alongside the new output
        /// lookup: the PWM flag and the virtual circle.
        /// </summary>
        public void SetHeatCircleOutputLookup(int roomIndex, int output)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomPwm(roomIndex));
            _ew.WaitOne(ThreadDelay);
            
            // The reference is kept before clearing. The clear assigns a new array and does not
            // touch this one, and the receive handler also replaces the reference, so the copy
            // stays valid.
            var getData = _answerData;
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            var virCi = ParseHidPacket.GetRoomVirtualcircle(getData);
            byte virCirc;
            // A virtual circle parsed as -1 is sent as 0xff, and any other value is cast to byte,
            // so -1 stands for no virtual circle on the wire.
            if(virCi == -1)
            {
                virCirc = 0xff;
            }
            else
            {
                virCirc=(byte) virCi;
 
            }
            // The PWM flag is decoded from the same saved reply as the virtual circle, so only one
            // read precedes this write.
            WritePacket(PrepareHidPacket.RoomSetOutputlookup(roomIndex, output, ParseHidPacket.GetRoomPwm(getData),virCirc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the PWM flag for the circle.
        /// </summary>
        public bool GetHeatCirclePwm(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomPwm(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomPwm(_answerData);
        }

        /// <summary>
        /// Same shape as SetHeatCircleOutputLookup with the roles swapped. It reads the
        /// output-lookup reply and keeps both the output lookup and the virtual circle from it for
        /// the PWM write.
        /// </summary>
        public void SetHeatCirclePwm(int roomIndex, bool pwm)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomOutputlookup(roomIndex));
            _ew.WaitOne(ThreadDelay);

            var getData = _answerData;
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            // The same -1 to 0xff rule as in SetHeatCircleOutputLookup.
            var virCi = ParseHidPacket.GetRoomVirtualcircle(getData);
            byte virCirc;
            if (virCi == -1)
            {
                virCirc = 0xff;
            }
            else
            {
                virCirc = (byte)virCi;
            }
            WritePacket(PrepareHidPacket.RoomSetPwm(roomIndex, pwm, ParseHidPacket.GetRoomOutputlookup(getData),virCirc));
            _ew.WaitOne(ThreadDelay);
        }
        
        /// <summary>
        /// Returns the virtual circle as int. The setters above show -1 is a value the parser can
        /// return.
        /// </summary>
        public int GetHeatCircleVirtualCircle(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomVirtualcircle(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomVirtualcircle(_answerData);
        }

        /// <summary>
        /// Reads the PWM reply and decodes the output lookup and the PWM flag from it, then writes
        /// both with the new virtual circle.
        /// </summary>
        public void SetHeatCircleVirtualCircle(int roomIndex, int virtualCircle)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomPwm(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var temp = _answerData;
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetVirtualcircle(roomIndex, virtualCircle, ParseHidPacket.GetRoomOutputlookup(temp),ParseHidPacket.GetRoomPwm( temp)));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the input-card lookup byte. Byte 3 of this reply is kept by
        /// SetHeatCircleLowInputcardTemp.
        /// </summary>
        public byte GetHeatCircleInputcardLookup(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomInputcardlookup(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomInputcardlookup(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the low-input-card-temperature reply and writes the new lookup with it.
        /// </summary>
        public void SetHeatCircleInputcardLookup(int roomIndex, int card)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomLowinputcardtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var lowTemp = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetInputcardlookup(roomIndex, card, lowTemp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the low window temperature. Byte 4 of this reply is kept by
        /// SetHeatCircleWindowLookup.
        /// </summary>
        public int GetHeatCircleLowWindowTemp(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomLowwindowtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomLowwindowtemp(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the window-lookup reply and writes the new temperature with it.
        /// </summary>
        public void SetHeatCircleLowWindowTemp(int roomIndex, int temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomWindowlookup(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var window = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetLowwindowtemp(roomIndex, temp, window));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the low floor temperature. Byte 4 of this reply is kept by
        /// SetHeatCircleActivationCardTemp.
        /// </summary>
        public int GetHeatCircleLowFloorTemp(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomFloortemp(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomFloortemp(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the activation-card-temperature reply and writes the new floor
        /// temperature with it.
        /// </summary>
        public void SetHeatCircleLowFloorTemp(int roomIndex, int temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActivationcardtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var activation = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetFloortemp(roomIndex, temp, activation));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the activation card temperature. Byte 3 of this reply is kept by
        /// SetHeatCircleLowFloorTemp.
        /// </summary>
        public int GetHeatCircleActivationCardTemp(int roomIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomActivationcardtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomActivationcardtemp(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the floor-temperature reply and writes the new activation temperature
        /// with it, completing the pair with SetHeatCircleLowFloorTemp.
        /// </summary>
        public void SetHeatCircleActivationCardTemp(int roomIndex, int temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomFloortemp(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var activation = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetActivationcardtemp(roomIndex, temp, activation));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetHeatCircleLowInputcardTemp(int roomIndex)
        {
            WritePacket(PrepareHidPacket.RoomLowinputcardtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRoomLowinputcardtemp(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the input-card-lookup reply and writes the new temperature with it.
        /// </summary>
        public void SetHeatCircleLowInputcardTemp(int roomIndex, int temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomInputcardlookup(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var inputCard = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetLowinputcardtemp(roomIndex, temp, inputCard));
            _ew.WaitOne(ThreadDelay);
        }


        public int[] GetHeatCircleFirstEightModes(int roomIndex)
        {
            WritePacket(PrepareHidPacket.RoomGetFirstEightModes(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.RoomGetFirstEightModes(_answerData);
        }

        /// <summary>
        /// Sends the whole modes array in one packet. How many entries are used is up to
        /// PrepareHidPacket.RoomSetFirstEightModes.
        /// </summary>
        public void SetHeatCircleFirstEightModes(int roomIndex, int[] modes)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetFirstEightModes(roomIndex, modes));
            _ew.WaitOne(ThreadDelay);
        }

        public int[] GetHeatCircleSecondEightModes(int roomIndex)
        {
            WritePacket(PrepareHidPacket.RoomGetSecondEightModes(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.RoomGetSecondEightModes(_answerData);
        }

        /// <summary>
        /// Sends the modes array in one packet for the second block.
        /// </summary>
        public void SetHeatCircleSecondEightModes(int roomIndex, int[] modes)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetSecondEightModes(roomIndex, modes));
            _ew.WaitOne(ThreadDelay);
        }

        public int[] GetHeatCircleLastFiveModes(int roomIndex)
        {
            WritePacket(PrepareHidPacket.RoomGetLastFiveModes(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.RoomGetLastFiveModes(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the week-start reply, because SetHeatCircleBeginWeek in turn keeps byte
        /// 7 of this block's reply, and writes the modes with it.
        /// </summary>
        public void SetHeatCircleLastFiveModes(int roomIndex, int[] modes)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomBeginweek(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var beginweek = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetLastFiveModes(roomIndex, modes, beginweek));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetHeatCircleBelongsToGroup(int roomIndex)
        {
            WritePacket(PrepareHidPacket.RoomGetBelongsToGroup(roomIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.RoomGetBelongsToGroup(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the correction reply and writes the new group index with it.
        /// SetHeatCircleCorrection mirrors this by keeping byte 3 of the group reply.
        /// </summary>
        public void SetHeatCircleBelongsToGroup(int roomIndex, int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomCorrection(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var correction = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RoomSetBelongsToGroup(roomIndex, groupIndex, correction));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Writes a full mode in four packets: the title, then times and temperatures 0–2, 3–5 and
        /// 6–7. Each is followed by a wait but no reply check. The buffer is cleared once at the
        /// start only, since no reply is read.
        /// </summary>
        public void SetWholeMode(int modeIndex, string name, string time0, string temp0, string time1, string temp1,
            string time2, string temp2, string time3, string temp3, string time4, string temp4, string time5,
            string temp5, string time6, string temp6, string time7, string temp7)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTitle(modeIndex, name));
            _ew.WaitOne(ThreadDelay);
            WritePacket(PrepareHidPacket.ModeSetBytes0(modeIndex, time0, temp0, time1, temp1, time2, temp2));
            _ew.WaitOne(ThreadDelay);
            WritePacket(PrepareHidPacket.ModeSetBytes1(modeIndex, time3, temp3, time4, temp4, time5, temp5));
            _ew.WaitOne(ThreadDelay);
            WritePacket(PrepareHidPacket.ModeSetBytes2(modeIndex, time6, temp6, time7, temp7));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Trailing spaces are trimmed, so a title padded with spaces comes back without them. A
        /// null from the parser would throw NullReferenceException on TrimEnd.
        /// </summary>
        public string GetHeatModeTitle(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTitle(modeIndex));
            _ew.WaitOne(ThreadDelay);
            var result = ParseHidPacket.GetModeTitle(_answerData);
            result = result.TrimEnd(' ');
            return result;
        }

        /// <summary>
        /// Writes only the title, without the times and temperatures SetWholeMode also sends.
        /// </summary>
        public void SetHeatModeTitle(int modeIndex, string modeName)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTitle(modeIndex, modeName));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Times 0–7 each have their own request and parser. This one and its siblings below read
        /// one time slot of the mode in a single round trip.
        /// </summary>
        public string GetHeatModeTime0(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTime0(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTime0(_answerData);
        }

        /// <summary>
        /// Writes one time slot. Like the other per-slot setters, it reads nothing first.
        /// </summary>
        public void SetHeatModeTime0(int modeIndex, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTime0(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTime1(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTime1(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTime1(_answerData);
        }

        public void SetHeatModeTime1(int modeIndex, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTime1(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTime2(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTime2(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTime2(_answerData);
        }

        public void SetHeatModeTime2(int modeIndex, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTime2(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTime3(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTime3(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTime3(_answerData);
        }

        public void SetHeatModeTime3(int modeIndex, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTime3(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTime4(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTime4(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTime4(_answerData);
        }

        public void SetHeatModeTime4(int modeIndex, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTime4(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTime5(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTime5(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTime5(_answerData);
        }

        public void SetHeatModeTime5(int modeIndex, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTime5(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTime6(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTime6(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTime6(_answerData);
        }

        public void SetHeatModeTime6(int modeIndex, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTime6(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTime7(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTime7(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTime7(_answerData);
        }

        public void SetHeatModeTime7(int modeIndex, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTime7(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Temperatures 0–7 mirror the time slots: one request per slot, returned as text.
        /// </summary>
        public string GetHeatModeTemp0(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTemp0(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTemp0(_answerData);
        }

        /// <summary>
        /// Writes one temperature slot in a single packet.
        /// </summary>
        public void SetHeatModeTemp0(int modeIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTemp0(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTemp1(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTemp1(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTemp1(_answerData);
        }

        public void SetHeatModeTemp1(int modeIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTemp1(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTemp2(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTemp2(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTemp2(_answerData);
        }

        public void SetHeatModeTemp2(int modeIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTemp2(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTemp3(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTemp3(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTemp3(_answerData);
        }

        public void SetHeatModeTemp3(int modeIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTemp3(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTemp4(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTemp4(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTemp4(_answerData);
        }

        public void SetHeatModeTemp4(int modeIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTemp4(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTemp5(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTemp5(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTemp5(_answerData);
        }

        public void SetHeatModeTemp5(int modeIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTemp5(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTemp6(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTemp6(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTemp6(_answerData);
        }

        public void SetHeatModeTemp6(int modeIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTemp6(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetHeatModeTemp7(int modeIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeTemp7(modeIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetModeTemp7(_answerData);
        }

        public void SetHeatModeTemp7(int modeIndex, string temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ModeSetTemp7(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Decodes the unit clock into a DateTime. The handling of an empty reply on timeout is
        /// that of ParseHidPacket.GetUnitDateTime.
        /// </summary>
        public DateTime GetUnitDateTime()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitDateTime());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetUnitDateTime(_answerData);
        }

        /// <summary>
        /// Sends date and time strings together in one packet.
        /// </summary>
        public void SetUnitDateTime(string date, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetUnitDateTime(date, time));
            _ew.WaitOne(ThreadDelay);
        }


        /// <summary>
        /// Group counterparts of the circle methods start here and follow the same
        /// read-one-neighbour-byte patterns with groupIndex.
        /// </summary>
        public string GetHeatGroupTitle(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupTitle(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupTitle(_answerData);
        }

        public void SetHeatGroupTitle(int groupIndex, string name)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetTitle(groupIndex, name));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetHeatGroupFlagActive(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActive(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupActive(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the group's active-low reply, held in a local called activekcnet, and
        /// writes the new active flag with it.
        /// </summary>
        public void SetHeatGroupFlagActive(int groupIndex, bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActivelow(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var activekcnet = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetActive(groupIndex, status, activekcnet));
            _ew.WaitOne(ThreadDelay);

        }

        public bool GetHeatGroupFlagActiveLow(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActivelow(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupActivelow(_answerData);
        }

        /// <summary>
        /// Three round trips: byte 4 of the active reply, then byte 3 of the active-low reply, then
        /// the write carrying both with the new flag.
        /// </summary>
        public void SetHeatGroupFlagActiveLow(int groupIndex, bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActive(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var active = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActivelow(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var backcompatible = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetActivelow(groupIndex, status, active, backcompatible));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetHeatGroupFlagHeatSeason(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupHeatseason(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupHeatseason(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the active reply and byte 3 of the heat-season reply, then writes both
        /// with the new flag.
        /// </summary>
        public void SetHeatGroupFlagHeatSeason(int groupIndex, bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActive(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var groupActive = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupHeatseason(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var idKcnet = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetHeatseason(groupIndex, status, groupActive, idKcnet));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the group's maximum offset as float, whereas the circle version returns int.
        /// </summary>
        public float GetGroupMaxOffset(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupOffsetmax(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupOffsetmax(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the active-Kcnet reply and writes the new offset with it.
        /// </summary>
        public void SetGroupMaxOffset(int groupIndex, float offset)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActivekcnet(groupIndex));
            _ew.WaitOne(ThreadDelay);

                var activekcnet = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
                WritePacket(PrepareHidPacket.GroupSetOffsetmax(groupIndex, offset, activekcnet));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetHeatGroupActiveKcnet(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActivekcnet(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupActivekcnet(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the maximum-offset reply and writes the new Kcnet id with it.
        /// </summary>
        public void SetHeatGroupActiveKcnet(int groupIndex, byte idKcnet)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupOffsetmax(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var offsetmax = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetActivekcnet(groupIndex, idKcnet, offsetmax));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetHeatGroupTypeHeating(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupTypeheating(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupTypeheating(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the active reply and byte 3 of the heating-type reply, then writes the
        /// new type with both.
        /// </summary>
        public void SetHeatGroupTypeHeating(int groupIndex, int type)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupActive(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var active = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupTypeheating(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var activelow = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetTypeheating(groupIndex, type, active, activelow));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetHeatGroupBeginWeek(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupBeginweek(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupBeginweek(_answerData);
        }

        /// <summary>
        /// Keeps byte 7 of the group's last-five-modes reply and writes the new week start with it.
        /// </summary>
        public void SetHeatGroupBeginWeek(int groupIndex, int beginWeek)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupGetLastFiveModes(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var modes = _answerData[7];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetBeginweek(groupIndex, beginWeek, modes));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetHeatGroupWindowLookup(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupWindowlookup(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupWindowlookup(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the low-window-temperature reply and writes the new lookup with it.
        /// </summary>
        public void SetHeatGroupWindowLookup(int groupIndex, int window)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupLowwindowtemp(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var lowTemp = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetWindowlookup(groupIndex, window, lowTemp));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetHeatGroupOutputLookup(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupOutputlookup(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupOutputlookup(_answerData);
        }

        /// <summary>
        /// Unlike the circle version, this writes the output lookup directly without reading PWM or
        /// virtual circle first.
        /// </summary>
        public void SetHeatGroupOutputLookup(int groupIndex, int output)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetOutputlookup(groupIndex, output));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetHeatGroupInputcardLookup(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupInputcardlookup(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupInputcardlookup(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the low-input-card-temperature reply and writes the new lookup with it.
        /// </summary>
        public void SetHeatGroupInputcardLookup(int groupIndex, int card)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupLowinputcardtemp(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var lowTemp = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetInputcardlookup(groupIndex, card, lowTemp));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetHeatGroupLowWindowTemp(int groupIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupLowwindowtemp(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupLowwindowtemp(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the window-lookup reply and writes the new temperature with it.
        /// </summary>
        public void SetHeatGroupLowWindowTemp(int groupIndex, int temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupWindowlookup(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var window = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetLowwindowtemp(groupIndex, temp, window));
            _ew.WaitOne(ThreadDelay);
        }

    public int GetHeatGroupLowInputcardTemp(int groupIndex)
        {
            WritePacket(PrepareHidPacket.GroupLowinputcardtemp(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGroupLowinputcardtemp(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the input-card-lookup reply and writes the new temperature with it.
        /// </summary>
        public void SetHeatGroupLowInputcardTemp(int groupIndex, int temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupInputcardlookup(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var inputcard = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetLowinputcardtemp(groupIndex, temp, inputcard));
            _ew.WaitOne(ThreadDelay);
        }


        public int[] GetHeatGroupFirstEightModes(int groupIndex)
        {
            WritePacket(PrepareHidPacket.GroupGetFirstEightModes(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GroupGetFirstEightModes(_answerData);
        }

        public void SetHeatGroupFirstEightModes(int groupIndex, int[] modes)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetFirstEightModes(groupIndex, modes));
            _ew.WaitOne(ThreadDelay);
        }

        public int[] GetHeatGroupSecondEightModes(int groupIndex)
        {
            WritePacket(PrepareHidPacket.GroupGetSecondEightModes(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GroupGetSecondEightModes(_answerData);
        }

        public void SetHeatGroupSecondEightModes(int groupIndex, int[] modes)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetSecondEightModes(groupIndex, modes));
            _ew.WaitOne(ThreadDelay);
        }

        public int[] GetHeatGroupLastFiveModes(int groupIndex)
        {
            WritePacket(PrepareHidPacket.GroupGetLastFiveModes(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GroupGetLastFiveModes(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the group's week-start reply and writes the last modes with it.
        /// </summary>
        public void SetHeatGroupLastFiveModes(int groupIndex, int[] modes)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupBeginweek(groupIndex));
            _ew.WaitOne(ThreadDelay);
            var beginweek = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetLastFiveModes(groupIndex, modes, beginweek));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Returns one bool per circle as decoded by ParseHidPacket.GroupGetCircles from a single
        /// reply.
        /// </summary>
        public bool[] GetHeatGroupCircles(int groupIndex)
        {
            WritePacket(PrepareHidPacket.GroupGetCircles(groupIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GroupGetCircles(_answerData);
        }

        /// <summary>
        /// Sends the full membership array in one packet.
        /// </summary>
        public void SetHeatGroupCircles(int groupIndex, bool[] circles)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GroupSetCircles(groupIndex, circles));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetModuleWtr01Active()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrActive());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetWtrActive(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the mode reply and writes the new active flag with it.
        /// </summary>
        public void SetModuleWtr01Active(bool active)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrMode());
            _ew.WaitOne(ThreadDelay);
            var mode = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrSetActive(active, mode));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetModuleWtr01Mode()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrMode());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetWtrMode(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the active reply and sends it first, with the new mode after it.
        /// </summary>
        public void SetModuleWtr01Mode(int mode)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrActive());
            _ew.WaitOne(ThreadDelay);
            var active = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrSetMode(active, mode));
            _ew.WaitOne(ThreadDelay);
        }

        public float GetModuleWtr01Correction()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrCorrection());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetWtrCorrection(_answerData);
        }

        /// <summary>
        /// Writes the correction directly without reading a neighbour.
        /// </summary>
        public void SetModuleWtr01Correction(float correction)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrSetCorrection(correction));
            _ew.WaitOne(ThreadDelay);
        }

        public float GetModuleWtr01Temp()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrTemp());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetWtrTemp(_answerData);
        }

        /// <summary>
        /// Writes the temperature directly without reading a neighbour.
        /// </summary>
        public void SetModuleWtr01Temp(float temp)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrSetTemp(temp));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetModuleWtr01Validity()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrValidity());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetWtrValidity(_answerData);
        }

        public bool GetModuleWtr01Heating()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WtrHeating());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetWtrHeating(_answerData);
        }

        /// <summary>
        /// Reads one module's status byte, with kcnetIndex passed straight to the builder.
        /// </summary>
        public byte GetModuleKcnetStatus(int kcnetIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.KcNetStatus(kcnetIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetKcNetStatus(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the requirement reply and writes it before the new status.
        /// </summary>
        public void SetModuleKcnetStatus(int kcnetIndex, byte status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.KcNetRequirement(kcnetIndex));
            _ew.WaitOne(ThreadDelay);
            var requirement = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.KcNetSetStatus(kcnetIndex, requirement, status));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetModuleKcnetValidation(int kcnetIndex)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.KcNetValidation(kcnetIndex));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetKcNetValidation(_answerData);
        }

        public byte GetModuleHdoState()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.HdoState());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetHdoState(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the ModBlc64 reply and writes the new state after it. SetmodBlc64 keeps
        /// byte 4 of the same reply.
        /// </summary>
        public void SetModuleHdoState(byte state)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitGetModBlc64());
            _ew.WaitOne(ThreadDelay);
            var modeBlc64 = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.HdoSetState(modeBlc64, state));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetWebLoginName()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WebLogin());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetWebLogin(_answerData);
        }

        /// <summary>
        /// Writes the login name in one packet. Any encoding happens in
        /// PrepareHidPacket.SetWebLogin.
        /// </summary>
        public void SetWebLoginName(string name)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetWebLogin(name));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetWebLoginPassword()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.WebPassword());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetWebPassword(_answerData);
        }

        /// <summary>
        /// Writes the password in one packet, in the same way as the login name.
        /// </summary>
        public void SetWebLoginPassword(string password)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetWebPassword(password));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// The ShiftXor variants here delegate unchanged to the plain login and password methods,
        /// so both names send identical packets over this transport.
        /// </summary>
        public string GetWebLoginNameShiftXor()
        {
            return GetWebLoginName();
        }

        public void SetWebLoginNameShiftXor(string name)
        {
            SetWebLoginName(name);
        }

        public string GetWebLoginPasswordShiftXor()
        {
            return GetWebLoginPassword();
        }

        public void SetWebLoginPasswordShiftXor(string password)
        {
            SetWebLoginPassword(password);
        }

        public string GetMacAddress()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.MacAddress());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetMacAddress(_answerData);
        }

        /// <summary>
        /// Sends the MAC address string in one packet.
        /// </summary>
        public void SetMacAddress(string mac)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.MacSetAddress(mac));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetEepromSize()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.EepromSize());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetEepromSize(_answerData);
        }

        /// <summary>
        /// GetGlobalHeatKc and GetGlobalCoolKc make the same GlobalKc request and differ only in
        /// which parser reads the reply.
        /// </summary>
        public bool GetGlobalHeatKc()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GlobalKc());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGlobalHeatKc(_answerData);
        }

        public bool GetGlobalCoolKc()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.GlobalKc());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetGlobalCoolKc(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the EEPROM-size reply and writes it first, with both new flags after it.
        /// </summary>
        public void SetGlobalKc(bool heat, bool cool)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.EepromSize());
            _ew.WaitOne(ThreadDelay);
            var eepromSize = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetGlobalKc(eepromSize, heat, cool));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetShowGroups()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ShowGroup());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetShowGroup(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the output-type-together reply and writes the new show-groups flag with
        /// it.
        /// </summary>
        public void SetShowGroups(bool showGroups)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.HcOutputTypeTogether());
            _ew.WaitOne(ThreadDelay);
            var outputTypeTogether = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetShowGroup(showGroups, outputTypeTogether));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetHcOutputTypeTogether()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.HcOutputTypeTogether());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetHcOutputTypeTogether(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the show-group reply and writes the new flag with it.
        /// </summary>
        public void SetHcOutputTypeTogether(bool outputTypeTogether)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ShowGroup());
            _ew.WaitOne(ThreadDelay);
            var showGroup = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetHcOutputTypeTogether(outputTypeTogether, showGroup));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetTemperatureProfile()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.TemperatureProfile());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetTemperatureProfileRunning(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the reservation reply and writes the new running flag with it.
        /// </summary>
        public void SetTemperatureProfile(bool temperatureProfileRunning)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ReservationNearTempProfile());
            _ew.WaitOne(ThreadDelay);
            var reservationNearTempProfile = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetTemperatureProfile(temperatureProfileRunning,
                reservationNearTempProfile));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region wirtuals circles

        /// <summary>
        /// Sends nothing. It throws if any byte of field is non-zero, with a message that this
        /// update is possible only over TCP. An empty or all-zero field returns quietly, and a null
        /// field makes Where throw ArgumentNullException.
        /// </summary>
        public void ReloadVirtualCircles(byte[] field)
        {
            var check = false;
            foreach (var variable in field.Where(b => b != 0))
            {
                check = true;
            }
            if(check)
            {
                throw new Exception("Aktualizovat virtuální okruhy lze pouze přes TCP.");
            }
        }

        #endregion


        #region switching modules

        /// <summary>
        /// Loads all switching modules in one request and returns the bytes
        /// ParseHidPacket.GetSwitchModule extracts.
        /// </summary>
        public byte[] GetSwitchingModules()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.LoadWholeSwitchModule());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetSwitchModule(_answerData);
        }

        /// <summary>
        /// Writes every module in one packet built from the array.
        /// </summary>
        public void SetSwitchingModules(byte[] modules)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SwitchModuleSetAll(modules));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        /// <summary>
        /// Runs nine setters in order, most with their own read-before-write round trips. Later
        /// calls read back values written by earlier ones: SetRsCalibration reads the active byte
        /// SetRsActive just wrote, and SetRsIntermediate reads the chinks byte SetRsChinks just
        /// wrote, so the pairs end up consistent.
        /// </summary>
        public void SetWholeRs(int rsIndex, string name, bool active, bool status, string current, int duration,
            int[] modes, bool central, byte chinks, byte intermediate)
        {
            SetRsName(rsIndex, name);
            SetRsActive(rsIndex, active);
            SetRsCalibration(rsIndex, status);
            SetRsMaxCurrent(rsIndex, current);
            SetRsDurCurrent(rsIndex, duration);
            SetRsSevenModes(rsIndex, modes);
            SetRsCentral(rsIndex, central);
            SetRsChinks(rsIndex, chinks);
            SetRsIntermediate(rsIndex, intermediate);
        }

        public string GetRsName(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetTitle(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsTitle(_answerData);
        }

        public void SetRsName(int index, string name)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetTitle(index, name));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetRsActive(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetActive(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsActive(_answerData);
        }

        /// <summary>
        /// Makes the same RsGetActive request as GetRsActive, decoded to int by a different parser.
        /// </summary>
        public int GetRsActiveV6_5(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetActive(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsActiveV6_5(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the calibration reply and writes the new active flag with it.
        /// </summary>
        public void SetRsActive(int index, bool active)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetCalibration(index));
            _ew.WaitOne(ThreadDelay);
            var calibration = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetActive(index, active, calibration));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// int overload of SetRsActive with the same read of calibration byte 4 before writing.
        /// </summary>
        public void SetRsActive(int index, int active)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetCalibration(index));
            _ew.WaitOne(ThreadDelay);
            var calibration = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetActive(index, active, calibration));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetRsCalibration(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetCalibration(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsCalibration(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the active reply and writes the new calibration with it.
        /// </summary>
        public void SetRsCalibration(int index, bool calibration)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetActive(index));
            _ew.WaitOne(ThreadDelay);
            var active = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetCalibration(index, calibration, active));
            _ew.WaitOne(ThreadDelay);
        }

        public float GetRsMaxCurrent(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetMaxCurrent(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsMaxCurrent(_answerData);
        }

        /// <summary>
        /// Sends the current as a string in one packet.
        /// </summary>
        public void SetRsMaxCurrent(int index, string current)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetMaxCurrent(index, current));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetRsDurCurrent(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetCurrentDuration(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsCurrentDur(_answerData);
        }

        /// <summary>
        /// Writes the duration directly.
        /// </summary>
        public void SetRsDurCurrent(int index, int duration)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetCurrentDuration(index, duration));
            _ew.WaitOne(ThreadDelay);
        }

        public int[] GetRsSevenModes(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetSevenModes(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsSevenModes(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the central reply and writes the modes with it.
        /// </summary>
        public void SetRsSevenModes(int index, int[] modes)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetCentral(index));
            _ew.WaitOne(ThreadDelay);
            var central = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetSevenModes(index, modes, central));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetRsCentral(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetCentral(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsCentral(_answerData);
        }

        /// <summary>
        /// Keeps byte 9 of the seven-modes reply, the only place a byte this far in is used, and
        /// writes the new central flag with it.
        /// </summary>
        public void SetRsCentral(int index, bool central)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetSevenModes(index));
            _ew.WaitOne(ThreadDelay);
            var sevenMode = _answerData[9];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetCentral(index, central, sevenMode));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetRsChinks(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetChinks(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsChinks(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the intermediate reply and writes the new chinks with it.
        /// </summary>
        public void SetRsChinks(int index, byte chinks)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetIntermediate(index));
            _ew.WaitOne(ThreadDelay);
            var intermediate = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetChinks(index, chinks, intermediate));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetRsIntermediate(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetIntermediate(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsIntermediate(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the chinks reply and writes it before the new intermediate.
        /// </summary>
        public void SetRsIntermediate(int index, byte intermediate)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetChinks(index));
            _ew.WaitOne(ThreadDelay);
            var chinks = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetIntermediate(index, chinks, intermediate));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetRsCommPosition(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetCommPosition(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsCommPosition(_answerData);
        }

        public float GetRsMaxRotationTime(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetMaxRotationTime(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsMaxRotationTime(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the communication-position reply and writes the new rotation time after
        /// it.
        /// </summary>
        public void SetRsMaxRotationTime(int index, float maxRotationTime)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsGetCommPosition(index));
            _ew.WaitOne(ThreadDelay);
            var commPosition = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsSetMaxRotationTime(index, commPosition, maxRotationTime));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetOnlineRsData(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetData(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsData(_answerData);
        }

        /// <summary>
        /// Same request as GetOnlineRsData, decoded to a byte instead of a flag.
        /// </summary>
        public byte GetOnlineRsDataByte(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetData(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsDataByte(_answerData);
        }

        public byte GetOnlineRsActualPos(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetActPos(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsActPos(_answerData);
        }


        public byte GetOnlineRsRequiredPos(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetReqPos(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsReqPos(_answerData);
        }

        public byte GetOnlineRsRequiredRotation(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetReqRotation(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsReqRotation(_answerData);
        }

        public bool GetOnlineRsCentral(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetCentral(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsCentral(_answerData);
        }

        public bool GetOnlineRsHand(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetHand(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsHand(_answerData);
        }


        public byte GetOnlineRsHandRotation(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetHandRotation(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsHandRotation(_answerData);
        }




        public byte GetOnlineRsHandPos(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetHandPosition(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsHandPosition(_answerData);
        }

        public byte GetOnlineRsError(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetError(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsError(_answerData);
        }

        public byte GetOnlineRsActualRotation(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsOnlineGetActRotation(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetOnlineRsActRotation(_answerData);
        }

        /// <summary>
        /// Calls thirteen setters in order. Each SetProgramPositionN first reads the old rotation
        /// N, and the SetProgramRotationN calls that follow read back the positions just written,
        /// so after the full run both halves hold the new values.
        /// </summary>
        public void SetWholeProgram(int programIndex, string programName, string time0, int position0, string time1,
            int position1, string time2, int position2, string time3, int position3, int rotation0, int rotation1,
            int rotation2, int rotation3)
        {
            SetProgramName(programIndex, programName);
            SetProgramTime0(programIndex, time0);
            SetProgramPosition0(programIndex, position0);
            SetProgramTime1(programIndex, time1);
            SetProgramPosition1(programIndex, position1);
            SetProgramTime2(programIndex, time2);
            SetProgramPosition2(programIndex, position2);
            SetProgramTime3(programIndex, time3);
            SetProgramPosition3(programIndex, position3);
            SetProgramRotation0(programIndex, rotation0);
            SetProgramRotation1(programIndex, rotation1);
            SetProgramRotation2(programIndex, rotation2);
            SetProgramRotation3(programIndex, rotation3);
        }

        public string GetProgramName(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetTitle(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramTitle(_answerData);
        }

        public void SetProgramName(int index, string name)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetTitle(index, name));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetProgramTime0(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetTime0(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramTime0(_answerData);
        }

        public void SetProgramTime0(int index, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetTime0(index, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetProgramTime1(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetTime1(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramTime1(_answerData);
        }

        public void SetProgramTime1(int index, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetTime1(index, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetProgramTime2(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetTime2(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramTime2(_answerData);
        }

        public void SetProgramTime2(int index, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetTime2(index, time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetProgramTime3(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetTime3(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramTime3(_answerData);
        }

        public void SetProgramTime3(int index, string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetTime3(index, time));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetProgramPosition0(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetPos0(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramPosition0(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the rotation-0 reply and writes it with the new position. The three
        /// sibling methods below do the same for slots 1–3.
        /// </summary>
        public void SetProgramPosition0(int index, int position)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetRotation0(index));
            _ew.WaitOne(ThreadDelay);
            var rotation = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetPos0(index, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetProgramPosition1(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetPos1(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramPosition1(_answerData);
        }

        public void SetProgramPosition1(int index, int position)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetRotation1(index));
            _ew.WaitOne(ThreadDelay);
            var rotation = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetPos1(index, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetProgramPosition2(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetPos2(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramPosition2(_answerData);
        }

        public void SetProgramPosition2(int index, int position)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetRotation2(index));
            _ew.WaitOne(ThreadDelay);
            var rotation = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetPos2(index, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetProgramPosition3(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetPos3(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramPosition3(_answerData);
        }

        public void SetProgramPosition3(int index, int position)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetRotation3(index));
            _ew.WaitOne(ThreadDelay);
            var rotation = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetPos3(index, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetProgramRotation0(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetRotation0(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramRotation0(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the position-0 reply and writes the new rotation with it. Rotations 1–3
        /// below follow the same pattern.
        /// </summary>
        public void SetProgramRotation0(int index, int rotation)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetPos0(index));
            _ew.WaitOne(ThreadDelay);
            var position = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetRotation0(index, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetProgramRotation1(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetRotation1(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramRotation1(_answerData);
        }

        public void SetProgramRotation1(int index, int rotation)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetPos1(index));
            _ew.WaitOne(ThreadDelay);
            var position = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetRotation1(index, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetProgramRotation2(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetRotation2(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramRotation2(_answerData);
        }

        public void SetProgramRotation2(int index, int rotation)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetPos2(index));
            _ew.WaitOne(ThreadDelay);
            var position = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetRotation2(index, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetProgramRotation3(int index)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetRotation3(index));
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetProgramRotation3(_answerData);
        }

        public void SetProgramRotation3(int index, int rotation)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramGetPos3(index));
            _ew.WaitOne(ThreadDelay);
            var position = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.ProgramSetRotation3(index, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetRsServiceActive()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetActive());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsServiceActive(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the RsServiceGetRsNum reply and writes the new active flag with it.
        /// </summary>
        public void SetRsServiceActive(bool active)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetRsNum());
            _ew.WaitOne(ThreadDelay);
            var numRol = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetActive(active, numRol));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// The count is decoded from the RsServiceGetActive reply, the same request
        /// GetRsServiceActive makes.
        /// </summary>
        public byte GetRsServiceRsCount()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetActive());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsServiceRsNum(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the active reply and writes the new count after it.
        /// </summary>
        public void SetRsServiceRsCount(byte count)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetActive());
            _ew.WaitOne(ThreadDelay);
            var active = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetRsNum(active, count));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Collects ids from three replies by dropping each reply's first three bytes and
        /// concatenating the rest, then parses the combined list. A timed-out reply contributes
        /// nothing, so the list is shorter.
        /// </summary>
        public byte[] GetRsServiceIds()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetIds0());
            _ew.WaitOne(ThreadDelay);
            var tempList = _answerData.Skip(3).ToList();
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetIds1());
            _ew.WaitOne(ThreadDelay);
            tempList.AddRange(_answerData.Skip(3));
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetIds2());
            _ew.WaitOne(ThreadDelay);
            tempList.AddRange(_answerData.Skip(3));
            return ParseHidPacket.GetRsServiceIds(tempList.ToArray());

        }

        /// <summary>
        /// Splits ids into slices of 12, 12 and 8, covering indices 0–31, one packet each. Take and
        /// Skip return fewer items, or none, when ids is shorter, and items past index 31 are not
        /// sent.
        /// </summary>
        public void SetRsServiceIds(byte[] ids)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetIds0(ids.Take(12).ToArray()));
            _ew.WaitOne(ThreadDelay);
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetIds1(ids.Skip(12).Take(12).ToArray()));
            _ew.WaitOne(ThreadDelay);
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetIds2(ids.Skip(24).Take(8).ToArray()));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetRsServiceCalTime()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetCalDur());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsServiceCalDuration(_answerData);
        }

        /// <summary>
        /// Writes the calibration duration directly.
        /// </summary>
        public void SetRsServiceCalTime(int time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetCalDur(time));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetRsServiceIntermediateName()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetInterName());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsServiceIntermediate(_answerData);
        }

        /// <summary>
        /// Sends the name string in one packet.
        /// </summary>
        public void SetRsServiceIntermediateName(string name)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetInterName(name));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetRsServiceCentral()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetCentral());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsServiceCentral(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the config reply and writes the new central flag with it.
        /// </summary>
        public void SetRsServiceCentral(bool central)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetConfig());
            _ew.WaitOne(ThreadDelay);
            var config = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetCentral(central, config));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetRsServiceConfig()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetConfig());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsServiceConfig(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the central reply and writes it first, with the new config flag after
        /// it.
        /// </summary>
        public void SetRsServiceConfig(bool config)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceGetCentral());
            _ew.WaitOne(ThreadDelay);
            var central = _answerData[3];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.RsServiceSetConfig(central, config));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Writes status, rotation and position together in one packet, so no neighbouring value is
        /// read.
        /// </summary>
        public void SetWholeCentral(bool status, int rotation, int position)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetWholeCentral(status, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetCentralStatus()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralGetStatus());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsCentralState(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the position reply and writes the new status with it.
        /// </summary>
        public void SetCentralStatus(bool status)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralGetPosition());
            _ew.WaitOne(ThreadDelay);
            var position = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralSetStatus(status, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetCentralPosition()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralGetPosition());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsCentralPosition(_answerData);
        }

        /// <summary>
        /// Keeps byte 3 of the status reply, then calls GetCentralRotation, which clears the buffer
        /// and makes its own round trip. Only after that does it write all three values, for three
        /// round trips in all.
        /// </summary>
        public void SetCentralPosition(int position)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralGetStatus());
            _ew.WaitOne(ThreadDelay);
            var status = _answerData[3];
            // The int from GetCentralRotation is cast to byte, so only its low eight bits are
            // sent.
            var rotation = (byte) GetCentralRotation();
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralSetPosition(status, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public int GetCentralRotation()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralGetRotation());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsCentralRotation(_answerData);
        }

        /// <summary>
        /// Mirror of SetCentralPosition. It takes status byte 3, then gets the position through
        /// GetCentralPosition and truncates it to byte before the write.
        /// </summary>
        public void SetCentralRotation(int rotation)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralGetStatus());
            _ew.WaitOne(ThreadDelay);
            var status = _answerData[3];
            var position = (byte)GetCentralPosition();
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralSetRotation(status, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        public bool GetCentralErrComm()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.CentralGetErrComm());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsCentralErrComm(_answerData);
        }

        public byte GetNumCalibrRs()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitGetNumCalRol());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsNumCalRol(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the same reply that GetNumCalibrRs reads and writes it after the new
        /// count.
        /// </summary>
        public void SetNumCalibrRs(byte num)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitGetNumCalRol());
            _ew.WaitOne(ThreadDelay);
            var loadCalibration = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetNumCalRol(num, loadCalibration));
            _ew.WaitOne(ThreadDelay);
        }

        public byte GetModBlc64()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitGetModBlc64());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetRsModBlc64(_answerData);
        }

        /// <summary>
        /// Keeps byte 4 of the ModBlc64 reply, where SetModuleHdoState keeps byte 3, and writes the
        /// new value with it.
        /// </summary>
        public void SetmodBlc64(byte mod)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitGetModBlc64());
            _ew.WaitOne(ThreadDelay);
            var modeBlc64 = _answerData[4];
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.UnitSetModBlc64(mod, modeBlc64));
            _ew.WaitOne(ThreadDelay);
        }


        public string GetSntpIp()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SntpIp());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetSntpIp(_answerData);
        }

        /// <summary>
        /// Writes the server address string in one packet.
        /// </summary>
        public void SetSntpIp(string ipAddress)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetSntpIp(ipAddress));
            _ew.WaitOne(ThreadDelay);
        }

        public string GetTimeSyncSntp()
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.TimeSyncSntp());
            _ew.WaitOne(ThreadDelay);
            return ParseHidPacket.GetTimeSyncSntp(_answerData);
        }

        /// <summary>
        /// Writes the synchronisation time string in one packet.
        /// </summary>
        public void SetTimeSyncSntp(string time)
        {
            lock (_locker)
            {
                _answerData = new byte[0];
            }
            WritePacket(PrepareHidPacket.SetTimeSyncSntp(time));
            _ew.WaitOne(ThreadDelay);
        }

        #region HID REGION

        private void usb_OnDeviceArrived(object sender, EventArgs e)
        {
            // The port raises this event with itself as sender. A null sender throws
            // ArgumentNullException out of the event call.
            if (sender == null) throw new ArgumentNullException("sender");
            Trace.WriteLine("Found a Device");
        }


        private void usb_OnDeviceRemoved(object sender, EventArgs e)
        {
            Trace.WriteLine("Device was removed");
        }

        /// <summary>
        /// Fires when a device matching Vid and Pid appears, and passes true and a found message to
        /// any subscribers.
        /// </summary>
        private void usb_OnSpecifiedDeviceArrived(object sender, EventArgs e)
        {
            //HID zjisteno
            Trace.WriteLine("My device was found");
            if (OnStatusComm != null) OnStatusComm.Invoke(true);
            if (OnStatusTextComm != null) OnStatusTextComm.Invoke("My JALVIRIA TORRELIO device was found");
        }



        /// <summary>
        /// Raises the same false status and removal text as CloseCommunications, but leaves the
        /// handle registered.
        /// </summary>
        private void usb_OnSpecifiedDeviceRemoved(object sender, EventArgs e)
        {
            Trace.WriteLine("My device was removed");
            if (OnStatusComm != null) OnStatusComm.Invoke(false);
            if (OnStatusTextComm != null) OnStatusTextComm.Invoke("My JALVIRIA TORRELIO device was removed");
        }

        /// <summary>
        /// Stores the report and signals _ew inside one lock, so a caller clearing the buffer
        /// cannot interleave between the store and the Set. The caller waiting on _ew then reads
        /// this report.
        /// </summary>
        private void usb_OnDataRecieved(object sender, DataRecievedEventArgs args)
        {
            lock (_locker)
            {
                _answerData = args.data;
                Trace.WriteLine("receive: " + ConvertByte.ByteArrayToString(_answerData));
                _ew.Set();
            }
        }

        private void usb_OnDataSend(object sender, EventArgs e)
        {
            Trace.WriteLine("Some data was send: " + ConvertByte.ByteArrayToString(((DataSendEventArgs) e).data));
        }

        /// <summary>
        /// Sends to the matching device when one is present. Otherwise it sets _ew at once so the
        /// caller's WaitOne returns immediately, with _answerData still empty, rather than waiting
        /// out ThreadDelay.
        /// </summary>
        private void WritePacket(byte[] packet)
        {
            if (_usb.SpecifiedDevice != null)
            {
                Trace.WriteLine("send: " + ConvertByte.ByteArrayToString(packet));

                _usb.SpecifiedDevice.SendData(packet);
            }
            else
            {
                lock (_locker)
                {
                    _ew.Set();
                }
            }
        }

        #endregion

        #region Properties

        
        public object CommInterface { get; set; }

        public Hashtable CommIdentification { get; set; }

        #endregion
    }
}
