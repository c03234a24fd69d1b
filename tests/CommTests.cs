/*
 * Checks both transports against the shared test unit. The tests cover opening and closing
 * connections with their status events, failure on an unreachable or absent unit, raw register
 * blocks of several sizes, and TCP transaction-id matching when a reply comes late. They also
 * check that a HID title write sends a single packet.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using TORRELIO.Communication;
using TORRELIO.Converters;
using Xunit;

namespace Tests
{
    /// <summary>Connect and disconnect, raw register blocks, over both transports.</summary>
    public class CommTests
    {
        [Fact]
        public void TcpConnectsAndDisconnects()
        {
            // Unit.Tcp has already opened the connection; CommInterface exposes the TcpLogic
            // underneath.
            var device = Unit.Tcp();
            Assert.IsType<TcpLogic>(device.CommInterface);
            device.CloseCommunications();

            // an address with one octet out of range is not taken
            Assert.Equal("192.168.001.010", new TcpCommDevice("127.0.0.300", Unit.Server.Port).Ip);
        }

        [Fact]
        public void TcpLogicAnswersReadsAndReportsNotConnectedAfterDisconnect()
        {
            var logic = new TcpLogic();
            var answers = new List<byte[]>();
            var exceptions = new List<byte>();
            logic.OnResponseData += (id, function, values) => answers.Add(values);
            logic.OnException += (id, function, exception) => exceptions.Add(exception);
            // Seeded before connecting; reading one register yields its two bytes high byte first,
            // which GetUInt16 joins back into 0xA1B2.
            Unit.Server.Registers[12000] = 0xA1B2;
            logic.Connect("127.0.0.1", (ushort)Unit.Server.Port);
            logic.ReadPacket(new ushort[] { 12000, 1 });
            Assert.Equal(new byte[] { 0xA1, 0xB2 }, Assert.Single(answers));
            Assert.Equal(0xA1B2, ConvertByte.GetUInt16(answers[0][0], answers[0][1]));
            logic.Disconnect();
            // With the stream cleared by Disconnect, this read sends nothing and raises only code
            // 253; the list holds nothing else because the connect and first read succeeded.
            logic.ReadPacket(new ushort[] { 12000, 1 });
            Assert.Equal(new byte[] { 253 }, exceptions);
        }

        [Fact]
        public void TcpUnreachableUnitThrowsSocketExceptionAndReportsStatus()
        {
            // DeadPort returns a port whose listener has already stopped, so the connect is
            // refused; OpenPort lets the SocketException through after raising one status text.
            var device = new TcpCommDevice("127.0.0.1", Unit.DeadPort());
            var texts = new List<string>();
            device.OnStatusTextComm += texts.Add;
            Assert.Throws<SocketException>(() => device.OpenPort());
            Assert.Single(texts);
        }

        [Fact]
        public void HidConnectsAndDisconnectsWithStatusEvents()
        {
            var device = new HidCommDevice(System.IntPtr.Zero);
            var states = new List<bool>();
            device.OnStatusComm += states.Add;
            // states records each OnStatusComm value; opening and then closing must give exactly
            // true and then false.
            Assert.True(device.CheckPortComm());
            Assert.True(device.OpenPort());
            device.CloseCommunications();
            Assert.Equal(new[] { true, false }, states);

            // a request while no device is attached fails at once, not after the reply timeout
            var absent = new HidCommDevice(System.IntPtr.Zero);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // absent was never opened; comparing GetType checks for exactly System.Exception, not
            // a subclass.
            Assert.ThrowsAny<System.Exception>(() => absent.GetUnitAddress());
            Assert.Equal(typeof(System.Exception), Record.Exception(() => absent.GetDataFromUnit(0, 2)).GetType());
            Assert.True(watch.ElapsedMilliseconds < 1000);
        }

        // under one packet (TCP 120 bytes, HID 8), exactly one, several plus a rest, one above register 32767, one at a register whose low byte is 131
        [Theory, InlineData("tcp", 50, 120, 300), InlineData("hid", 6, 8, 22)]
        public void RawBlocksRoundTrip(string transport, int under, int one, int several)
        {
            var device = Unit.Open(transport);
            foreach (var (start, count) in new[] { (10000, under), (10200, one), (10400, several), (64000, under), (10627, under) })
            {
                // The bytes i*7+3 differ from their neighbours, so a block read back one byte off
                // would not match.
                var data = Enumerable.Range(0, count).Select(i => (byte)(i * 7 + 3)).ToArray();
                // The (short) cast wraps 64000 to -1536, and the device must still reach register
                // 64000.
                device.SetDataToUnit((short)start, data);
                Assert.Equal(data, (byte[])device.GetDataFromUnit((short)start, (short)count));
                // the block lies in consecutive registers: its last register holds its last two bytes
                Assert.Equal(data.Skip(count - 2).ToArray(), (byte[])device.GetDataFromUnit((short)(start + count / 2 - 1), 2));
            }
        }

        [Fact]
        public void TcpLateReplyFailsItsRequestClearlyAndIsNotTakenForTheNext()
        {
            // Port 0 lets the system choose a free loopback port for this one-off unit.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // a unit that answers the first read after the 5 s timeout, the second at once
            Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    for (byte reply = 1; reply <= 2; reply++)
                    {
                        // Twelve bytes is one read frame: 7 header bytes, the function, then start
                        // and count.
                        var request = new BinaryReader(stream).ReadBytes(12);
                        if (reply == 1) Thread.Sleep(6000);
                        // The reply echoes the transaction id and carries length 5, unit 1,
                        // function 3, byte count 2 and two bytes equal to the reply number.
                        stream.Write(new byte[] { request[0], request[1], 0, 0, 0, 5, 1, 3, 2, reply, reply }, 0, 11);
                    }
                }
            });
            var device = new TcpCommDevice("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            device.OpenPort();
            // The first read waits out the 5 s timeout and fails with exactly System.Exception;
            // the second must skip the late reply tagged with the first id and return 2, 2.
            Assert.Equal(typeof(System.Exception), Record.Exception(() => device.GetDataFromUnit(100, 2)).GetType());
            Assert.Equal(new byte[] { 2, 2 }, device.GetDataFromUnit(100, 2));
            listener.Stop();
        }

        [Fact]
        public void HidNameWriteSendsOnlyTheNamePacket()
        {
            var device = Unit.Hid();
            var sent = new StringWriter();
            // The listener captures trace output; only lines starting with "send: " count as sent
            // packets.
            var trace = new TextWriterTraceListener(sent);
            Trace.Listeners.Add(trace);
            device.SetDataToUnit(25, GetSetMethods.SetName("Hall"), true);
            Trace.Listeners.Remove(trace);
            trace.Flush();
            Assert.Single(sent.ToString().Split('\n'), line => line.StartsWith("send: "));
            // Register 25 starts circle 1's title, since titles lie 25 registers apart; Trim drops
            // the padding.
            Assert.Equal("Hall", device.GetHeatCircleTitle(1).Trim());
        }
    }
}
