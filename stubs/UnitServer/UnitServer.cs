// Stand-in for the TORRELIO unit behind its RS485/TCP converter (a device): a plain Modbus TCP
// server on 127.0.0.1 holding the unit's 65536 holding registers, all 0 at start.
// Functions 3 (read) and 16 (write) for any unit id; any other function gets exception 1.
// Start: dotnet run --project stubs/UnitServer -- PORT [REGISTER_FILE]
// Register file: a line each, a start register (decimal), then data bytes in hex, two per
// register, high byte first; '#' starts a comment.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnitServer
{
    public class UnitServer
    {
        public readonly ushort[] Registers = new ushort[65536];
        private readonly TcpListener _listener;

        public UnitServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public static void Main(string[] args)
        {
            var server = new UnitServer(int.Parse(args[0]));
            if (args.Length > 1) server.Load(args[1]);
            server.Start();
            Console.WriteLine($"Unit stand-in listening on 127.0.0.1:{server.Port}");
            Task.Delay(-1).Wait();
        }

        public void Load(string file)
        {
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (line.Length == 0) continue;
                int reg = int.Parse(line[0]);
                var hex = string.Concat(line.Skip(1));
                for (int i = 0; i + 4 <= hex.Length; i += 4)
                    Registers[reg++] = Convert.ToUInt16(hex.Substring(i, 4), 16);
            }
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await _listener.AcceptTcpClientAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Serve(client));
                }
            });
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        var header = Read(stream, 7);
                        var pdu = Read(stream, ((header[4] << 8) | header[5]) - 1);
                        var answer = Answer(pdu);
                        header[4] = (byte)((answer.Length + 1) >> 8);
                        header[5] = (byte)(answer.Length + 1);
                        var frame = new byte[7 + answer.Length];
                        header.CopyTo(frame, 0);
                        answer.CopyTo(frame, 7);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        private byte[] Answer(byte[] pdu)
        {
            // Start and count are not range-checked, unlike a standard Modbus server, which
            // answers exception 2 or 3. A request past register 65535 throws
            // IndexOutOfRangeException, which the IOException handler does not catch, so the
            // connection closes.
            int start = (pdu[1] << 8) | pdu[2];
            int count = (pdu[3] << 8) | pdu[4];
            lock (Registers)
            {
                switch (pdu[0])
                {
                    case 3:
                        var read = new byte[2 + count * 2];
                        read[0] = 3;
                        read[1] = (byte)(count * 2);
                        for (int i = 0; i < count; i++)
                        {
                            read[2 + i * 2] = (byte)(Registers[start + i] >> 8);
                            read[3 + i * 2] = (byte)Registers[start + i];
                        }
                        return read;
                    case 16:
                        // The byte-count field pdu[5] is ignored. A standard server answers
                        // exception 3 when that field is not twice the count.
                        for (int i = 0; i < count; i++)
                            Registers[start + i] = (ushort)((pdu[6 + i * 2] << 8) | pdu[7 + i * 2]);
                        return new byte[] { 16, pdu[1], pdu[2], pdu[3], pdu[4] };
                    default:
                        return new byte[] { (byte)(pdu[0] | 0x80), 1 };
                }
            }
        }

        private static byte[] Read(Stream stream, int length)
        {
            var buffer = new byte[length];
            for (int read = 0, n; read < length; read += n)
                if ((n = stream.Read(buffer, read, length - read)) == 0) throw new IOException("closed");
            return buffer;
        }
    }
}
