using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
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
            var device = Unit.Tcp();
            Assert.IsType<TcpLogic>(device.CommInterface);
            device.CloseCommunications();
        }

        [Fact]
        public void TcpLogicAnswersReadsAndReportsNotConnectedAfterDisconnect()
        {
            var logic = new TcpLogic();
            var answers = new List<byte[]>();
            var exceptions = new List<byte>();
            logic.OnResponseData += (id, function, values) => answers.Add(values);
            logic.OnException += (id, function, exception) => exceptions.Add(exception);
            Unit.Server.Registers[12000] = 0xA1B2;
            logic.Connect("127.0.0.1", (ushort)Unit.Server.Port);
            logic.ReadPacket(new ushort[] { 12000, 1 });
            Assert.Equal(new byte[] { 0xA1, 0xB2 }, Assert.Single(answers));
            Assert.Equal(0xA1B2, ConvertByte.GetUInt16(answers[0][0], answers[0][1]));
            logic.Disconnect();
            logic.ReadPacket(new ushort[] { 12000, 1 });
            Assert.Equal(new byte[] { 253 }, exceptions);
        }

        [Fact]
        public void TcpUnreachableUnitThrowsSocketExceptionAndReportsStatus()
        {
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
            Assert.True(device.CheckPortComm());
            Assert.True(device.OpenPort());
            device.CloseCommunications();
            Assert.Equal(new[] { true, false }, states);

            // a request while no device is attached fails at once, not after the reply timeout
            var absent = new HidCommDevice(System.IntPtr.Zero);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Assert.ThrowsAny<System.Exception>(() => absent.GetUnitAddress());
            Assert.True(watch.ElapsedMilliseconds < 1000);
        }

        // under one packet (TCP 120 bytes, HID 8), exactly one, several plus a rest, one above register 32767
        [Theory, InlineData("tcp", 50, 120, 300), InlineData("hid", 6, 8, 22)]
        public void RawBlocksRoundTrip(string transport, int under, int one, int several)
        {
            var device = Unit.Open(transport);
            foreach (var (start, count) in new[] { (10000, under), (10200, one), (10400, several), (64000, under) })
            {
                var data = Enumerable.Range(0, count).Select(i => (byte)(i * 7 + 3)).ToArray();
                device.SetDataToUnit((short)start, data);
                Assert.Equal(data, (byte[])device.GetDataFromUnit((short)start, (short)count));
            }
        }
    }
}
