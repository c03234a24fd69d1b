/*
 * Acts as a Modbus TCP master over one TcpClient, issuing function 3 reads and function 16 writes
 * to unit id 1. ReadPacket and WritePacket build the request body. Send wraps that body in the
 * seven-byte header with a fresh transaction id, writes it, then blocks reading replies until one
 * carries that id. Results never come back as return values: a decoded reply goes to
 * OnResponseData, while unit exception replies, timeouts and lost or absent connections go to
 * OnException with a code. Connect must succeed first; without it, or after Disconnect, each
 * request reports code 253 at once.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace TORRELIO.Communication
{
    /// <summary>
    ///     Modbus TCP master pro komunikaci s jednotkou pres prevodnik RS485/TCP.
    ///     Funkce 3 (cteni registru) a 16 (zapis registru).
    /// </summary>
    public class TcpLogic
    {
        /// <summary>
        /// For a read, values holds only the register bytes, with the byte count removed; for a
        /// write, it holds the echoed start address and register count.
        /// </summary>
        public delegate void ResponseData(ushort id, byte function, byte[] values);

        /// <summary>
        /// exception is either the code the unit sent in an exception reply or one of the local
        /// codes below.
        /// </summary>
        public delegate void ExceptionData(ushort id, byte function, byte exception);

        /// <summary>
        ///     Odpoved jednotky: pri cteni data registru, pri zapisu adresa a pocet registru
        /// </summary>
        public event ResponseData OnResponseData;

        /// <summary>
        ///     Chybova odpoved nebo chyba spojeni
        /// </summary>
        public event ExceptionData OnException;

        private const byte FceReadRegisters = 3;
        private const byte FceWriteRegisters = 16;
        /// <summary>
        /// Raised only from Connect, with id 0 and function 0 because no request exists yet.
        /// </summary>
        private const byte ExcConnect = 7;
        private const byte ExcNotConnected = 253;
        private const byte ExcConnectionLost = 254;
        private const byte ExcTimeout = 255;
        /// <summary>
        /// Milliseconds, for both send and receive; a Read that waits longer throws an IOException
        /// wrapping a TimedOut SocketException, which Send maps to ExcTimeout.
        /// </summary>
        private const int Timeout = 5000;

        private TcpClient _client;
        private NetworkStream _stream;
        private ushort _transactionId;

        /// <summary>
        ///     Otevreni spojeni, pri neuspechu projde SocketException dal
        /// </summary>
        public void Connect(string ip, ushort port)
        {
            try
            {
                _client = new TcpClient();
                _client.Connect(ip, port);
                // The timeouts are set after Connect returns, so they bound each later Read and
                // Write but not the connection attempt.
                _client.ReceiveTimeout = Timeout;
                _client.SendTimeout = Timeout;
                _stream = _client.GetStream();
            }
            catch (SocketException)
            {
                // Releases the unconnected client and tells listeners; the rethrow still lets the
                // caller see the SocketException.
                _client.Close();
                _client = null;
                RaiseException(0, 0, ExcConnect);
                throw;
            }
        }

        /// <summary>
        ///     Uzavreni spojeni
        /// </summary>
        public void Disconnect()
        {
            // Does nothing before Connect or when called twice. Clearing _stream makes later
            // requests report ExcNotConnected instead of using a closed socket.
            if (_client == null) return;
            _client.Close();
            _client = null;
            _stream = null;
        }

        /// <summary>
        ///     Cteni registru: { pocatecni registr, pocet registru }
        /// </summary>
        public void ReadPacket(ushort[] request)
        {
            // Each ushort goes out big-endian: start 12000 (0x2EE0) becomes 0x2E, 0xE0, and count
            // 1 becomes 0x00, 0x01.
            Send(FceReadRegisters, new[]
            {
                (byte)(request[0] >> 8), (byte)request[0], (byte)(request[1] >> 8), (byte)request[1]
            });
        }

        /// <summary>
        ///     Zapis registru: { pocatecni registr, data }
        /// </summary>
        public void WritePacket(object[] request)
        {
            // Convert.ToInt32 accepts a boxed short or int; the unchecked cast maps a negative
            // short to the high register, so (short)64000, which is -1536, still addresses
            // register 64000.
            ushort start = unchecked((ushort)Convert.ToInt32(request[0]));
            byte[] data = (byte[])request[1];
            int count = data.Length / 2;
            // Layout is start (2 bytes), register count (2), byte count (1), then data; 8 data
            // bytes give 4 registers, a 13-byte body and pdu[4] = 8.
            byte[] pdu = new byte[5 + count * 2];
            pdu[0] = (byte)(start >> 8);
            pdu[1] = (byte)start;
            pdu[2] = (byte)(count >> 8);
            pdu[3] = (byte)count;
            pdu[4] = (byte)(count * 2);
            Array.Copy(data, 0, pdu, 5, count * 2);
            Send(FceWriteRegisters, pdu);
        }

        private void Send(byte function, byte[] pdu)
        {
            ushort id = ++_transactionId;
            if (_stream == null)
            {
                RaiseException(id, function, ExcNotConnected);
                return;
            }

            // Header bytes: id in 0-1, protocol id 0 left in 2-3 by the zeroed array, length in
            // 4-5 counting unit id, function and body, unit id 1, function. A 4-byte read body
            // gives length 6 and a 12-byte frame.
            byte[] frame = new byte[8 + pdu.Length];
            frame[0] = (byte)(id >> 8);
            frame[1] = (byte)id;
            frame[4] = (byte)((pdu.Length + 2) >> 8);
            frame[5] = (byte)(pdu.Length + 2);
            frame[6] = 1;
            frame[7] = function;
            pdu.CopyTo(frame, 8);

            byte[] answer;
            try
            {
                _stream.Write(frame, 0, frame.Length);
                byte[] header;
                do
                {
                    // odpoved na drivejsi, uz propadlou zadost se zahodi
                    header = Receive(7);
                    // The unit id was already read with the header, so one byte less than the
                    // length follows; length 5 brings function 3, byte count 2 and two data bytes.
                    answer = Receive(((header[4] << 8) | header[5]) - 1);
                } while (((header[0] << 8) | header[1]) != id);
            }
            catch (IOException e)
            {
                // A peer that closes makes Receive throw without an inner SocketException, which
                // is reported as ExcConnectionLost; only a socket timeout becomes ExcTimeout.
                SocketException se = e.InnerException as SocketException;
                RaiseException(id, function,
                    se != null && se.SocketErrorCode == SocketError.TimedOut ? ExcTimeout : ExcConnectionLost);
                return;
            }

            // A set high bit in the function byte marks a Modbus exception reply, whose next byte
            // is the unit's code.
            if ((answer[0] & 0x80) != 0)
            {
                RaiseException(id, function, answer[1]);
                return;
            }

            byte[] values;
            if (answer[0] == FceReadRegisters)
            {
                values = new byte[answer[1]];
                Array.Copy(answer, 2, values, 0, values.Length);
            }
            else
            {
                values = new byte[answer.Length - 1];
                Array.Copy(answer, 1, values, 0, values.Length);
            }
            if (OnResponseData != null) OnResponseData(id, answer[0], values);
        }

        private byte[] Receive(int length)
        {
            // Read may return fewer bytes than asked, so the loop continues until length bytes are
            // in; a read of 0 means the peer closed the connection.
            byte[] buffer = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = _stream.Read(buffer, read, length - read);
                if (n == 0) throw new IOException("Spojeni bylo ukonceno.");
                read += n;
            }
            return buffer;
        }

        private void RaiseException(ushort id, byte function, byte exception)
        {
            if (OnException != null) OnException(id, function, exception);
        }
    }
}
