using System.Net;
using System.Net.Sockets;
using TORRELIO.Communication;
using Xunit;

// The stand-in unit and the stand-in USB memory are shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>One in-process stand-in unit for all tests, and the devices that talk to it.</summary>
    public static class Unit
    {
        /// <summary>
        /// The server starts once, when Unit is first used, and every test shares it, which is why
        /// parallel runs are turned off.
        /// </summary>
        public static readonly UnitServer.UnitServer Server = StartServer();

        private static UnitServer.UnitServer StartServer()
        {
            // Port 0 is used rather than a fixed number; clients always take the port from
            // Server.Port.
            var server = new UnitServer.UnitServer(0);
            server.Start();
            return server;
        }

        public static TcpCommDevice Tcp()
        {
            var device = new TcpCommDevice("127.0.0.1", Server.Port);
            device.OpenPort();
            return device;
        }

        public static HidCommDevice Hid()
        {
            var device = new HidCommDevice(System.IntPtr.Zero);
            Assert.True(device.OpenPort());
            return device;
        }

        /// <summary>A connected device of either transport, called late-bound: both have the same members.</summary>
        public static dynamic Open(string transport)
        {
            // The cast to dynamic gives both branches of the conditional a common type.
            return transport == "tcp" ? (dynamic)Tcp() : Hid();
        }

        /// <summary>A loopback port nothing listens on.</summary>
        public static int DeadPort()
        {
            // Port 0 makes the listener take a free loopback port, and stopping it leaves that
            // port with nothing listening.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
