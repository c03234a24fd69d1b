/*
 * Talks to a controller unit over TCP by sending Modbus read and write packets through TcpLogic.
 * PrepareTcpPacket builds each request and ParseTcpPacket decodes the reply. A request clears
 * _answerData under _locker, sends the packet, then blocks on the auto-reset handle _ew for up to
 * ThreadDelay ms. MBmaster_OnResponseData stores the reply bytes and signals; MBmaster_OnException
 * signals with the buffer left empty, so an empty buffer after the wait means no usable reply.
 * Whole-block reads retry recursively with per-block counters and cache their bytes in the _whole*
 * fields, which most getters parse without network traffic. Many setters read a companion value
 * first so the write packet can carry it, and OpenPort must run before any request because it
 * creates the connection and the wait handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Diagnostics;

namespace TORRELIO.Communication
{
    /// <summary>
    ///     Sitovy prevodnik RS485/RS232 na TCP/IP
    ///     http://www.waveshare.com/products/discontinued/rs232-485-to-tcpip-cl.htm
    /// </summary>
    public class TcpCommDevice : IComm
    {
        #region delegate Events / zpetne volani

        /// <summary>
        ///     Status komunikace
        /// </summary>
        public event DelegateOnstatusCommHandler OnStatusComm;

        /// <summary>
        ///     Status komunikace v textove podobe
        /// </summary>
        public event DelegateOnstatusTextCommHandler OnStatusTextComm;

        #endregion

        #region Vlastnosti

        /// <summary>
        ///     Device Id. Id id rezervovano pro pouziti v projektu - prideluji se
        ///     unikatni cislo, protoze jedno zarizeni muze mit vic ruznych typu
        ///     komunikace.
        /// </summary>
        public int Id { get; set; }

        public int TypeComm { get; set; }

        /// <summary>
        /// Holds the TcpLogic instance that Connection creates, and CloseCommunications casts it
        /// back from here. It stays null until OpenPort has run.
        /// </summary>
        public object CommInterface { get; set; }

        public Hashtable CommIdentification { get; set; }

        #endregion

        #region Metody

        /// <summary>
        /// Opens the link through Connection and then returns false whatever happened. Callers
        /// cannot tell from this value whether Connect succeeded.
        /// </summary>
        public bool OpenPort()
        {
            // Builds a fresh TcpLogic, hooks its events, connects and creates the wait handle that
            // every later request blocks on.
            Connection();

            return false;
        }

        public void CloseCommunications()
        {
            // Any exception from the cast or from Disconnect is replaced by a WarningException and
            // the original is dropped. That includes the NullReferenceException raised when
            // OpenPort never ran and CommInterface is still null, and an InvalidCastException if
            // something else was stored there.
            try
            {
                ((TcpLogic)CommInterface).Disconnect();
            }
            catch
            {                
                 throw new WarningException("Nelze se odpojit od jednotky.");
            }
        }

        public bool CheckPortComm()
        {
            // Returns false unconditionally; no probe of the TCP link is made.
            return false;
        }

        #endregion

        #region private atributy

        /// <summary>
        ///     Komunikace DLL
        /// </summary>
        private TcpLogic _mBmaster;

	    /// <summary>
	    /// Guards _answerData between the calling thread, which empties it before each send, and
	    /// the TcpLogic callbacks, which fill it and signal _ew.
	    /// </summary>
	    private readonly object _locker = new object();
        /// <summary>
        /// Reply bytes of the most recent request. Before every send it is reset to an empty array,
        /// so a zero length after the wait means the request timed out or the unit answered with a
        /// Modbus exception.
        /// </summary>
        private byte[] _answerData = {};

        /// <summary>
        /// Auto-reset handle: each Set releases one WaitOne. Connection creates it, so before
        /// OpenPort both _ew and _mBmaster are null and any request throws NullReferenceException
        /// when it reaches _mBmaster.
        /// </summary>
        private EventWaitHandle _ew;

        /// <summary>
        /// Uspani threadu pri cekani na odpoved
        /// </summary>
        private const int ThreadDelay = 5000;

        /// <summary>
        /// Backing value for Ip. The constructor replaces it only when the given string passes the
        /// Ip setter's checks; otherwise this default is the address Connection dials.
        /// </summary>
        private string _ipAddress = "192.168.001.010";

        /// <summary>
        /// Retries allowed after the first failed read. A block read therefore sends at most four
        /// requests and can block for about 4 × 5000 ms = 20 s before it throws.
        /// </summary>
        private const int MaximumNumberOfTrials = 3;
        /// <summary>
        /// Largest chunk in bytes that GetDataFromUnit and SetDataToUnit move per request. A full
        /// chunk is sent as 60 registers because each register holds two bytes.
        /// </summary>
        private const int MaxNumOfBytes = 120;
        
        #region Ukladani dat

        /// <summary>
        /// Caches of the last block each GetWhole* method read. The getters that make no request of
        /// their own parse these arrays, so their values come from whichever index was loaded last;
        /// each array stays empty until its first load.
        /// </summary>
        private byte[] _wholeLow = {};
        private byte[] _wholeUnitConfig = {};
        private byte[] _wholeOnline = {};
        private byte[] _wholeCircle = {};
        private byte[] _wholeMode = {};
        private byte[] _wholeGroup = {};
        private byte[] _wholeWtr = {};
        private byte[] _wholeKcnet = {};
        private byte[] _wholeWebLogin = {};
        private byte[] _wholeRs = {};
        private byte[] _wholeRsOnline = {};
        private byte[] _wholeProgram = {};
        private byte[] _wholeRsService = {};
        private byte[] _wholeCentral = {};
        private byte[] _wholeRsUnit = {};

        #endregion

        #region Pocet pokusu o ziskani dat

        /// <summary>
        /// Retry counters for the recursive reads, one per block or group of reads. Each is reset
        /// to zero on success and also just before the final throw, so the next call starts again
        /// with a full set of retries.
        /// </summary>
        private int _numberOfTrialsLow;
        private int _numberOfTrialsUnitConfig;
        private int _numberOfTrialsOnline;
        private int _numberOfTrialsCircle;
        private int _numberOfTrialsMode;
        private int _numberOfTrialsDateTime;
        private int _numberOfTrialsGroup;
        private int _numberOfTrialsWtr;
        private int _numberOfTrialsKcnet;
        private int _numberOfTrialsHdo;
        private int _numberOfTrialsWebLogin;
        private int _numberOfTrialsMac;
        /// <summary>
        /// _numberOfTrialsServis1 is shared by the EEPROM, global Kc, show-groups, HC-output and
        /// temperature-profile reads. Each success or final failure resets it, so calls made one
        /// after another do not use up each other's retries.
        /// </summary>
        private int _numberOfTrialsServis1;
        private int _numberOfTrialsRestart;
        private int _numberOfTrialsRs;
        private int _numberOfTrialsRsOnline;
        private int _numberOfTrialsProgram;
        private int _numberOfTrialsRsService;
        private int _numberOfTrialsCentral;
        private int _numberOfTrialsRsUnit;
        /// <summary>
        /// Passed by ref into AnswerHasData by both profile reads; that helper increments and
        /// resets it.
        /// </summary>
        private int _numberOfTrialsProfiles;
        private int _numberOfTrialsServis2;

        #endregion

        #endregion

        #region verejne atributy
        
        /// <summary>
        ///     Pokud si nechcete predavat vsechny udaje jako je ip, port,
        ///     akcni cast telegramu a modbus adresu, tak si muzete vyplnit 
        ///     tyto udaje pre tuto property
        /// 
        ///     Ip adresa prevodniku 192.168.1.10 je nasa defaultni nastavena hodnota
        /// </summary>
        public string Ip
        { 
          get { return _ipAddress; }
          // Accepts only a dotted string of exactly four parts, each from 0 to 255; anything else
          // returns early and keeps the previous address with no exception. A part that is not a
          // number makes Convert.ToInt32 throw FormatException, and a null value makes Split throw
          // NullReferenceException.
          private set
          {
              string[] splitValues = value.Split('.');
              if (splitValues.Length != 4)
                  return;

              // Each part is parsed as decimal, so leading zeros are allowed and a part written
              // 010 counts as 10. A part of 256 fails the upper bound and -1 fails the lower, and
              // both leave _ipAddress unchanged.
              for (int i = 0; i < 4; ++i)
              {
                  if (Convert.ToInt32(splitValues[i]) > 255 || Convert.ToInt32(splitValues[i]) < 0)
                  {
                      return;
                  }
              }
              // Reached only after all four parts passed. The string is stored exactly as given,
              // leading zeros included.
              _ipAddress = value;
          }
        }

        /// <summary>
        ///     Port Bascus TCP/IP je uveden v technicke dokumentaci.
        /// </summary>
        public int Port { get; private set; }

        #endregion

        #region konstruktor

        /// <summary>
        ///     Pokud si nechcete predavat vsechny udaje jako je ip, port,
        ///     akcni cast telegramu a modbus adresu, tak si muzete vyplnit 
        ///     tyto udaje pro konstruktor v attributech
        /// </summary>
        /// <param name="ipAddress">IP adresa pro komunikaci</param>
        /// <param name="port">Port pro komunikaci</param>
        public TcpCommDevice(string ipAddress, int port)
        {
            // Goes through the private Ip setter, so an invalid address is dropped silently and
            // the field default stays in use. Nothing connects until OpenPort is called.
            Ip = ipAddress;
            // Kept as int but cast to ushort in Connection, which keeps only the low 16 bits:
            // 70000 would be dialled as 4464.
            Port = port;
    }

        #endregion

        #region Metody
        /// <summary>
        ///     Otevreni spojeni
        /// </summary>
        private void Connection()
        {
            // A previous TcpLogic is disconnected before it is replaced, so calling OpenPort again
            // reconnects instead of leaving a second link open.
            if (_mBmaster != null) _mBmaster.Disconnect();
            _mBmaster = new TcpLogic();
            // Published through CommInterface so that CloseCommunications disconnects this same
            // instance.
            CommInterface = _mBmaster;
            // The handlers are attached before Connect, so a failure reported while connecting can
            // already reach MBmaster_OnException.
            _mBmaster.OnResponseData += MBmaster_OnResponseData;
            _mBmaster.OnException += MBmaster_OnException;
            _mBmaster.Connect(Ip, (ushort)Port);
            // The wait handle is created only after Connect. MBmaster_OnException checks _ew for
            // null, which covers an exception raised before this assignment on the first
            // connection.
            _ew = new AutoResetEvent(false);
        }

        /// <summary>
        /// Ziskani dat z jednotky.
        /// </summary>
        /// <param name="startAddress">Pocatecni adresa.</param>
        /// <param name="numOfBytes">Pocet bytu.</param>
        /// <returns>Data.</returns>
        /// <exception cref="Exception">Nelze spojit se zarizenim.</exception>
        public byte[] GetDataFromUnit(short startAddress, short numOfBytes)
        {
            // Result buffer of the requested size. Each chunk's reply is copied into it at the
            // byte offset that matches its register address.
            var data = new byte[numOfBytes];
            short address = startAddress;
            // spočítej kolik zbylo bytů co ještě nejsou násobkem 120
            short numOfBytestemp = (short)(numOfBytes % MaxNumOfBytes);

            // Starts at 0 when there is a partial chunk to send first, and at 1 when the total is
            // a whole number of chunks. In both cases the loop bound numOfBytes / MaxNumOfBytes
            // then gives the right number of passes.
            int multipler;
            // Example: 300 bytes leave a remainder of 60, so passes 0, 1 and 2 read 60 bytes at
            // startAddress, 120 bytes at +30 registers and 120 bytes at +90. 240 bytes leave no
            // remainder, so passes 1 and 2 read two full 120-byte chunks.
            if (numOfBytestemp == 0)
            {
                multipler = 1;
                numOfBytestemp = MaxNumOfBytes;
            }
            else
            {
                multipler = 0;
            }

            // With numOfBytes 0 the remainder is 0, multipler starts at 1 and the test 1 <= 0
            // fails, so an empty array is returned without any request.
            for (; multipler <= numOfBytes / MaxNumOfBytes; ++multipler)
            {
	            lock (_locker)
	            {
		            // Emptied before the send so that the length test below reflects this request
		            // rather than data from the previous one.
		            _answerData = new byte[0];
	            }
	            // The packet carries the start register and the register count, which is the byte
	            // count halved. An odd chunk size rounds that count down.
	            _mBmaster.ReadPacket(new ushort[] { (ushort)address, (ushort)(numOfBytestemp / 2) });
                // Returns when MBmaster_OnResponseData or MBmaster_OnException sets the event, or
                // after ThreadDelay ms. Its result is ignored; the buffer length alone decides
                // whether the read succeeded.
                _ew.WaitOne(ThreadDelay);

                // Chunked reads have no retry: the first empty reply aborts the whole transfer,
                // and the bytes already copied are discarded along with data.
                if (_answerData.Length == 0)
                    throw new Exception("Problém při čtení na adrese " + address);

                // Registers are two bytes wide, so a chunk 30 registers past startAddress lands at
                // byte 60 of data.
                _answerData.CopyTo(data, (address - startAddress) * 2);

                // Moves on by the registers just read. After the first, possibly partial, chunk
                // every later chunk is a full 120 bytes.
                address += (short)(numOfBytestemp / 2);
                numOfBytestemp = MaxNumOfBytes;
            }

            return data;
        }

        /// <summary>
        ///    Nastaveni dat do jednotky.
        /// </summary>
        /// <param name="startAddress">Pocatecni adresa.</param>
        /// <param name="data">Data.</param>
        /// <param name="isName">Je to nazev.</param>
        /// <exception cref="Exception">Nelze spojit se zarizenim.</exception>
        public void SetDataToUnit(short startAddress, byte[] data, bool isName = false)
        {
            short address = startAddress;
            // zbyvajici byty po odecteni vsech nasobku
            int numOfBytes = data.Length;
            // The remainder of the length over 120 is the size of the first chunk. For example,
            // 130 bytes send 10 bytes at startAddress and then 120 bytes at startAddress + 5
            // registers.
            short numOfBytestemp = (short)(numOfBytes % MaxNumOfBytes);
            byte[] rawData = new byte[numOfBytestemp];
            int multipler;

            //Pokud nam vyjde 0 tak nasobek zacne o 1 dale 
            if (numOfBytestemp == 0)
            {
                multipler = 1;
                numOfBytestemp = MaxNumOfBytes;
            }
            else
            {
                multipler = 0;
            }

            // Same pass-count rule as GetDataFromUnit, so an empty data array sends nothing.
            for (; multipler <= numOfBytes / MaxNumOfBytes; ++multipler)
            {
                rawData = new byte[numOfBytestemp];
                // The source offset is the register distance from startAddress doubled, the same
                // layout GetDataFromUnit uses. ConstrainedCopy throws and copies nothing if the
                // slice would run past the end of data.
                Array.ConstrainedCopy(data, (address - startAddress) * 2, rawData, 0, numOfBytestemp);

				lock (_locker)
				{
					_answerData = new byte[0];
				}
				// The write packet gets the register address as a boxed short together with the
				// bytes of this chunk.
				_mBmaster.WritePacket(new object[] { address, rawData });
                _ew.WaitOne(ThreadDelay);
                // A write counts as failed only when no reply arrives at all, and the reply's
                // content is not inspected. Chunks sent before a failure have already gone to the
                // unit.
                if (_answerData.Length == 0)
                    throw new Exception("Problém při zápisu na adrese " + address);

                address += (short)(numOfBytestemp / 2);
                numOfBytestemp = MaxNumOfBytes;
            }
        }

        #endregion

        #region Weather Low

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeLow()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Fetches the whole low-temperature block in one read, so the GetHeatLow* getters can
	        // parse their fields from one cached copy.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeLow());
            _ew.WaitOne(ThreadDelay);

            // Retries by recursion: for example, empty, empty, data stores the third reply and
            // resets the counter. Four empty replies in a row end in the throw below.
            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsLow < MaximumNumberOfTrials)
                {
                    _numberOfTrialsLow++;
                    GetWholeLow();
                }
                else
                {
                    // Reset before throwing so that the next call after a failure gets its full
                    // retry count again.
                    _numberOfTrialsLow = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsLow = 0;
            }

            // Runs in each frame of the recursion as it unwinds; every frame stores the same
            // current reply.
            _wholeLow = _answerData;
        }

        /// <summary>
        /// Writes all low-temperature fields in one packet. It waits for the reply but does not
        /// check it, so a timeout passes silently, and _wholeLow is not refreshed.
        /// </summary>
        public void SetWholeLow(bool active, int temp, string startDate, string startTime, string endDate, string endTime)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeLow(active, temp, startDate, startTime, endDate, endTime));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani pocatecniho data
        /// </summary>
        public string GetHeatLowStartDate()
        {            
            // The only low-temperature getter that reads from the unit. The other GetHeatLow*
            // getters parse _wholeLow as this call left it, so call this one first or they return
            // older values.
            GetWholeLow();

            return ParseTcpPacket.GetLowStartDate(_wholeLow);
        }

        /// <summary>
        ///     Nastaveni pocatecniho data
        /// </summary>
        public void SetHeatLowStartDate(string date)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // This field's packet needs no companion value, so no read precedes the write; the
	        // reply is awaited but not checked.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetLowStartDate(date));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani pocatecniho casu
        /// </summary>
        public string GetHeatLowStartTime()
        {
            // Parses the cached block without a request. Before any GetHeatLowStartDate call,
            // _wholeLow is empty and the parser receives a zero-length array.
            return ParseTcpPacket.GetLowStartTime(_wholeLow);
        }

        /// <summary>
        ///     Nastaveni pocatecniho casu
        /// </summary>
        public void SetHeatLowStartTime(string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Single-field write with no companion read; a missing reply goes unnoticed.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetLowStartTime(time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani koncoveho data
        /// </summary>
        public string GetHeatLowEndDate()
        {
            // Cache-only parse of the end date from the last low-temperature block loaded.
            return ParseTcpPacket.GetLowEndDate(_wholeLow);
        }

        /// <summary>
        ///     Nastaveni koncoveho data
        /// </summary>
        public void SetHeatLowEndDate(string date)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes the end date alone. The cache is not updated, so GetHeatLowEndDate shows the
	        // new value only after a fresh GetHeatLowStartDate.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetLowEndDate(date));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani koncoveho casu
        /// </summary>
        public string GetHeatLowEndTime()
        {
            // Parses the end time from _wholeLow; no request is sent.
            return ParseTcpPacket.GetLowEndTime(_wholeLow);
        }

        /// <summary>
        ///     Nastaveni koncoveho casu
        /// </summary>
        public void SetHeatLowEndTime(string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Single-field write of the end time; the result of the wait is ignored.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetLowEndTime(time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty
        /// </summary>
        public int GetHeatLowTemp()
        {
            // Reads the temperature field from the cached block, so it reflects the last
            // GetHeatLowStartDate call.
            return ParseTcpPacket.GetLowTemp(_wholeLow);
        }

        /// <summary>
        ///     Nastaveni teploty
        /// </summary>
        public void SetHeatLowTemp(int temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes the temperature alone without refreshing _wholeLow.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetLowTemp(temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani aktivity
        /// </summary>
        public bool GetHeatLowActive()
        {
            // Decodes the active flag from the cached block.
            return ParseTcpPacket.GetLowActive(_wholeLow);
        }

        /// <summary>
        ///     Nastaveni aktivity
        /// </summary>
        public void SetHeatLowActive(bool active)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Sends the flag on its own; there is no retry and no check of the reply.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetLowActive(active));
            _ew.WaitOne(ThreadDelay);
        }
        #endregion

        #region Unit Config

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeUnitConfig()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the full unit configuration once. Most cached GetUnit* getters in this region
	        // parse this copy instead of asking the unit.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeUnitConfig());
            _ew.WaitOne(ThreadDelay);

            // Any non-empty reply is accepted here, unlike the room, mode and program blocks,
            // which must have an exact length.
            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsUnitConfig < MaximumNumberOfTrials)
                {
                    _numberOfTrialsUnitConfig++;
                    GetWholeUnitConfig();
                }
                else
                {
                    _numberOfTrialsUnitConfig = 0;
                    // Counter cleared before the throw, so the following call starts fresh.
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsUnitConfig = 0;
            }

            // Cached for the GetUnit* getters below; the other regions do not read it.
            _wholeUnitConfig = _answerData;
        }       

        /// <summary>
        ///     Nastaveni dat
        /// </summary>
        public void SetWholeUnitConfig(byte address, bool isHeatSeason, byte count, byte countKcCool, byte countKc,
            bool isShownTariff, float hysteresis, byte isModulFreeze, float temp, string ipAdress, string mask,
            string gate, int webPort, int ethPort, bool isEthernet, bool isWeb, bool isModbus, bool isCompatible,
            bool isLowModem, byte version, bool saver, byte language)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Sends all configuration fields together, so no companion reads are needed; the reply
	        // is not checked.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeUnitConfig(address, isHeatSeason, count, countKcCool, countKc,
                isShownTariff, hysteresis, isModulFreeze, temp, ipAdress, mask, gate, webPort, ethPort,
                isEthernet, isWeb, isModbus, isCompatible, isLowModem, version, saver, language));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani mobusove adresy jednotky
        /// </summary>
        public byte GetUnitAddress()
        {
            // Refreshes _wholeUnitConfig. Call this before the cached GetUnit* getters or they
            // parse an empty or older block.
            GetWholeUnitConfig();

            return ParseTcpPacket.GetUnitAddress(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni mobusove adresy jednotky
        /// </summary>
        public void SetUnitAddress(byte count)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the companion register first: the write packet takes the current heat-season
	        // byte along with the new address, so that byte is sent with its value as read.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitHeatseason());
            _ew.WaitOne(ThreadDelay);

            // If the read timed out the buffer is empty, and this index throws
            // IndexOutOfRangeException before anything is written.
            byte isHeatSeason = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetAddress(count, isHeatSeason));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani topne sezony jednotky
        /// </summary>
        public bool GetUnitHeatSeason()
        {
            return ParseTcpPacket.GetUnitHeatseason(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni topne sezony jednotky
        /// </summary>
        public void SetUnitHeatSeason(bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Mirror of SetUnitAddress: reads the address register and keeps its first byte so the
	        // packet carries it next to the new season flag.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitAddress());
            _ew.WaitOne(ThreadDelay);

            byte count = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetHeatseason(status, count));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani poctu vystupu jednotky
        /// </summary>
        public byte GetUnitHeatingCircleCount()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
            // Asks the unit directly instead of parsing _wholeUnitConfig, and has no retry; an
            // empty reply goes to the parser unchanged.
            _mBmaster.ReadPacket(PrepareTcpPacket.UnitCirclescount());
            _ew.WaitOne(ThreadDelay);

            return ParseTcpPacket.GetUnitCirclescount(_answerData);
        }

        /// <summary>
        ///     Nastaveni poctu vystupu jednotky
        /// </summary>
        public void SetUnitHeatingCircleCount(byte count)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The second byte of the Kcnet reply is the companion value written alongside the new
	        // circle count.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitKcnet());
            _ew.WaitOne(ThreadDelay);

            byte countKc = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetCirclescount(count, countKc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani poctu kcnet jednotky
        /// </summary>
        /// <returns>
        ///     0.index = Topna kcnet
        ///     1.index = Chlazaci kcnet
        /// </returns>
        public byte[] GetUnitNumKcnet()
        {
            // Two-byte result parsed from the cached block, as GetUnitAddress last loaded it.
            return ParseTcpPacket.GetUnitKcnet(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni poctu kcnet jednotky
        /// </summary>
        public void SetUnitNumKcnet(byte count, byte countCool)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the circle-count register and keeps its first byte, so the packet carries the
	        // circle count as read next to the two Kcnet counts.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitCirclescount());
            _ew.WaitOne(ThreadDelay);

            byte countKc = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetKcnet(count, countCool, countKc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani tarifu jednotky
        /// </summary>
        public bool GetUnitShowTariff()
        {
            // Cache-only read of the tariff flag.
            return ParseTcpPacket.GetUnitShowtariff(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni tarifu jednotky
        /// </summary>
        public void SetUnitShowTariff(bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the hysteresis register and keeps its second byte as the companion value for
	        // the tariff flag. SetUnitHysteresis does the opposite and reads the tariff register's
	        // first byte, so each setter of this pair carries the other's byte.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitHysteresis());
            _ew.WaitOne(ThreadDelay);

            byte isCompatible = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetShowtariff(status, isCompatible));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani pouziti spinaciho modulu jednotky
        /// </summary>
        public bool GetUnitLowModem()
        {
            // Parses the low-modem flag from the cached configuration.
            return ParseTcpPacket.GetUnitLowmodem(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni pouziti spinaciho modulu jednotky
        /// </summary>
        public void SetUnitLowModem(bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The second byte of the version register is written back with the new low-modem flag.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitVersion());
            _ew.WaitOne(ThreadDelay);

            byte version = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetLowmodem(status, version));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teplotni obvodu hystereze jednotky
        /// </summary>
        public float GetUnitHysteresis()
        {
            // Hysteresis comes from the cached block as a float decoded by ParseTcpPacket.
            return ParseTcpPacket.GetUnitHysteresis(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni teplotni obvodu hystereze jednotky
        /// </summary>
        public void SetUnitHysteresis(float number)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the tariff register as the companion for the hysteresis
	        // write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitShowtariff());
            _ew.WaitOne(ThreadDelay);

            byte isShownTariff = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetHysteresis(number, isShownTariff));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zpetne kompatibility jednotky
        /// </summary>
        public bool GetUnitBackCompatible()
        {
            // Cache-only parse of the back-compatibility flag.
            return ParseTcpPacket.GetUnitBackcompatible(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni zpetne kompatibility jednotky
        /// </summary>
        public void SetUnitBackCompatible(bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the Modbus register and keeps its first byte for the write; SetUnitModbus
	        // reads this flag's register in turn.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitModbus());
            _ew.WaitOne(ThreadDelay);

            byte isModbus = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetBackcompatible(status, isModbus));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zappnuti modulu proti mrazu jednotky
        /// </summary>
        public bool GetUnitModFreezze()
        {
            // Parses the anti-freeze module flag from _wholeUnitConfig.
            return ParseTcpPacket.GetUnitModfreezze(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni zappnuti modulu proti mrazu jednotky.
        /// </summary>
        public void SetUnitModFreezze(bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Companion value is the second byte of the freeze-hysteresis register;
	        // SetUnitHysteresisFreezze reads this flag's register for its own write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitHysteresisFreezze());
            _ew.WaitOne(ThreadDelay);

            byte hysteresisFreezze = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetModfreezze(status, hysteresisFreezze));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty zamrznuti jednotky
        /// </summary>
        public float GetUnitTempFreezze()
        {
            // Freeze temperature from the cached block.
            return ParseTcpPacket.GetUnitTempfreezze(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni teploty zamrznuti jednotky
        /// </summary>
        public void SetUnitTempFreezze(float temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the freeze-heat register and passes it ahead of the new
	        // temperature in the packet call.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitFreezzeHeat());
            _ew.WaitOne(ThreadDelay);

            byte isFreezze = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetTempfreezze(isFreezze, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani aktivity topeni proti mrazu jednotky 
        /// </summary>
        public byte GetUnitFreezzeHeat()
        {
            // Freeze-heat value from the cached configuration.
            return ParseTcpPacket.GetUnitFreezzeHeat(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni aktivity topeni proti mrazu jednotky 
        /// </summary>
        public void SetUnitFreezzeHeat(byte status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The second byte of the freeze-temperature reply is the companion for the freeze-heat
	        // write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitTempfreezze());
            _ew.WaitOne(ThreadDelay);

            byte isModfreezze = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetFreezzeHeat(status, isModfreezze));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teplotni obvodu hystereze zamrznuti jednotky
        /// </summary>
        public byte GetUnitHysteresisFreezze()
        {
            // Freeze hysteresis as a byte from the cached block.
            return ParseTcpPacket.GetUnitHysteresisFreezze(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni teplotni obvodu hystereze zamrznuti jednotky
        /// </summary>
        public void SetUnitHysteresisFreezze(byte temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the anti-freeze module register as the companion value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitModfreezze());
            _ew.WaitOne(ThreadDelay);

            byte isModfreezze = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetHysteresisFreezze(isModfreezze, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zneaktivneni ethernetu jednotky
        /// </summary>
        public bool GetUnitEthActive()
        {
            // Ethernet-active flag parsed from the cache.
            return ParseTcpPacket.GetUnitEthactive(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni aktivity ethernetu jednotky
        /// </summary>
        public void SetUnitEthActive(bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Ethernet and web flags are written as a pair: this reads the web register, keeps its
	        // second byte and sends it with the new Ethernet flag.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitWebactive());
            _ew.WaitOne(ThreadDelay);

            byte webActive = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetEthactive(status, webActive));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zneaktivneni webu jednotky
        /// </summary>
        public bool GetUnitWebActive()
        {
            // Web-active flag from the cached configuration.
            return ParseTcpPacket.GetUnitWebactive(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni aktivity webu jednotky
        /// </summary>
        public void SetUnitWebActive(bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The counterpart of SetUnitEthActive: keeps the first byte of the Ethernet register
	        // next to the new web flag.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitEthactive());
            _ew.WaitOne(ThreadDelay);

            byte ethActive = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetWebactive(status, ethActive));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani ip adresy jednotky
        /// </summary>
        public string GetUnitEthIPaddress()
        {
            // Decodes the unit's own address string from the cached block.
            return ParseTcpPacket.GetUnitEthipaddress(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni ip adresy jednotky
        /// </summary>
        public void SetUnitEthIPaddress(string ipAdress)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Address writes need no companion read; the packet builder encodes the string alone.
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetEthipaddress(ipAdress));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani maky jednotky
        /// </summary>
        public string GetUnitEthMask()
        {
            // Mask string decoded from the cached configuration.
            return ParseTcpPacket.GetUnitEthmask(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni masky jednotky
        /// </summary>
        public void SetUnitEthMask(string mask)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes the mask with no prior read and no check of the reply.
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetEthmask(mask));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani brany jednotky
        /// </summary>
        public string GetUnitEthGw()
        {
            // Gateway string from the cached block.
            return ParseTcpPacket.GetUnitEthgw(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni brany jednotky
        /// </summary>
        public void SetUnitEthGw(string gate)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Single write of the gateway; a timeout goes unnoticed.
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetEthgw(gate));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani portu jednotky
        /// </summary>
        public int GetUnitEthListenPort()
        {
            // Listening port parsed from _wholeUnitConfig.
            return ParseTcpPacket.GetUnitEthlistenport(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni portu jednotky
        /// </summary>
        public void SetUnitEthListenPort(int port)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Port write with no companion value.
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetEthlistenport(port));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani portu jednotky
        /// </summary>
        public int GetUnitWebListenPort()
        {
            // Web port parsed from the cached configuration.
            return ParseTcpPacket.GetUnitWeblistenport(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni portu jednotky
        /// </summary>
        public void SetUnitWebListenPort(int port)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes the web port directly.
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetWeblistenport(port));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani letniho stavu jednotky
        /// </summary>
        public bool GetOnlineSummerModeStatus()
        {
            // This online status is parsed from the unit configuration block, not from the online
            // block.
            return ParseTcpPacket.GetOnlineSummermodeStatus(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni letniho stavu jednotky
        /// </summary>
        public void SetOnlineSummerModeStatus(bool status)
        {
        }

        /// <summary>
        ///     Ziskani zda je jednotky sezona modbus
        /// </summary>
        public bool GetUnitModbus()
        {
            // Modbus flag from the cached configuration.
            return ParseTcpPacket.GetUnitModbus(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni zda je jednotky sezona modbus
        /// </summary>
        public void SetUnitModbus(bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the back-compatibility register for the Modbus write,
	        // mirroring SetUnitBackCompatible.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitBackcompatible());
            _ew.WaitOne(ThreadDelay);

            byte isBackcompatible = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetModbus(status, isBackcompatible));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani verze jednotky
        /// </summary>
        public string GetUnitVersion()
        {
            // Version decoded from the cached block.
            return ParseTcpPacket.GetUnitVersion(_wholeUnitConfig);
        }

        /// <summary>
        ///     Ziskani jazyka jednotky
        /// </summary>
        public byte GetUnitLanguage()
        {
            // Language byte from the cached configuration.
            return ParseTcpPacket.GetUnitLanguage(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni jazyka jednotky
        /// </summary>
        public void SetUnitLanguage(byte language)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The first byte of the saver register goes with the new language, ahead of it in the
	        // packet call.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitSaver());
            _ew.WaitOne(ThreadDelay);

            byte saver = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
            _mBmaster.WritePacket(PrepareTcpPacket.UnitSetLanguage(saver, language));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zda se ma pouzit sporici mod jednotky
        /// </summary>
        public bool GetUnitSaver()
        {
            // Saver flag parsed from the cache.
            return ParseTcpPacket.GetUnitSaver(_wholeUnitConfig);
        }

        /// <summary>
        ///     Nastaveni aby se pouzil sporici mod jednotky
        /// </summary>
        public void SetUnitSaver(bool saver)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the language register for the saver write; SetUnitLanguage
	        // reads the saver register in turn.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitLanguage());
            _ew.WaitOne(ThreadDelay);

            byte isLanguage = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetSaver(saver, isLanguage));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region Online

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeOnline(int roomIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Loads live values for one room. The other GetOnlineHeatCircle* getters parse this
	        // cached copy whatever roomIndex they are given.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeOnline(roomIndex));
            _ew.WaitOne(ThreadDelay);

            // Any non-empty reply is accepted; the online block has no length check.
            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsOnline < MaximumNumberOfTrials)
                {
                    _numberOfTrialsOnline++;
                    GetWholeOnline(roomIndex);
                }
                else
                {
                    _numberOfTrialsOnline = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsOnline = 0;
            }

            _wholeOnline = _answerData;
        }

        /// <summary>
        ///     Ziskani akualni teploty 
        /// </summary>
        public float GetOnlineHeatCircleTemperature(int roomIndex)
        {
            // The only online getter that sends a request; call it first for the room of interest.
            GetWholeOnline(roomIndex);

            return ParseTcpPacket.GetOnlineRoomTemperature(_wholeOnline);
        }

        /// <summary>
        ///     Ziskani pozadovane teploty
        /// </summary>
        public float GetOnlineHeatCircleRequiredTemperature(int roomIndex)
        {
            // roomIndex is not used; the value comes from the room GetOnlineHeatCircleTemperature
            // loaded last.
            return ParseTcpPacket.GetOnlineRoomRequiredTemperature(_wholeOnline);
        }

        /// <summary>
        ///     Ziskani rucni teploty
        /// </summary>
        public float GetOnlineHeatCircleManualTemperature(int roomIndex)
        {
            // Parsed from the cached online block, so it reflects the last loaded room.
            return ParseTcpPacket.GetOnlineRoomManualTemperature(_wholeOnline);
        }

        /// <summary>
        ///     Nastaveni rucni teploty
        /// </summary>
        public void SetOnlineHeatCircleManualTemperature(int roomIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes the manual temperature string alone for the given room.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetOnlineRoomManualTemperature(roomIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani offsetu
        /// </summary>
        public float GetOnlineHeatCircleOffset(int roomIndex)
        {
            return ParseTcpPacket.GetOnlineRoomOffset(_wholeOnline);
        }

        /// <summary>
        ///     Nastaveni offsetu
        /// </summary>
        public void SetOnlineHeatCircleOffset(int roomIndex, float offset)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the room's card register and keeps its first byte, which the offset packet
	        // carries along.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GetOnlineRoomCard(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte card = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetOnlineRoomOffset(roomIndex, offset, card));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani priznaku, zda uz topi
        /// </summary>
        public bool GetOnlineHeatCircleHeating(int roomIndex)
        {
            // Heating flag from the cached online block.
            return ParseTcpPacket.GetOnlineRoomHeating(_wholeOnline);
        }

        /// <summary>
        ///     Ziskani priznaku, zda je otevreny kontakt okna
        /// </summary>
        public bool GetOnlineHeatCircleWindow(int roomIndex)
        {
            // Window-contact flag from the same cache.
            return ParseTcpPacket.GetOnlineRoomWindow(_wholeOnline);
        }

        /// <summary>
        ///     Ziskani priznaku, zda je zatlceny chip v RFID ctecce
        /// </summary>
        public bool GetOnlineHeatCircleCard(int roomIndex)
        {
            // Card flag parsed from _wholeOnline.
            return ParseTcpPacket.GetOnlineRoomCard(_wholeOnline);
        }

        /// <summary>
        ///     Ziskani priznaku, zda je ok data, nebo je error
        /// </summary>
        public bool GetOnlineHeatCircleData(int roomIndex)
        {
            // Data-valid flag from the cached online block.
            return ParseTcpPacket.GetOnlineRoomData(_wholeOnline);
        }

        /// <summary>
        ///     Ziskani 2. bytu pro kontrolu dat
        /// </summary>
        public byte GetOnlineHeatCircleDataByte(int roomIndex)
        {
            // Raw second byte of the cached online block. Before any load the cache is empty and
            // this throws IndexOutOfRangeException.
            return _wholeOnline[1];
        }

        #endregion

        #region Room

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeCircle(int roomIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Fetches the full room block that the GetHeatCircle* getters parse.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeCircle(roomIndex));
            _ew.WaitOne(ThreadDelay);

            // A room block is accepted only at exactly 50 bytes; shorter or longer replies are
            // retried like empty ones.
            if (_answerData.Length != 50)
            {
                if (_numberOfTrialsCircle < MaximumNumberOfTrials)
                {
                    _numberOfTrialsCircle++;
                    GetWholeCircle(roomIndex);
                }
                else
                {
                    _numberOfTrialsCircle = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsCircle = 0;
            }

            _wholeCircle = _answerData;
        }

        /// <summary>
        /// Writes every room field in one packet built by PrepareTcpPacket; the reply is awaited
        /// but not checked.
        /// </summary>
        public void SetWholeCircle(
            int roomIndex,
            string name,
            bool activeLow,
            bool heatSeason,
            int typeHeating,
            bool isActive,
            float offset,
            byte coolkc,
            byte kcnet,
            int virtualCircle,
            int output,
            bool pwm,
            int window,
            int windowTemp,
            int card,
            int cardLowTemp,
            int cardTemp,
            int floorTemp,
            int[] modes,
            int beginWeek,
            int group,
            float correction)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeCircle(roomIndex, name, activeLow,
                heatSeason, typeHeating, isActive, offset, coolkc, kcnet, virtualCircle, output, pwm,
                window, windowTemp, card, cardLowTemp, cardTemp, floorTemp, modes, beginWeek, group, correction));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani PWM modulace
        /// </summary>
        public bool GetHeatCirclePwm(int roomIndex)
        {
            // PWM flag from the cached room block, which holds the room GetHeatCircleTitle loaded
            // last.
            return ParseTcpPacket.GetRoomPwm(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni PWM modulace
        /// </summary>
        public void SetHeatCirclePwm(int roomIndex, bool pwm)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the full room block because the write needs two other values from it, the
	        // output lookup and the virtual circle.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeCircle(roomIndex));
            _ew.WaitOne(ThreadDelay);

            // Keeps a reference to this reply. The clear below assigns a new empty array to
            // _answerData, so tempAnswer still holds the room block for the parsers.
            var tempAnswer = _answerData;
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // No length check here: a timed-out read leaves tempAnswer empty and the parsers
	        // receive zero bytes.
	        int virtualCircle = ParseTcpPacket.GetRoomVirtualcircle(tempAnswer);

            byte vc;

            // A virtual circle of -1 is sent as 0xFF. Any other value is cast to byte, which keeps
            // its low 8 bits, so 300 would go out as 44.
            if (virtualCircle == -1)
            {
                vc = 0xFF; // byte.MaxValue;
            }
            else
            {
                vc = (byte) virtualCircle;
            }

            // Sends the output lookup, PWM flag and virtual circle together: the current output
            // from the block, the new pwm, and the mapped vc.
            _mBmaster.WritePacket(PrepareTcpPacket.RoomSetOutputlookup(roomIndex, ParseTcpPacket.GetRoomOutputlookup(tempAnswer), pwm,vc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani minimalni teploty podlahy
        /// </summary>
        public int GetHeatCircleLowFloorTemp(int roomIndex)
        {
            // Floor minimum from the cached room block.
            return ParseTcpPacket.GetRoomFloortemp(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni minimalni teploty podlahy
        /// </summary>
        public void SetHeatCircleLowFloorTemp(int roomIndex, int temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the card-activation register as the companion for the floor
	        // temperature.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomActivationcardtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte eco = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetFloortemp(roomIndex, temp, eco));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty aktivace kartou (ECO)
        /// </summary>
        public int GetHeatCircleActivationCardTemp(int roomIndex)
        {
            // ECO card temperature parsed from _wholeCircle.
            return ParseTcpPacket.GetRoomActivationcardtemp(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni teploty aktivace kartou (ECO)
        /// </summary>
        public void SetHeatCircleActivationCardTemp(int roomIndex, int temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The floor-temperature register's second byte is written back with the new card
	        // temperature; SetHeatCircleLowFloorTemp reads this register's partner in turn.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomFloortemp(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte floor = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetActivationcardtemp(roomIndex, temp, floor));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani nazvu
        /// </summary>
        public string GetHeatCircleTitle(int roomIndex)
        {
            // The only room getter that reads from the unit; it refreshes _wholeCircle for all the
            // cached room getters.
            GetWholeCircle(roomIndex);

            return ParseTcpPacket.GetRoomTitle(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni nazvu
        /// </summary>
        public void SetHeatCircleTitle(int roomIndex, string name)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Title write with no companion read.
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetTitle(roomIndex, name));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani aktivity
        /// </summary>
        public bool GetHeatCircleFlagActive(int roomIndex)
        {
            // Active flag from the cached room block.
            return ParseTcpPacket.GetRoomActive(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni aktivity
        /// </summary>
        public void SetHeatCircleFlagActive(int roomIndex, bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the ActiveLow register as the companion for the active flag.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomActivelow(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte isActiveLow = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetActive(roomIndex, status, isActiveLow));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani priznaku ActiveLow
        /// </summary>
        public bool GetHeatCircleFlagActiveLow(int roomIndex)
        {
            // ActiveLow flag parsed from the cache.
            return ParseTcpPacket.GetRoomActivelow(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni priznaku ActiveLow
        /// </summary>
        public void SetHeatCircleFlagActiveLow(int roomIndex, bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Two reads precede this write: the second byte of the active register, then the first
	        // byte of the ActiveLow register. Both go into the packet along with the new status.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomActive(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte isActive = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomActivelow(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte isActiveLow = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The packet gets the new status plus both bytes read above.
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetActivelow(roomIndex, status, isActive, isActiveLow));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani priznaku  – Stav topene Sezony
        /// </summary>
        public bool GetHeatCircleFlagHeatSeason(int roomIndex)
        {
            // Heat-season flag from the cached room block.
            return ParseTcpPacket.GetRoomHeatseason(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni priznaku  – Stav topene Sezony
        /// </summary>
        public void SetHeatCircleFlagHeatSeason(int roomIndex, bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Like SetHeatCircleFlagActiveLow, this takes the active register's second byte and
	        // then the heat-season register's first byte before writing.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomActive(roomIndex));
            _ew.WaitOne(ThreadDelay);
            byte isActive = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomHeatseason(roomIndex));
            _ew.WaitOne(ThreadDelay);
            byte isHeatSeason = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetHeatseason(roomIndex, status, isActive, isHeatSeason));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani velikosti posunu, maximalni velikosti
        /// </summary>
        public int GetMaxOffset(int roomIndex)
        {
            // Maximum offset from _wholeCircle.
            return ParseTcpPacket.GetRoomOffsetmax(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni velikosti posunu, maximalni velikosti
        /// </summary>
        public void SetMaxOffset(int roomIndex, int offset)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The second byte of the active-Kcnet register is the companion value;
	        // SetHeatCircleActiveKcnet reads the offset register's first byte in turn.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomActivekcnet(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte kcNetCoolKc = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetOffsetmax(roomIndex, offset, kcNetCoolKc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani aktivni kcnetu
        /// </summary>
        public byte[] GetHeatCircleActiveKcnet(int roomIndex)
        {
            // Active Kcnet bytes from the cached block.
            return ParseTcpPacket.GetRoomActivekcnet(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni aktivni kcnetu
        /// </summary>
        public void SetHeatCircleActiveKcnet(int roomIndex, byte idKcnet, byte coolKc)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the current maximum offset byte and writes it with the new Kcnet id and
	        // cooling value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomOffsetmax(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte offsetMax = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetActivekcnet(roomIndex, idKcnet, offsetMax, coolKc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani typu topeni
        ///     0: Standartni
        ///     1: Optimalizace
        ///     2: Predpoved
        /// </summary>
        public byte GetHeatCircleTypeHeating(int roomIndex)
        {
            // Heating type from the cached room block.
            return ParseTcpPacket.GetRoomTypeheating(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni typu topeni
        ///     0: Standartni
        ///     1: Optimalizace
        ///     2: Predpoved
        /// </summary>
        public void SetHeatCircleTypeHeating(int roomIndex, int type)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the active register's second byte, then the heating-type register's first
	        // byte, and sends both with the new type.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomActive(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte isActive = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomTypeheating(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte typeHeating = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetTypeheating(roomIndex, type, isActive, typeHeating));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zacatku tydne
        /// </summary>
        public byte GetHeatCircleBeginWeek(int roomIndex)
        {
            // Start-of-week value from the cache.
            return ParseTcpPacket.GetRoomBeginweek(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni zacatku tydne
        /// </summary>
        public void SetHeatCircleBeginWeek(int roomIndex, int beginWeek)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the room's last-mode register as the companion for the
	        // start-of-week write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomGetLastMode(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte mode = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetBeginweek(roomIndex, beginWeek, mode));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani korekce
        /// </summary>
        public float GetHeatCircleCorrection(int roomIndex)
        {
            // Correction parsed from the cached room block.
            return ParseTcpPacket.GetRoomCorrection(_wholeCircle);
        }

        /// <summary>
        ///     Ziskani korekce
        /// </summary>
        /// <param name="roomIndex"></param>
        /// <param name="separate"> false bude znamenat + u zaporne korekce</param>
        public float GetHeatCircleCorrection(int roomIndex,bool separate)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads only the correction register rather than the whole room block; separate is not
	        // consulted.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomCorrection(roomIndex));
            _ew.WaitOne(ThreadDelay);
            //nechtene nastaveni velikosti pole
            var temp = new byte[50];
            // The parser is handed a zeroed buffer shaped like a 50-byte room block with only its
            // last byte filled, taken from the second reply byte. An empty reply throws
            // IndexOutOfRangeException here.
            temp[49] = _answerData[1];
            return ParseTcpPacket.GetRoomCorrection(temp);
        }
        /// <summary>
        ///     Nastaveni korekce
        /// </summary>
        public void SetHeatCircleCorrection(int roomIndex, float correction)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the group-membership register next to the new correction;
	        // SetHeatCircleBelongsToGroup reads the correction register in turn.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomBelongsToGroup(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte belongsToGroup = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetCorrection(roomIndex, correction, belongsToGroup));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani priznaku zda je pouzit golem
        /// </summary>
        public byte GetHeatCircleWindowLookup(int roomIndex)
        {
            // Window lookup from the cached room block.
            return ParseTcpPacket.GetRoomWindowlookup(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni priznaku zda je pouzit golem
        /// </summary>
        public void SetHeatCircleWindowLookup(int roomIndex, int window)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the low-window-temperature register for the window write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomLowwindowtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte lowWindow = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetWindowlookup(roomIndex, window, lowWindow));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani vystupu kc cyklu
        /// </summary>
        public byte GetHeatCircleOutputLookup(int roomIndex)
        {
            // Output lookup from the cache.
            return ParseTcpPacket.GetRoomOutputlookup(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni vystupu kc cyklu
        /// </summary>
        public void SetHeatCircleOutputLookup(int roomIndex, int output)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Same pattern as SetHeatCirclePwm: the whole room block is read so the current PWM
	        // flag and virtual circle can go into the packet.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeCircle(roomIndex));
            _ew.WaitOne(ThreadDelay);

            var tempAnswer = _answerData;
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        int virtualCircle = ParseTcpPacket.GetRoomVirtualcircle(tempAnswer);

            byte vc;

            if (virtualCircle == -1)
            {
                vc = 0xFF; // byte.MaxValue;
            }
            else
            {
                vc = (byte)virtualCircle;
            }

            // The -1 → 0xFF mapping is applied above, and the current PWM flag comes from the
            // saved block.
            _mBmaster.WritePacket(PrepareTcpPacket.RoomSetOutputlookup(roomIndex, output,ParseTcpPacket.GetRoomPwm(tempAnswer), vc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani virtualniho okruhu
        /// </summary>
        public int GetHeatCircleVirtualCircle(int roomIndex)
        {
            // Virtual circle from _wholeCircle.
            return ParseTcpPacket.GetRoomVirtualcircle(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni virtualniho okruhu
        /// </summary>
        public void SetHeatCircleVirtualCircle(int roomIndex, int virtualCircle)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the whole room block again; the reference is kept before _answerData is reset.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeCircle(roomIndex));
            _ew.WaitOne(ThreadDelay);
            var tempAnswer = _answerData;
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Here virtualCircle goes to the packet builder as the int given, with the current
	        // output lookup and PWM flag.
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetVirtualcircle(roomIndex, virtualCircle, ParseTcpPacket.GetRoomOutputlookup(tempAnswer), ParseTcpPacket.GetRoomPwm(tempAnswer)));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani pouziti karty
        /// </summary>
        public byte GetHeatCircleInputcardLookup(int roomIndex)
        {
            // Card lookup from the cached block.
            return ParseTcpPacket.GetRoomInputcardlookup(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni pouziti karty
        /// </summary>
        public void SetHeatCircleInputcardLookup(int roomIndex, int card)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the low-card-temperature register for the card-lookup
	        // write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomLowinputcardtemp(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte lowCard = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetInputcardlookup(roomIndex, card, lowCard));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani minimlaniho teploty otevreneho okna
        /// </summary>
        public int GetHeatCircleLowWindowTemp(int roomIndex)
        {
            // Open-window minimum from the cache.
            return ParseTcpPacket.GetRoomLowwindowtemp(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni minimlaniho teploty otevreneho okna
        /// </summary>
        public void SetHeatCircleLowWindowTemp(int roomIndex, int temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The first byte of the window-lookup register is the companion value;
	        // SetHeatCircleWindowLookup reads this register's partner.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomWindowlookup(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte window = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetLowwindowtemp(roomIndex, temp, window));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani minimalni teploty karty
        /// </summary>
        public int GetHeatCircleLowInputcardTemp(int roomIndex)
        {
            // Card minimum temperature from the cached block.
            return ParseTcpPacket.GetRoomLowinputcardtemp(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni minimalni teploty karty
        /// </summary>
        public void SetHeatCircleLowInputcardTemp(int roomIndex, int temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the card-lookup register next to the new temperature.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomInputcardlookup(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte card = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetLowinputcardtemp(roomIndex, temp, card));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani 1-8 casu - bude vraceno 7 casu
        /// </summary>
        public int[] GetHeatCircleFirstEightModes(int roomIndex)
        {
            // Schedule slots 1 to 8 parsed from the cached room block.
            return ParseTcpPacket.RoomGetFirstEightModes(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni 1-8 casu - bude posilane 7 casu
        /// </summary>
        public void SetHeatCircleFirstEightModes(int roomIndex, int[] modes)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes the first group of slots with no companion read.
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetFirstEightModes(roomIndex, modes));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani 9-16 casu - bude vraceno 7 casu
        /// </summary>
        public int[] GetHeatCircleSecondEightModes(int roomIndex)
        {
            // Schedule slots 9 to 16 from the cache.
            return ParseTcpPacket.RoomGetSecondEightModes(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni 9-16 casu - bude posilane 7 casu
        /// </summary>
        public void SetHeatCircleSecondEightModes(int roomIndex, int[] modes)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Direct write of the second group of slots.
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetSecondEightModes(roomIndex, modes));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani 17-21 - bude vraceno 4 casu
        /// </summary>
        public int[] GetHeatCircleLastFiveModes(int roomIndex)
        {
            // Final slots parsed from _wholeCircle.
            return ParseTcpPacket.RoomGetLastFiveModes(_wholeCircle);
        }

        /// <summary>
        ///     Nastaveni 17-21 - bude posilane 4 casu
        /// </summary>
        public void SetHeatCircleLastFiveModes(int roomIndex, int[] modes)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The last slots share a register with the start of week, so its second byte is read
	        // and sent with the modes.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomBeginweek(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte beginWeek = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetLastFiveModes(roomIndex, modes, beginWeek));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///  Ziskat, ke ktere grupě je místnost přiřazena
        /// </summary>
        public int GetHeatCircleBelongsToGroup(int roomIndex)
        {
            // Group membership from the cached room block.
            return ParseTcpPacket.GetRoomBelongsToGroup(_wholeCircle);
        }

        /// <summary>
        ///   Nastavit, ke které grupě je místnost přiřazena
        /// </summary>
        public void SetHeatCircleBelongsToGroup(int roomIndex, int groupIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the correction register as the companion for the group
	        // write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RoomCorrection(roomIndex));
            _ew.WaitOne(ThreadDelay);

            byte lowRoomCorrection = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RoomSetBelongsToGroup(roomIndex, groupIndex, lowRoomCorrection));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region Mode

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeMode(int modeIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the full schedule block for one mode.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeMode(modeIndex));
            _ew.WaitOne(ThreadDelay);

            // A mode block must be exactly 46 bytes to be accepted.
            if (_answerData.Length != 46)
            {
                if (_numberOfTrialsMode < MaximumNumberOfTrials)
                {
                    _numberOfTrialsMode++;
                    GetWholeMode(modeIndex);
                }
                else
                {
                    _numberOfTrialsMode = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsMode = 0;
            }

            _wholeMode = _answerData;
        }

        /// <summary>
        /// Writes the name and all eight time/temperature pairs in one packet.
        /// </summary>
        public void SetWholeMode(int modeIndex, string name, string time0, string temp0, string time1, string temp1,
            string time2, string temp2, string time3, string temp3, string time4, string temp4, string time5,
            string temp5, string time6, string temp6, string time7, string temp7)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeMode(modeIndex, name, time0, temp0, time1, temp1, time2, temp2,
                time3, temp3, time4, temp4, time5, temp5, time6, temp6, time7, temp7));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani nazvu
        /// </summary>
        public string GetHeatModeTitle(int modeIndex)
        {
            // The only mode getter that reads from the unit; the time and temperature getters
            // parse what it leaves in _wholeMode.
            GetWholeMode(modeIndex);

            return ParseTcpPacket.GetModeTitle(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni nazvu
        /// </summary>
        public void SetHeatModeTitle(int modeIndex, string modeName)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Title write for the given mode; the cache is not updated.
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTitle(modeIndex, modeName));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani casu 1
        /// </summary>
        public string GetHeatModeTime0(int modeIndex)
        {
            // modeIndex is not used; the value comes from the mode GetHeatModeTitle loaded last.
            return ParseTcpPacket.GetModeTime0(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni casu 1
        /// </summary>
        public void SetHeatModeTime0(int modeIndex, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes one time slot directly.
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTime0(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani casu 2
        /// </summary>
        public string GetHeatModeTime1(int modeIndex)
        {
            // Second time slot from the cached mode block.
            return ParseTcpPacket.GetModeTime1(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni casu 2
        /// </summary>
        public void SetHeatModeTime1(int modeIndex, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTime1(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani casu 3
        /// </summary>
        public string GetHeatModeTime2(int modeIndex)
        {
            // Time slot parsed from _wholeMode.
            return ParseTcpPacket.GetModeTime2(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni casu 3
        /// </summary>
        public void SetHeatModeTime2(int modeIndex, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTime2(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani casu 4
        /// </summary>
        public string GetHeatModeTime3(int modeIndex)
        {
            // Cache-only parse.
            return ParseTcpPacket.GetModeTime3(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni casu 4
        /// </summary>
        public void SetHeatModeTime3(int modeIndex, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTime3(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani casu 5
        /// </summary>
        public string GetHeatModeTime4(int modeIndex)
        {
            // Reads from the last loaded mode block.
            return ParseTcpPacket.GetModeTime4(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni casu 5
        /// </summary>
        public void SetHeatModeTime4(int modeIndex, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTime4(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani casu 6
        /// </summary>
        public string GetHeatModeTime5(int modeIndex)
        {
            // Time slot from the cache.
            return ParseTcpPacket.GetModeTime5(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni casu 6
        /// </summary>
        public void SetHeatModeTime5(int modeIndex, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTime5(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani casu 7
        /// </summary>
        public string GetHeatModeTime6(int modeIndex)
        {
            // Time slot from _wholeMode.
            return ParseTcpPacket.GetModeTime6(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni casu 7
        /// </summary>
        public void SetHeatModeTime6(int modeIndex, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTime6(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani casu 8
        /// </summary>
        public string GetHeatModeTime7(int modeIndex)
        {
            // Last time slot from the cached block.
            return ParseTcpPacket.GetModeTime7(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni casu 8
        /// </summary>
        public void SetHeatModeTime7(int modeIndex, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTime7(modeIndex, time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty 1
        /// </summary>
        public string GetHeatModeTemp0(int modeIndex)
        {
            // Temperature slot from the cached mode block, kept as a string.
            return ParseTcpPacket.GetModeTemp0(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni teploty 1
        /// </summary>
        public void SetHeatModeTemp0(int modeIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTemp0(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty 2
        /// </summary>
        public string GetHeatModeTemp1(int modeIndex)
        {
            // Cache-only parse of a temperature slot.
            return ParseTcpPacket.GetModeTemp1(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni teploty 2
        /// </summary>
        public void SetHeatModeTemp1(int modeIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTemp1(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty 3
        /// </summary>
        public string GetHeatModeTemp2(int modeIndex)
        {
            // Reads _wholeMode; no request.
            return ParseTcpPacket.GetModeTemp2(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni teploty 3
        /// </summary>
        public void SetHeatModeTemp2(int modeIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTemp2(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty 4
        /// </summary>
        public string GetHeatModeTemp3(int modeIndex)
        {
            // Temperature slot from the last loaded mode.
            return ParseTcpPacket.GetModeTemp3(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni teploty 4
        /// </summary>
        public void SetHeatModeTemp3(int modeIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTemp3(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty 5
        /// </summary>
        public string GetHeatModeTemp4(int modeIndex)
        {
            // Temperature from the cache.
            return ParseTcpPacket.GetModeTemp4(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni teploty 5
        /// </summary>
        public void SetHeatModeTemp4(int modeIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTemp4(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty 6
        /// </summary>
        public string GetHeatModeTemp5(int modeIndex)
        {
            // Temperature slot from _wholeMode.
            return ParseTcpPacket.GetModeTemp5(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni teploty 6
        /// </summary>
        public void SetHeatModeTemp5(int modeIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTemp5(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty 7
        /// </summary>
        public string GetHeatModeTemp6(int modeIndex)
        {
            // Cache-only parse.
            return ParseTcpPacket.GetModeTemp6(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni teploty 7
        /// </summary>
        public void SetHeatModeTemp6(int modeIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTemp6(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani teploty 8
        /// </summary>
        public string GetHeatModeTemp7(int modeIndex)
        {
            // Last temperature slot from the cached mode block.
            return ParseTcpPacket.GetModeTemp7(_wholeMode);
        }

        /// <summary>
        ///     Nastaveni teploty 8
        /// </summary>
        public void SetHeatModeTemp7(int modeIndex, string temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.ModeSetTemp7(modeIndex, temp));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        /// <summary>
        ///     Ziskani casu jendotky
        /// </summary>
        public DateTime GetUnitDateTime()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The date and time are read directly and not cached.
	        _mBmaster.ReadPacket(PrepareTcpPacket.UnitDateTime());
            _ew.WaitOne(ThreadDelay);

            // The recursive call's return value is dropped; this frame then parses _answerData,
            // which the successful retry left filled.
            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsDateTime < MaximumNumberOfTrials)
                {
                    _numberOfTrialsDateTime++;
                    GetUnitDateTime();
                }
                else
                {
                    _numberOfTrialsDateTime = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsDateTime = 0;
            }

            return ParseTcpPacket.GetUnitDateTime(_answerData);            
        }

        /// <summary>
        ///     Nastaveni casu jendotky
        /// </summary>
        public void SetUnitDateTime(string date, string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Date and time strings go into one write packet; the reply is not checked.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetUnitDateTime(date, time));
            _ew.WaitOne(ThreadDelay);
        }

        #region Group

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeGroup(int groupIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the whole block for one group.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeGroup(groupIndex));
            _ew.WaitOne(ThreadDelay);

            // Any non-empty group reply is accepted.
            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsGroup < MaximumNumberOfTrials)
                {
                    _numberOfTrialsGroup++;
                    GetWholeGroup(groupIndex);
                }
                else
                {
                    _numberOfTrialsGroup = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsGroup = 0;
            }

            // Cached for the GetHeatGroup* getters, which ignore their groupIndex.
            _wholeGroup = _answerData;
        }

        /// <summary>
        /// Writes every group field, the circle membership array included, in one packet.
        /// </summary>
        public void SetWholeGroup(int groupIndex, string name, bool activeLow, bool heatSeason, int typeHeating, bool isActive,
            float offset, byte coolkc, byte kcnet, int output, bool pwm, int window, int windowTemp, int card, int cardLowTemp, 
            int cardTemp, int floorTemp, int[] modes, int beginWeek, bool[] circles)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeGroup(groupIndex,name, activeLow, heatSeason, typeHeating, isActive,
                offset, coolkc, kcnet, output, pwm, window,windowTemp, card, cardLowTemp, cardTemp, floorTemp, modes, beginWeek, circles));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani nazvu
        /// </summary>
        public string GetHeatGroupTitle(int groupIndex)
        {
            // The only group getter that sends a request; call it before the cached ones.
            GetWholeGroup(groupIndex);

            return ParseTcpPacket.GetGroupTitle(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni nazvu
        /// </summary>
        public void SetHeatGroupTitle(int groupIndex, string name)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Title write for the group alone.
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetTitle(groupIndex, name));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani aktivity
        /// </summary>
        public bool GetHeatGroupFlagActive(int groupIndex)
        {
            // Active flag from the cached group block.
            return ParseTcpPacket.GetGroupActive(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni aktivity
        /// </summary>
        public void SetHeatGroupFlagActive(int groupIndex, bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the group's ActiveLow register as the companion value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupActivelow(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte isActiveLow = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetActive(groupIndex, status, isActiveLow));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani priznaku ActiveLow
        /// </summary>
        public bool GetHeatGroupFlagActiveLow(int groupIndex)
        {
            // ActiveLow parsed from _wholeGroup.
            return ParseTcpPacket.GetGroupActivelow(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni priznaku ActiveLow
        /// </summary>
        public void SetHeatGroupFlagActiveLow(int groupIndex, bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Two reads precede the write: the active register's second byte, then the ActiveLow
	        // register's first byte.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupActive(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte isActive = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupActivelow(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte isActiveLow = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetActivelow(groupIndex, status, isActive, isActiveLow));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani priznaku  – Stav topene Sezony
        /// </summary>
        public bool GetHeatGroupFlagHeatSeason(int groupIndex)
        {
            // Heat-season flag from the cache.
            return ParseTcpPacket.GetGroupHeatseason(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni priznaku  – Stav topene Sezony
        /// </summary>
        public void SetHeatGroupFlagHeatSeason(int groupIndex, bool status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the active register's second byte, then the heat-season register's first byte,
	        // and sends both with the new status.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupActive(groupIndex));
            _ew.WaitOne(ThreadDelay);
            byte isActive = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupHeatseason(groupIndex));
            _ew.WaitOne(ThreadDelay);
            byte isHeatSeason = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetHeatseason(groupIndex, status,
                                                                      isActive, isHeatSeason));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani velikosti posunu, maximalni velikosti
        /// </summary>
        public float GetGroupMaxOffset(int groupIndex)
        {
            // Offset maximum returned as a float for groups.
            return ParseTcpPacket.GetGroupOffsetmax(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni velikosti posunu, maximalni velikosti
        /// </summary>
        public void SetGroupMaxOffset(int groupIndex, float offset)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the group's active-Kcnet register for the offset write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupActivekcnet(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte kcNetCoolKc = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetOffsetmax(groupIndex, offset, kcNetCoolKc));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani typu aktivni kcnetu
        /// </summary>
        public byte GetHeatGroupActiveKcnet(int groupIndex)
        {
            // Active Kcnet from the cached group block.
            return ParseTcpPacket.GetGroupActivekcnet(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni typu aktivni kcnetu
        /// </summary>
        public void SetHeatGroupActiveKcnet(int groupIndex, byte idKcnet)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The current offset maximum byte is written back with the new Kcnet id.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupOffsetmax(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte offsetMax = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetActivekcnet(groupIndex, idKcnet, offsetMax));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani typu topeni
        /// </summary>
        public byte GetHeatGroupTypeHeating(int groupIndex)
        {
            // Heating type from _wholeGroup.
            return ParseTcpPacket.GetGroupTypeheating(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni typu topeni
        /// </summary>
        public void SetHeatGroupTypeHeating(int groupIndex, int type)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Takes the active register's second byte and the heating-type register's first byte
	        // before writing.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupActive(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte isActive = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupTypeheating(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte typeHeating = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetTypeheating(groupIndex, type, isActive, typeHeating));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zacatku tydne
        /// </summary>
        public byte GetHeatGroupBeginWeek(int groupIndex)
        {
            // Start of week from the cache.
            return ParseTcpPacket.GetGroupBeginweek(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni zacatku tydne
        /// </summary>
        public void SetHeatGroupBeginWeek(int groupIndex, int beginWeek)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the group's last-five-modes register and keeps its fifth byte, which the
	        // start-of-week packet carries. A reply shorter than five bytes throws
	        // IndexOutOfRangeException.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupGetLastFiveModes(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte lastMode = _answerData[4];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetBeginweek(groupIndex, beginWeek, lastMode));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani priznaku zda je pouzit golem
        /// </summary>
        public byte GetHeatGroupWindowLookup(int groupIndex)
        {
            // Window lookup from the cached group block.
            return ParseTcpPacket.GetGroupWindowlookup(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni priznaku zda je pouzit golem
        /// </summary>
        public void SetHeatGroupWindowLookup(int groupIndex, int window)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the low-window register next to the new window value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupLowwindowtemp(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte lowWindow = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetWindowlookup(groupIndex, window, lowWindow));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani vystupu kc cyklu
        /// </summary>
        public byte GetHeatGroupOutputLookup(int groupIndex)
        {
            // Output lookup from _wholeGroup.
            return ParseTcpPacket.GetGroupOutputlookup(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni vystupu kc cyklu
        /// </summary>
        public void SetHeatGroupOutputLookup(int groupIndex, int output)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // For groups the output lookup's companion is the first byte of the start-of-week
	        // register.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupBeginweek(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte beginWeek = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetOutputlookup(groupIndex, output, beginWeek));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani pouziti karty
        /// </summary>
        public byte GetHeatGroupInputcardLookup(int groupIndex)
        {
            // Card lookup from the cache.
            return ParseTcpPacket.GetGroupInputcardlookup(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni pouziti karty
        /// </summary>
        public void SetHeatGroupInputcardLookup(int groupIndex, int card)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the low-card-temperature register.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupLowinputcardtemp(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte lowCard = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetInputcardlookup(groupIndex, card, lowCard));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani minimlaniho teploty otevreneho okna
        /// </summary>
        public int GetHeatGroupLowWindowTemp(int groupIndex)
        {
            // Open-window minimum from the group cache.
            return ParseTcpPacket.GetGroupLowwindowtemp(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni minimlaniho teploty otevreneho okna
        /// </summary>
        public void SetHeatGroupLowWindowTemp(int groupIndex, int temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The first byte of the window-lookup register goes with the new temperature.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupWindowlookup(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte window = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetLowwindowtemp(groupIndex, temp, window));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani minimalni teploty karty
        /// </summary>
        public int GetHeatGroupLowInputcardTemp(int groupIndex)
        {
            // Card minimum from _wholeGroup.
            return ParseTcpPacket.GetGroupLowinputcardtemp(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni minimalni teploty karty
        /// </summary>
        public void SetHeatGroupLowInputcardTemp(int groupIndex, int temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the card-lookup register for the write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupInputcardlookup(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte card = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetLowinputcardtemp(groupIndex, temp, card));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani 1-8 casu - bude vraceno 7 casu
        /// </summary>
        public int[] GetHeatGroupFirstEightModes(int groupIndex)
        {
            // First group of schedule slots from the cache.
            return ParseTcpPacket.GroupGetFirstEightModes(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni 1-8 casu - bude posilane 7 casu
        /// </summary>
        public void SetHeatGroupFirstEightModes(int groupIndex, int[] modes)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes those slots with no read first.
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetFirstEightModes(groupIndex, modes));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani 9-16 casu - bude vraceno 7 casu
        /// </summary>
        public int[] GetHeatGroupSecondEightModes(int groupIndex)
        {
            // Second group of slots from the cache.
            return ParseTcpPacket.GroupGetSecondEightModes(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni 9-16 casu - bude posilane 7 casu
        /// </summary>
        public void SetHeatGroupSecondEightModes(int groupIndex, int[] modes)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Direct write of the second slot group.
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetSecondEightModes(groupIndex, modes));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani 17-21 - bude vraceno 4 casu
        /// </summary>
        public int[] GetHeatGroupLastFiveModes(int groupIndex)
        {
            // Final slots from the cached group block.
            return ParseTcpPacket.GroupGetLastFiveModes(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni 17-21 - bude posilane 4 casu
        /// </summary>
        public void SetHeatGroupLastFiveModes(int groupIndex, int[] modes)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Takes the second byte of the start-of-week register, where the last slots share
	        // space.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GroupBeginweek(groupIndex));
            _ew.WaitOne(ThreadDelay);

            byte beginWeek = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetLastFiveModes(groupIndex, modes, beginWeek));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani okruhu
        /// </summary>
        public bool[] GetHeatGroupCircles(int groupIndex)
        {
            // Circle membership flags from the cached group block.
            return ParseTcpPacket.GroupGetCircles(_wholeGroup);
        }

        /// <summary>
        ///     Nastaveni okruhu
        /// </summary>
        public void SetHeatGroupCircles(int groupIndex, bool[] circles)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Sends the whole membership array in one write.
	        _mBmaster.WritePacket(PrepareTcpPacket.GroupSetCircles(groupIndex, circles));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region Wtr

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeWtr()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The module's data comes in two reads, a low and a high part. The first four bytes of
	        // each are packed into one 8-byte buffer for the parsers.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeLowWtr());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsWtr < MaximumNumberOfTrials)
                {
                    _numberOfTrialsWtr++;
                    GetWholeWtr();
                    // Returning right after the retry stops the outer frames from repeating the
                    // high-part read and rewriting _wholeWtr.
                    return;
                }
                else
                {
                    _numberOfTrialsWtr = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsWtr = 0;
            }

            // Needs at least four bytes in the low reply; a non-empty reply shorter than that
            // throws IndexOutOfRangeException here.
            _wholeWtr = new byte[8];
            _wholeWtr[0] = _answerData[0];
            _wholeWtr[1] = _answerData[1];
            _wholeWtr[2] = _answerData[2];
            _wholeWtr[3] = _answerData[3];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The high part is read once, with no retry. An empty or short reply throws
	        // IndexOutOfRangeException on the first copy below, leaving _wholeWtr with only its
	        // low half filled.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeHighWtr());
            _ew.WaitOne(ThreadDelay);

            _wholeWtr[4] = _answerData[0];
            _wholeWtr[5] = _answerData[1];
            _wholeWtr[6] = _answerData[2];
            _wholeWtr[7] = _answerData[3];
        }

        /// <summary>
        ///     Ziskat aktivitu
        /// </summary>
        public bool GetModuleWtr01Active()
        {
            // Loads both parts, so the other GetModuleWtr01* getters depend on this call having
            // run.
            GetWholeWtr();
            return ParseTcpPacket.GetWtrActive(_wholeWtr);
        }

        /// <summary>
        ///     Nastavit aktivitu
        /// </summary>
        public void SetModuleWtr01Active(bool active)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the mode register as the companion for the active flag.
	        _mBmaster.ReadPacket(PrepareTcpPacket.WtrMode());
            _ew.WaitOne(ThreadDelay);

            byte isMod = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.WtrSetActive(active, isMod));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskat mod modulu
        /// </summary>
        public int GetModuleWtr01Mode()
        {
            // Mode from the cached 8-byte buffer.
            return ParseTcpPacket.GetWtrMode(_wholeWtr);
        }

        /// <summary>
        ///     Nastavit mod modulu
        /// </summary>
        public void SetModuleWtr01Mode(int mode)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The active register's first byte goes ahead of the new mode in the packet call.
	        _mBmaster.ReadPacket(PrepareTcpPacket.WtrActive());
            _ew.WaitOne(ThreadDelay);

            byte isActive = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.WtrSetMode(isActive, mode));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskat korekci
        /// </summary>
        public float GetModuleWtr01Correction()
        {
            // Correction parsed from _wholeWtr.
            return ParseTcpPacket.GetWtrCorrection(_wholeWtr);
        }

        /// <summary>
        ///     Nastavit korekci
        /// </summary>
        public void SetModuleWtr01Correction(float correction)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Correction write with no companion read.
	        _mBmaster.WritePacket(PrepareTcpPacket.WtrSetCorrection(correction));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskat teplotu
        /// </summary>
        public float GetModuleWtr01Temp()
        {
            // Temperature from the cached buffer.
            return ParseTcpPacket.GetWtrTemp(_wholeWtr);
        }

        /// <summary>
        ///     Nastavit teplotu
        /// </summary>
        public void SetModuleWtr01Temp(float temp)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Direct temperature write.
	        _mBmaster.WritePacket(PrepareTcpPacket.WtrSetTemp(temp));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskat validaci aktuality dat
        /// </summary>
        public bool GetModuleWtr01Validity()
        {
            // Validity flag from the cache.
            return ParseTcpPacket.GetWtrValidity(_wholeWtr);
        }

        /// <summary>
        ///     Ziskat zda dany modul otapi
        /// </summary>
        public bool GetModuleWtr01Heating()
        {
            // Heating flag from _wholeWtr.
            return ParseTcpPacket.GetWtrHeating(_wholeWtr);
        }

        #endregion

        #region Kcnet

        private void GetWholeKcnet(int kcnetIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the block for one Kcnet module.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeKcNet(kcnetIndex));
            _ew.WaitOne(ThreadDelay);

            // Any non-empty reply is accepted.
            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsKcnet < MaximumNumberOfTrials)
                {
                    _numberOfTrialsKcnet++;
                    GetWholeKcnet(kcnetIndex);
                }
                else
                {
                    _numberOfTrialsKcnet = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsKcnet = 0;
            }

            _wholeKcnet = _answerData;
        }

        public byte GetModuleKcnetStatus(int kcnetIndex)
        {
            // Each of the two Kcnet getters reloads the block, so each one costs a request.
            GetWholeKcnet(kcnetIndex);

            return ParseTcpPacket.GetKcNetStatus(_wholeKcnet);
        }

        public void SetModuleKcnetStatus(int kcnetIndex, byte status)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the first byte of the requirement register and passes it ahead of the new
	        // status.
	        _mBmaster.ReadPacket(PrepareTcpPacket.KcNetRequirement(kcnetIndex));
            _ew.WaitOne(ThreadDelay);

            byte isRequirement = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.KcNetSetStatus(kcnetIndex, isRequirement, status));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani aktulanosti dat
        /// </summary>
        public byte GetModuleKcnetValidation(int kcnetIndex)
        {
            // Reloads the block like GetModuleKcnetStatus before parsing the validation byte.
            GetWholeKcnet(kcnetIndex);

            return ParseTcpPacket.GetKcNetValidation(_wholeKcnet);
        }

        #endregion

        #region HDO

        /// <summary>
        ///     Ziskat stav
        /// </summary>
        public byte GetModuleHdoState()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The HDO state is read directly and not cached.
	        _mBmaster.ReadPacket(PrepareTcpPacket.HdoState());
            _ew.WaitOne(ThreadDelay);

            // The recursive call's result is dropped; this frame parses _answerData as the
            // successful retry left it.
            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsHdo < MaximumNumberOfTrials)
                {
                    _numberOfTrialsHdo++;
                    GetModuleHdoState();
                }
                else
                {
                    _numberOfTrialsHdo = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsHdo = 0;
            }

            return ParseTcpPacket.GetHdoState(_answerData);
        }

        /// <summary>
        ///     Nastavit stav
        /// </summary>
        public void SetModuleHdoState(byte state)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Takes the third byte of the whole-unit block, the same read GetWholeRsUnit uses, as
	        // the companion value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeUnit());
            _ew.WaitOne(ThreadDelay);

            byte isHdoMode = _answerData[2];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The companion byte goes ahead of the new state in the packet call.
	        _mBmaster.WritePacket(PrepareTcpPacket.HdoSetState(isHdoMode, state));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region WebLogin

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeWebLogin()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the name and password block together.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeWebLogin());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsWebLogin < MaximumNumberOfTrials)
                {
                    _numberOfTrialsWebLogin++;
                    GetWholeWebLogin();
                }
                else
                {
                    _numberOfTrialsWebLogin = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsWebLogin = 0;
            }

            _wholeWebLogin = _answerData;
        }

        /// <summary>
        ///     Ziskani jmena
        /// </summary>
        public string GetWebLoginName()
        {
            // Loads the block; GetWebLoginPassword parses the same cache without a request.
            GetWholeWebLogin();

            return ParseTcpPacket.GetWebLogin(_wholeWebLogin);
        }

        /// <summary>
        ///     Nastaveni jmena
        /// </summary>
        public void SetWebLoginName(string name)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Name write with no companion read.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWebLogin(name));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani hesla
        /// </summary>
        public string GetWebLoginPassword()
        {
            // Cache-only parse of the password.
            return ParseTcpPacket.GetWebPassword(_wholeWebLogin);
        }

        /// <summary>
        ///     Nastaveni hesla
        /// </summary>
        public void SetWebLoginPassword(string password)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Password write; the reply is not checked.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWebPassword(password));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani jmena
        /// </summary>
        public string GetWebLoginNameShiftXor()
        {
            // Reloads the same block as GetWebLoginName, then decodes it with the ShiftXor parser.
            GetWholeWebLogin();

            return ParseTcpPacket.GetWebLoginShiftXor(_wholeWebLogin);
        }

        /// <summary>
        ///     Nastaveni jmena
        /// </summary>
        public void SetWebLoginNameShiftXor(string name)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Name write encoded by the ShiftXor packet builder.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWebLoginShiftXor(name));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani hesla
        /// </summary>
        public string GetWebLoginPasswordShiftXor()
        {
            // Password parsed from the cache with the ShiftXor decoder.
            return ParseTcpPacket.GetWebPasswordShiftXor(_wholeWebLogin);
        }

        /// <summary>
        ///     Nastaveni hesla
        /// </summary>
        public void SetWebLoginPasswordShiftXor(string password)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Password write through the ShiftXor builder.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWebPasswordShiftXor(password));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region Servis I

        #region Mac

        /// <summary>
        ///     Ziskani Mac adresy
        /// </summary>
        public string GetMacAddress()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // MAC address is read directly with its own retry counter.
	        _mBmaster.ReadPacket(PrepareTcpPacket.MacAddress());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsMac < MaximumNumberOfTrials)
                {
                    _numberOfTrialsMac++;
                    GetMacAddress();
                }
                else
                {
                    _numberOfTrialsMac = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsMac = 0;
            }

            // This frame parses _answerData as left by the successful retry, if any.
            return ParseTcpPacket.GetMacAddress(_answerData);
        }

        /// <summary>
        ///     Nastaveni Mac adresy
        /// </summary>
        public void SetMacAddress(string mac)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // MAC write with no check of the reply.
	        _mBmaster.WritePacket(PrepareTcpPacket.MacSetAddress(mac));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion        

        #region EEPROM

        /// <summary>
        ///     Ziskani velikosti eepromu
        /// </summary>
        public byte GetEepromSize()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Uses the shared service counter _numberOfTrialsServis1.
	        _mBmaster.ReadPacket(PrepareTcpPacket.EepromSize());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsServis1 < MaximumNumberOfTrials)
                {
                    _numberOfTrialsServis1++;
                    GetEepromSize();
                }
                else
                {
                    _numberOfTrialsServis1 = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsServis1 = 0;
            }

            // Parses _answerData as left by the successful attempt.
            return ParseTcpPacket.GetEepromSize(_answerData);
        }

        #endregion

        #region Global Kc

        /// <summary>
        ///     Ziskat topnou sezonu
        /// </summary>
        public bool GetGlobalHeatKc()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Heating and cooling flags come from the same GlobalKc read.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GlobalKc());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsServis1 < MaximumNumberOfTrials)
                {
                    _numberOfTrialsServis1++;
                    GetGlobalHeatKc();
                }
                else
                {
                    _numberOfTrialsServis1 = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsServis1 = 0;
            }

            // Parsed directly from the reply, with no cache.
            return ParseTcpPacket.GetGlobalHeatKc(_answerData);
        }

        /// <summary>
        ///     Ziskat chladnou sezonu
        /// </summary>
        public bool GetGlobalCoolKc()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Sends the same GlobalKc read as GetGlobalHeatKc, so reading both flags costs two
	        // requests.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GlobalKc());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsServis1 < MaximumNumberOfTrials)
                {
                    _numberOfTrialsServis1++;
                    GetGlobalCoolKc();
                }
                else
                {
                    _numberOfTrialsServis1 = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsServis1 = 0;
            }

            return ParseTcpPacket.GetGlobalCoolKc(_answerData);
        }

        /// <summary>
        ///     Nastavit topne sezony
        /// </summary>
        public void SetGlobalKc(bool heat, bool cool)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The EEPROM size register's first byte is the companion value sent with both season
	        // flags.
	        _mBmaster.ReadPacket(PrepareTcpPacket.EepromSize());
            _ew.WaitOne(ThreadDelay);

            byte eeprom = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetGlobalKc(eeprom, heat, cool));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion        

        #region show Groups

        /// <summary>
        ///     Ziskat status
        /// </summary>
        public bool GetShowGroups()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the show-groups register, retrying through the shared service counter.
	        _mBmaster.ReadPacket(PrepareTcpPacket.ShowGroup());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsServis1 < MaximumNumberOfTrials)
                {
                    _numberOfTrialsServis1++;
                    GetShowGroups();
                }
                else
                {
                    _numberOfTrialsServis1 = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsServis1 = 0;
            }

            return ParseTcpPacket.GetShowGroup(_answerData);
        }

        /// <summary>
        ///     Nastavit status
        /// </summary>
        public void SetShowGroups(bool showGroups)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the HC-output register as the companion for the show-groups
	        // write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.HcOutputTypeTogether());
            _ew.WaitOne(ThreadDelay);

            byte hcOutputOnlyIfGroupwise = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetShowGroup(showGroups, hcOutputOnlyIfGroupwise));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region HC Output

        /// <summary>
        ///     Ziskat status
        /// </summary>
        public bool GetHcOutputTypeTogether()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Same shared counter as the other service reads.
	        _mBmaster.ReadPacket(PrepareTcpPacket.HcOutputTypeTogether());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsServis1 < MaximumNumberOfTrials)
                {
                    _numberOfTrialsServis1++;
                    GetHcOutputTypeTogether();
                }
                else
                {
                    _numberOfTrialsServis1 = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsServis1 = 0;
            }

            return ParseTcpPacket.GetHcOutputTypeTogether(_answerData);
        }

        /// <summary>
        ///     Nastavit status
        /// </summary>
        public void SetHcOutputTypeTogether(bool outputTypeTogether)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The counterpart of SetShowGroups: keeps the first byte of the show-groups register.
	        _mBmaster.ReadPacket(PrepareTcpPacket.ShowGroup());
            _ew.WaitOne(ThreadDelay);

            byte showGroups = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetHcOutputTypeTogether(outputTypeTogether, showGroups));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion        

        #endregion        

        #region Servis II

        #region Temperature Profile

        /// <summary>
        ///     Ziskat, zda bezi teplotni profil
        /// </summary>
        public bool GetTemperatureProfile()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Retries through the shared service counter.
	        _mBmaster.ReadPacket(PrepareTcpPacket.TemperatureProfile());
            _ew.WaitOne(ThreadDelay);
            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsServis1 < MaximumNumberOfTrials)
                {
                    _numberOfTrialsServis1++;
                    GetTemperatureProfile();
                }
                else
                {
                    _numberOfTrialsServis1 = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsServis1 = 0;
            }

            return ParseTcpPacket.GetTemperatureProfileRunning(_answerData);
        }

        /// <summary>
        ///     Nastavit, zda bezi teplotni profil
        /// </summary>
        public void SetTemperatureProfile(bool temperatureProfileRunning)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps the second byte of the reservation register for the profile write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.ReservationNearTempProfile());
            _ew.WaitOne(ThreadDelay);

            byte reservationNearTemp = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The running flag goes ahead of the companion byte in the packet call.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetTemperatureProfile(temperatureProfileRunning, reservationNearTemp));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region Reset

        /// <summary>
        ///     Restart jednotky
        /// </summary>
        public void RestartUnit()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The restart goes out as a read request; an empty reply is retried up to three times
	        // and then throws.
	        _mBmaster.ReadPacket(PrepareTcpPacket.RestartUnit());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsRestart < MaximumNumberOfTrials)
                {
                    _numberOfTrialsRestart++;
                    // A 100 ms pause before resending; the other retry paths resend right after
                    // the wait.
                    Thread.Sleep(100);
                    RestartUnit();
                }
                else
                {
                    _numberOfTrialsRestart = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsRestart = 0;
            }
        }

        /// <summary>
        ///     Reset topeni
        /// </summary>
        public void ResetHeating()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // One-shot write; the reply is not checked.
	        _mBmaster.WritePacket(PrepareTcpPacket.ResetHeating());
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Reset rozvodny RO
        /// </summary>
        public void ResetRs()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reset command written with no companion value.
	        _mBmaster.WritePacket(PrepareTcpPacket.ResetRs());
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Reset nastaveni jednotky
        /// </summary>
        public void ResetUnit()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Unit reset; a missing reply goes unnoticed.
	        _mBmaster.WritePacket(PrepareTcpPacket.ResetUnit());
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Reset nastaveni ethernetu
        /// </summary>
        public void ResetEthernet()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Ethernet reset write.
	        _mBmaster.WritePacket(PrepareTcpPacket.ResetEthernet());
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Provedení všech resetu najednou
        /// </summary>
        public void ResetAll()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Sends the combined reset in one packet.
	        _mBmaster.WritePacket(PrepareTcpPacket.ResetAll());
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Znovu nahrani virtualnich okruhu
        /// </summary>
        public void ReloadVirtualCircles(byte[] field)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The supplied array is encoded by the packet builder; no read precedes the write.
	        _mBmaster.WritePacket(PrepareTcpPacket.ReloadVirtualCircles(field));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region Switch Module

        /// <summary>
        ///     Ziskat desetici rejstriku
        /// </summary>
        public byte[] GetSwitchingModules()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // One read returns the switching-module data, with no retry counter.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeSwitchModule());
            _ew.WaitOne(ThreadDelay);

            // Both branches hand _answerData to the same parser, so an empty reply is parsed as a
            // zero-length array instead of being retried or thrown.
            if (_answerData.Length == 0)
            {
                return ParseTcpPacket.GetSwitchModule(_answerData);
            }

            return ParseTcpPacket.GetSwitchModule(_answerData);
        }

        /// <summary>
        ///     Nastavit desetici rejstriky
        /// </summary>
        public void SetSwitchingModules(byte[] modules)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes all modules in one packet.
	        _mBmaster.WritePacket(PrepareTcpPacket.SwitchModuleSetAll(modules));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region Rs

        #region Ulozena data

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeRs(int rsIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the whole block for one Rs entry.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(rsIndex));
            _ew.WaitOne(ThreadDelay);

            // An Rs block must be exactly 34 bytes to be accepted.
            if (_answerData.Length != 34)
            {
                if (_numberOfTrialsRs < MaximumNumberOfTrials)
                {
                    _numberOfTrialsRs++;
                    GetWholeRs(rsIndex);
                }
                else
                {
                    _numberOfTrialsRs = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsRs = 0;
            }

            _wholeRs = _answerData;
        }

        /// <summary>
        /// Writes all Rs fields in one packet, without the communication position and rotation
        /// time.
        /// </summary>
        public void SetWholeRs(int rsIndex, string name, bool active, bool status, string current, int duration,
                               int[] modes, bool central, byte chinks,byte intermediate)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeRs(rsIndex, name, active, status, current, duration, modes,
                                                                   central, chinks, intermediate));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Overload that also writes the communication position and maximum rotation time.
        /// </summary>
        public void SetWholeRs(int rsIndex, string name, bool active, bool status, string current, int duration,
                               int[] modes, bool central, byte chinks, byte intermediate,byte commPosition, float maxRotationTime)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeRs(rsIndex, name, active, status, current, duration, modes,
                                                                   central, chinks, intermediate,commPosition, maxRotationTime));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani nazvu
        /// </summary>
        public string GetRsName(int index)
        {
            // The only Rs getter that reads from the unit; the others parse _wholeRs as it left
            // it.
            GetWholeRs(index);

            return ParseTcpPacket.GetRsTitle(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni nazvu
        /// </summary>
        public void SetRsName(int index, string name)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Name write with no companion read.
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetTitle(index, name));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani aktivity
        /// </summary>
        public bool GetRsActive(int index)
        {
            // Active flag parsed as a bool from the cache.
            return ParseTcpPacket.GetRsActive(_wholeRs);
        }

        /// <summary>
        /// Integer form of the active field, parsed from the same cached block.
        /// </summary>
        public int GetRsActiveV6_5(int index)
        {
            return ParseTcpPacket.GetRsActiveV6_5(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni aktivity
        /// </summary>
        public void SetRsActive(int index, bool active)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the whole Rs block without the 34-byte check GetWholeRs applies; a short reply
	        // throws IndexOutOfRangeException at the index below.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(index));
            _ew.WaitOne(ThreadDelay);

            // Byte 15 of the block is the companion value written with the new flag.
            byte rsSetIsLowDiv = _answerData[15];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetActive(index, active, rsSetIsLowDiv));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Integer overload; it reads the same byte 15 and passes the int to the packet builder.
        /// </summary>
        public void SetRsActive(int index, int active)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(index));
            _ew.WaitOne(ThreadDelay);

            byte rsSetIsLowDiv = _answerData[15];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetActive(index, active, rsSetIsLowDiv));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zda se ma provest kalibrace
        /// </summary>
        public bool GetRsCalibration(int index)
        {
            // Calibration flag from the cached Rs block.
            return ParseTcpPacket.GetRsCalibration(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni zda se ma provest kalibrace
        /// </summary>
        public void SetRsCalibration(int index, bool calibration)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the whole Rs block and keeps byte 14 as the companion value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(index));
            _ew.WaitOne(ThreadDelay);

            byte rsSetCalibration = _answerData[14];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetCalibration(index, calibration, rsSetCalibration));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani max proudu
        /// </summary>
        public float GetRsMaxCurrent(int index)
        {
            // Maximum current from the cache.
            return ParseTcpPacket.GetRsMaxCurrent(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni max proudu
        /// </summary>
        public void SetRsMaxCurrent(int index, string current)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Current write with no companion read.
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetMaxCurrent(index, current));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani doby trvani max proudu
        /// </summary>
        public int GetRsDurCurrent(int index)
        {
            // Current duration from _wholeRs.
            return ParseTcpPacket.GetRsCurrentDur(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni doby trvani max proudu
        /// </summary>
        public void SetRsDurCurrent(int index, int duration)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Duration write sent directly.
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetCurrentDuration(index, duration));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani 7 prirazenych modu
        /// </summary>
        public int[] GetRsSevenModes(int index)
        {
            // Mode array parsed from the cached Rs block.
            return ParseTcpPacket.GetRsSevenModes(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni 7 prirazenych modu
        /// </summary>
        public void SetRsSevenModes(int index, int[] modes)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Byte 27 of a fresh Rs block goes with the new modes.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(index));
            _ew.WaitOne(ThreadDelay);

            byte rsGetArray1618 = _answerData[27];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetSevenModes(index, modes, rsGetArray1618));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani prirazeni k centralnimu spinaci
        /// </summary>
        public bool GetRsCentral(int index)
        {
            // Central assignment from the cache.
            return ParseTcpPacket.GetRsCentral(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni prirazeni k centralnimu spinaci
        /// </summary>
        public void SetRsCentral(int index, bool central)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps byte 26 of the Rs block as the companion value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(index));
            _ew.WaitOne(ThreadDelay);

            byte rsSetCentral = _answerData[26];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetCentral(index, central, rsSetCentral));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani prebytu
        /// </summary>
        public byte GetRsChinks(int index)
        {
            // Excess value from _wholeRs.
            return ParseTcpPacket.GetRsChinks(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni prebytu
        /// </summary>
        public void SetRsChinks(int index, byte chinks)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Byte 29 of the block is the companion value for this write.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(index));
            _ew.WaitOne(ThreadDelay);

            byte rsSetChinks = _answerData[29];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetChinks(index, chinks, rsSetChinks));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani prechodu
        /// </summary>
        public byte GetRsIntermediate(int index)
        {
            // Intermediate value from the cache.
            return ParseTcpPacket.GetRsIntermediate(_wholeRs);
        }

        /// <summary>
        ///     Nastaveni prechodu
        /// </summary>
        public void SetRsIntermediate(int index, byte intermediate)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps byte 28; in this packet call the read byte comes before the new value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(index));
            _ew.WaitOne(ThreadDelay);

            byte rsSetIntermediate = _answerData[28];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetIntermediate(index, rsSetIntermediate, intermediate));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Communication position parsed from the cached Rs block.
        /// </summary>
        public byte GetRsCommPosition(int index)
        {
            return ParseTcpPacket.GetRsCommPosition(_wholeRs);
        }

        /// <summary>
        /// Maximum rotation time as a float from the cache.
        /// </summary>
        public float GetRsMaxRotationTime(int index)
        {
            return ParseTcpPacket.GetRsMaxRotationTime(_wholeRs);
        }

        public void SetRsMaxRotationTime(int index, float maxRotationTime)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Byte 30 of a fresh Rs block holds the communication position written with the new
	        // time.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRs(index));
            _ew.WaitOne(ThreadDelay);

            byte commPosition = _answerData[30];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsSetMaxRotationTime(index, commPosition,maxRotationTime));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #region Online Data

        private void GetOnlineWholeRs(int rsIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the live values for one Rs entry.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeOnlineRs(rsIndex));
            _ew.WaitOne(ThreadDelay);

            // Replies of 8 or 10 bytes are both accepted; any other length is retried.
            if (_answerData.Length != 10 && _answerData.Length != 8)
            {
                if (_numberOfTrialsRsOnline < MaximumNumberOfTrials)
                {
                    _numberOfTrialsRsOnline++;
                    GetOnlineWholeRs(rsIndex);
                }
                else
                {
                    _numberOfTrialsRsOnline = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsRsOnline = 0;
            }

            _wholeRsOnline = _answerData;
        }

        /// <summary>
        ///     ziskat mod v kterym je spinac
        /// </summary>
        public bool GetOnlineRsData(int index)
        {
            // The only online Rs getter that sends a request; the others parse its cached result
            // whatever index they are given.
            GetOnlineWholeRs(index);

            return ParseTcpPacket.GetOnlineRsData(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat mod v kterym je spinac
        /// </summary>
        public byte GetOnlineRsDataByte(int index)
        {
            // Raw data byte from the cached online Rs block.
            return ParseTcpPacket.GetOnlineRsDataByte(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat aktualni pozici
        /// </summary>
        public byte GetOnlineRsActualPos(int index)
        {
            // Current position from _wholeRsOnline.
            return ParseTcpPacket.GetOnlineRsActPos(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat pozadovanou pozici
        /// </summary>
        public byte GetOnlineRsRequiredPos(int index)
        {
            // Required position from the cache.
            return ParseTcpPacket.GetOnlineRsReqPos(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat pozadovanou rotaci
        /// </summary>
        public byte GetOnlineRsRequiredRotation(int index)
        {
            // Required rotation from the cache.
            return ParseTcpPacket.GetOnlineRsReqRotation(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat prirazeni k centralnimu spinaci
        /// </summary>
        public bool GetOnlineRsCentral(int index)
        {
            // Central flag from the live block.
            return ParseTcpPacket.GetOnlineRsCentral(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat priznak zda je rucni rezim
        /// </summary>
        public bool GetOnlineRsHand(int index)
        {
            // Manual-mode flag from the cache.
            return ParseTcpPacket.GetOnlineRsHand(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat rychlost rucni rotace
        /// </summary>
        public byte GetOnlineRsHandRotation(int index)
        {
            // Manual rotation from _wholeRsOnline.
            return ParseTcpPacket.GetOnlineRsHandRotation(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat pozici rucni
        /// </summary>
        public byte GetOnlineRsHandPos(int index)
        {
            // Manual position from the cache.
            return ParseTcpPacket.GetOnlineRsHandPosition(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat chybove kody prenosu
        /// </summary>
        public byte GetOnlineRsError(int index)
        {
            // Error code byte from the live block.
            return ParseTcpPacket.GetOnlineRsError(_wholeRsOnline);
        }

        /// <summary>
        ///     ziskat aktualni rotaci
        /// </summary>
        public byte GetOnlineRsActualRotation(int index)
        {
            // Current rotation from the cached online block.
            return ParseTcpPacket.GetOnlineRsActRotation(_wholeRsOnline);
        }

        #endregion

        #endregion

        #region Programator

        #region Programy

        #region Ulozena data

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeProgram(int programIndex)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the whole block for one program.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeProgram(programIndex));
            _ew.WaitOne(ThreadDelay);

            // A program block must be exactly 30 bytes to be accepted.
            if (_answerData.Length != 30)
            {
                if (_numberOfTrialsProgram < MaximumNumberOfTrials)
                {
                    _numberOfTrialsProgram++;
                    GetWholeProgram(programIndex);
                }
                else
                {
                    _numberOfTrialsProgram = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsProgram = 0;
            }

            _wholeProgram = _answerData;
        }

        /// <summary>
        /// Writes the name and all four time, position and rotation sets in one packet.
        /// </summary>
        public void SetWholeProgram(int programIndex, string programName,string time0, int position0, string time1, int position1, string time2, int position2, string time3, int position3, int rotation0, int rotation1, int rotation2, int rotation3)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeProgram(programIndex, programName, time0, position0, time1, position1, time2, position2, time3, position3, rotation0, rotation1, rotation2, rotation3));
            _ew.WaitOne(ThreadDelay);
        }
        
        /// <summary>
        ///     Ziskani nazvu programu
        /// </summary>
        public string GetProgramName(int index)
        {
            // Loads the block; the other GetProgram* getters parse _wholeProgram and ignore their
            // index.
            GetWholeProgram(index);

            return ParseTcpPacket.GetProgramTitle(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani casu 1
        /// </summary>
        public string GetProgramTime0(int index)
        {
            // First time from the cached program block.
            return ParseTcpPacket.GetProgramTime0(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani casu 2
        /// </summary>
        public string GetProgramTime1(int index)
        {
            // Second time from the cache.
            return ParseTcpPacket.GetProgramTime1(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani casu 3
        /// </summary>
        public string GetProgramTime2(int index)
        {
            // Third time from _wholeProgram.
            return ParseTcpPacket.GetProgramTime2(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani casu 4
        /// </summary>
        public string GetProgramTime3(int index)
        {
            // Fourth time from the cache.
            return ParseTcpPacket.GetProgramTime3(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani pozice 1
        /// </summary>
        public int GetProgramPosition0(int index)
        {
            // First position from the cached block.
            return ParseTcpPacket.GetProgramPosition0(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani pozice 2
        /// </summary>
        public int GetProgramPosition1(int index)
        {
            // Second position from the cache.
            return ParseTcpPacket.GetProgramPosition1(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani pozice 3
        /// </summary>
        public int GetProgramPosition2(int index)
        {
            // Third position from _wholeProgram.
            return ParseTcpPacket.GetProgramPosition2(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani pozice 4
        /// </summary>
        public int GetProgramPosition3(int index)
        {
            // Fourth position from the cache.
            return ParseTcpPacket.GetProgramPosition3(_wholeProgram);
        }
        
        /// <summary>
        ///     Ziskani rotace 1
        /// </summary>
        public int GetProgramRotation0(int index)
        {
            // First rotation from the cached block.
            return ParseTcpPacket.GetProgramRotation0(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani rotace 2
        /// </summary>
        public int GetProgramRotation1(int index)
        {
            // Second rotation from the cache.
            return ParseTcpPacket.GetProgramRotation1(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani rotace 3
        /// </summary>
        public int GetProgramRotation2(int index)
        {
            // Third rotation from _wholeProgram.
            return ParseTcpPacket.GetProgramRotation2(_wholeProgram);
        }

        /// <summary>
        ///     Ziskani rotace 4
        /// </summary>
        public int GetProgramRotation3(int index)
        {
            // Fourth rotation from the cache.
            return ParseTcpPacket.GetProgramRotation3(_wholeProgram);
        }

        #endregion
        #endregion

        #region Servis

        #region Ulozena data

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeRsService()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // The service block has no index; one read covers it all.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRsService());
            _ew.WaitOne(ThreadDelay);

            // The service block must be exactly 54 bytes to be accepted.
            if (_answerData.Length != 54)
            {
                if (_numberOfTrialsRsService < MaximumNumberOfTrials)
                {
                    _numberOfTrialsRsService++;
                    GetWholeRsService();
                }
                else
                {
                    _numberOfTrialsRsService = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsRsService = 0;
            }

            _wholeRsService = _answerData;
        }

        /// <summary>
        /// Writes every service field in one packet.
        /// </summary>
        public void SetWholeRsService(bool active, byte rsNum, byte[] ids, int duration, string name, bool central,
                                      bool config)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeRsService(active, rsNum, ids, duration, name, central,
                                                                          config));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani aktivity servisu
        /// </summary>
        public bool GetRsServiceActive()
        {
            // Loads the block used by the other GetRsService* getters.
            GetWholeRsService();

            return ParseTcpPacket.GetRsServiceActive(_wholeRsService);
        }

        /// <summary>
        ///     Nastaveni aktivity servisu
        /// </summary>
        public void SetRsServiceActive(bool active)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Rereads the service block unchecked and keeps byte 1 as the companion value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRsService());
            _ew.WaitOne(ThreadDelay);

            byte rsServiceSetIsLowDiv = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsServiceSetActive(active, rsServiceSetIsLowDiv));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani poctu rozvoden
        /// </summary>
        public byte GetRsServiceRsCount()
        {
            // Rs count from the cached service block.
            return ParseTcpPacket.GetRsServiceRsNum(_wholeRsService);
        }

        /// <summary>
        ///     Nastaveni poctu rozvoden
        /// </summary>
        public void SetRsServiceRsCount(byte count)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Byte 0 of the service block, the active value, goes with the new count.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRsService());
            _ew.WaitOne(ThreadDelay);

            byte rsServiceSetActive = _answerData[0];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsServiceSetRsNum(rsServiceSetActive, count));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani id
        /// </summary>
        public byte[] GetRsServiceIds()
        {
            // Id array from the cache.
            return ParseTcpPacket.GetRsServiceIds(_wholeRsService);
        }

        /// <summary>
        ///     Nastaveni id
        /// </summary>
        public void SetRsServiceIds(byte[] ids)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Writes the ids directly.
	        _mBmaster.WritePacket(PrepareTcpPacket.RsServiceSetIds(ids));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani doby kalibrace
        /// </summary>
        public int GetRsServiceCalTime()
        {
            // Calibration duration from _wholeRsService.
            return ParseTcpPacket.GetRsServiceCalDuration(_wholeRsService);
        }

        /// <summary>
        ///     Nastaveni doby kalibrace
        /// </summary>
        public void SetRsServiceCalTime(int time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Duration write with no read first.
	        _mBmaster.WritePacket(PrepareTcpPacket.RsServiceSetCalDur(time));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani prechodu
        /// </summary>
        public string GetRsServiceIntermediateName()
        {
            // Intermediate name string from the cache.
            return ParseTcpPacket.GetRsServiceIntermediate(_wholeRsService);
        }

        /// <summary>
        ///     Nastaveni prechodu
        /// </summary>
        public void SetRsServiceIntermediateName(string name)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Name write encoded by the packet builder.
	        _mBmaster.WritePacket(PrepareTcpPacket.RsServiceSetInterName(name));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani zda je rozvodna casti centralniho spinace
        /// </summary>
        public bool GetRsServiceCentral()
        {
            // Central flag from the cached service block.
            return ParseTcpPacket.GetRsServiceCentral(_wholeRsService);
        }

        /// <summary>
        ///     Nastaveni zda je rozvodna casti centralniho spinace
        /// </summary>
        public void SetRsServiceCentral(bool central)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Keeps byte 51 of a fresh service block as the companion value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRsService());
            _ew.WaitOne(ThreadDelay);

            byte central1 = _answerData[51];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsServiceSetCentral(central, central1));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     Ziskani ze se jedna o nastaveni
        /// </summary>
        public bool GetRsServiceConfig()
        {
            // Config flag from the cache.
            return ParseTcpPacket.GetRsServiceConfig(_wholeRsService);
        }

        /// <summary>
        ///     Nastaveni ze se jedna o nastaveni
        /// </summary>
        public void SetRsServiceConfig(bool config)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Byte 50 of the service block goes ahead of the new flag in the packet call.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeRsService());
            _ew.WaitOne(ThreadDelay);

            byte servicePacketSetBackup = _answerData[50];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.RsServiceSetConfig(servicePacketSetBackup, config));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion
        #endregion
        #region Central

        #region Ulozena data

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeCentral()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the central switch block.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeCentral());
            _ew.WaitOne(ThreadDelay);

            // Exactly 4 bytes are required.
            if (_answerData.Length != 4)
            {
                if (_numberOfTrialsCentral < MaximumNumberOfTrials)
                {
                    _numberOfTrialsCentral++;
                    GetWholeCentral();
                }
                else
                {
                    _numberOfTrialsCentral = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsCentral = 0;
            }

            _wholeCentral = _answerData;
        }

        /// <summary>
        /// Writes status, rotation and position together.
        /// </summary>
        public void SetWholeCentral(bool status, int rotation, int position)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetWholeCentral(status, rotation, position));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        ///     ziskat mod v kterym je spinac
        /// </summary>
        public bool GetCentralStatus()
        {
            // Loads the block; the other GetCentral* getters parse the cache.
            GetWholeCentral();

            return ParseTcpPacket.GetRsCentralState(_wholeCentral);
        }

        /// <summary>
        ///     ziskat pozici spinace
        /// </summary>
        public int GetCentralPosition()
        {
            // Position from _wholeCentral.
            return ParseTcpPacket.GetRsCentralPosition(_wholeCentral);
        }

        /// <summary>
        ///     ziskat rotaci spinace
        /// </summary>
        public int GetCentralRotation()
        {
            // Rotation from the cache.
            return ParseTcpPacket.GetRsCentralRotation(_wholeCentral);
        }

        /// <summary>
        ///     ziskat stav komunikace spinace
        /// </summary>
        public bool GetCentralErrComm()
        {
            // Communication error flag from the cached block.
            return ParseTcpPacket.GetRsCentralErrComm(_wholeCentral);
        }

        #endregion
        #endregion

        #region Unit

        #region Ulozena data

        /// <summary>
        ///     Ziskani dat
        /// </summary>
        private void GetWholeRsUnit()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Reads the same whole-unit block that SetModuleHdoState takes its companion byte
	        // from.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeUnit());
            _ew.WaitOne(ThreadDelay);

            // Exactly 4 bytes are required.
            if (_answerData.Length != 4)
            {
                if (_numberOfTrialsRsUnit < MaximumNumberOfTrials)
                {
                    _numberOfTrialsRsUnit++;
                    GetWholeRsUnit();
                }
                else
                {
                    _numberOfTrialsRsUnit = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsRsUnit = 0;
            }

            _wholeRsUnit = _answerData;
        }

        /// <summary>
        /// Loads the unit block; GetModBlc64 parses the same cache.
        /// </summary>
        public byte GetNumCalibrRs()
        {
            GetWholeRsUnit();

            return ParseTcpPacket.GetRsNumCalRol(_wholeRsUnit);
        }

        public void SetNumCalibrRs(byte num)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Rereads the block unchecked and keeps byte 1 as the companion value.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeUnit());
            _ew.WaitOne(ThreadDelay);

            byte setNewCommNum = _answerData[1];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetNumCalRol(num, setNewCommNum));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Parsed from the cached unit block.
        /// </summary>
        public byte GetModBlc64()
        {
            return ParseTcpPacket.GetRsModBlc64(_wholeRsUnit);
        }

        public void SetmodBlc64(byte mod)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Byte 3 of the unit block goes with the new mode.
	        _mBmaster.ReadPacket(PrepareTcpPacket.LoadWholeUnit());
            _ew.WaitOne(ThreadDelay);

            byte isMod64SetVaious = _answerData[3];

	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.UnitSetModBlc64(mod, isMod64SetVaious));
            _ew.WaitOne(ThreadDelay);
        }
        #endregion
        #endregion
        
        #endregion

        #endregion

        #region Reading profiles

        /// <summary>
        ///     length of stored profiles
        /// </summary>
        public int GetSavedProfileLength()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Asks for the length of the stored profiles.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GetProfileLength());
            _ew.WaitOne(ThreadDelay);
            try
            {
                // AnswerHasData increments the counter and returns false while retries remain; the
                // recursive call's result is returned directly, so only the successful frame
                // parses.
                if (!AnswerHasData(ref _numberOfTrialsProfiles))
                {
                    return GetSavedProfileLength();
                }
            }
            catch (Exception e)
            {
                // Rethrown as a plain Exception carrying only the message, without the original
                // type or stack trace.
                throw new Exception(e.Message);
            }
            return ParseTcpPacket.GetProfileLength(_answerData);
        }

        /// <param name="page">page number</param>
        /// <returns>stored profile data</returns>
        public byte[] GetSavedProfilePage(UInt16 page)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Requests one profile page; it shares the retry counter with the length read.
	        _mBmaster.ReadPacket(PrepareTcpPacket.GetProfilePage(page));
            _ew.WaitOne(ThreadDelay);
            try
            {
                // Same retry rule as GetSavedProfileLength, through AnswerHasData.
                if (!AnswerHasData(ref _numberOfTrialsProfiles))
                {
                    return GetSavedProfilePage(page);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return ParseTcpPacket.GetProfilePage(_answerData);
        }

        #endregion

        #region nastaveni jednotky - dalsi verze

        #region SNTP

        /// <summary>
        ///     Ziskani ip adresy serveru
        /// </summary>
        public string GetSntpIp()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // SNTP server address read, with the second service counter.
	        _mBmaster.ReadPacket(PrepareTcpPacket.SntpIp());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsServis2 < MaximumNumberOfTrials)
                {
                    _numberOfTrialsServis2++;
                    GetSntpIp();
                }
                else
                {
                    _numberOfTrialsServis2 = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsServis2 = 0;
            }

            // This frame parses _answerData as left by a successful retry.
            return ParseTcpPacket.GetSntpIp(_answerData);
        }

        /// <summary>
        ///     Nastaveni ip adresy serveru
        /// </summary>
        public void SetSntpIp(string ipAddress)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        // Server address write; no read precedes it.
	        _mBmaster.WritePacket(PrepareTcpPacket.SetSntpIp(ipAddress));
            _ew.WaitOne(ThreadDelay);
        }

        /// <summary>
        /// Reads the synchronisation setting with the same shared counter as GetSntpIp.
        /// </summary>
        public string GetTimeSyncSntp()
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.ReadPacket(PrepareTcpPacket.TimeSyncSntp());
            _ew.WaitOne(ThreadDelay);

            if (_answerData.Length == 0)
            {
                if (_numberOfTrialsServis2 < MaximumNumberOfTrials)
                {
                    _numberOfTrialsServis2++;
                    GetTimeSyncSntp();
                }
                else
                {
                    _numberOfTrialsServis2 = 0;
                    throw new Exception("Překročen maximální počet pokusů o získání dat.");
                }
            }
            else
            {
                _numberOfTrialsServis2 = 0;
            }

            // Parsed directly from the reply, with no cache.
            return ParseTcpPacket.GetTimeSyncSntp(_answerData);
        }

        /// <summary>
        /// Writes the synchronisation string alone; the reply is not checked.
        /// </summary>
        public void SetTimeSyncSntp(string time)
        {
	        lock (_locker)
	        {
		        _answerData = new byte[0];
	        }
	        _mBmaster.WritePacket(PrepareTcpPacket.SetTimeSyncSntp(time));
            _ew.WaitOne(ThreadDelay);
        }

        #endregion

        #endregion

        /// <summary>
        /// Retry bookkeeping for the profile reads; taking the counter by ref lets one helper serve
        /// any counter. Example with three retries allowed: empty replies at counts 0, 1 and 2
        /// return false and leave the count at 3; a fourth empty reply resets it to 0 and throws;
        /// any non-empty reply resets it and returns true.
        /// </summary>
        private bool AnswerHasData(ref Int32 numberOfTrials)
        {
            if (_answerData.Length == 0)
            {
                if (numberOfTrials < MaximumNumberOfTrials)
                {
                    numberOfTrials++;
                    return false;
                }
                numberOfTrials = 0;
                throw new Exception("Překročen maximální počet pokusů o získání dat.");
            }
            numberOfTrials = 0;
            return true;
        }


        /// <summary>
        ///     Udalost, ktera probehne pokud se
        ///     obdrzi odpoved.
        /// </summary>
        /// <param name="id">Id serveru odpovidajiciho na otazku.</param>
        /// <param name="function">Cislo Modbus funkce</param>
        /// <param name="values">Hodnoty, ktere se predaji do jinych funkci.</param>
        private void MBmaster_OnResponseData(ushort id, byte function, byte[] values)
        {
	        // id and function are not used. The reply bytes replace _answerData whatever request
	        // they answer, and the event is then set.
	        lock (_locker)
	        {
		        _answerData = values;
		        // Trace output lists each byte as a decimal number after a space; bytes 1, 2 and
		        // 255 give " 1 2 255".
		        Trace.WriteLine("receive: " + _answerData.Aggregate("", (current, b) => current + " " + b));

		        // Set inside the lock after the assignment, so the woken caller finds these bytes
		        // in _answerData.
		        _ew.Set();
	        }
        }

        /// <summary>
        ///     Zachyti problemove odpovedi na zadost. Prelozi je do slovniho popisu
        ///     z pripadu na pripad a vola udalost, ktera vysle string.
        /// </summary>
        /// <param name="id">ID serveru, ktery odpovida.</param>
        /// <param name="function">Cislo Modbus funkce</param>
        /// <param name="exception">Kod vyskytle se vyjimky.</param>
        private void MBmaster_OnException(ushort id, byte function, byte exception)
        {
            // Builds a console message from the exception code. Codes 1 to 6 and 10 carry standard
            // Modbus exception meanings, 253 to 255 report connection states, and any other code
            // leaves only the prefix.
            string exc = "Modbus says error: ";
            switch (exception)
            {
                case 1:
                    exc += "Illegal function!";
                    break;
                case 2:
                    exc += "Illegal data adress!";
                    break;
                case 3:
                    exc += "Illegal data value!";
                    break;
                case 4:
                    exc += "Slave device failure!";
                    break;
                case 5:
                    exc += "Acknoledge!";
                    break;
                case 6:
                    exc += "Slave is busy!";
                    break;
                case 10:
                    exc += "Gateway path unavailbale!";
                    break;
                case 255:
                    exc += "Slave timed out!";
                    break;
                case 254:
                    exc += "Connection is lost!";
                    break;
                case 253:
                    exc += "Not connected!";
                    break;
                // Only code 7 is also reported through OnStatusTextComm, with the current Ip and
                // Port in the text.
                case 7:
                    exc += "Cannot connect to device!";
                    if (OnStatusTextComm != null)
                    {
                        OnStatusTextComm("Nelze se připojit k jednotce s IP adresou " + Ip + " a portem " + Port);
                    }
                    break;
                default:
                    break;
            }
            // The failure is only written to the console; the waiting caller sees it as an empty
            // reply.
            Console.WriteLine(exc);
            // Setting the event wakes the waiting request at once instead of after ThreadDelay.
            // _answerData is still empty, so the caller takes the same path as a timeout.
            lock (_locker)
            {
                // _ew is null until Connection creates it, so an exception raised before then is
                // only logged.
                if (_ew != null) _ew.Set();
            }
        }
    }
}
