/*
 * Keeps one shared IComm connection for the model classes. Each Connect overload first closes any
 * current device through Disconnect, then builds either a TCP device from an address and port or a
 * HID device from a window handle, opens it and returns it. On failure it returns null, so callers
 * only need a null check.
 */
using TORRELIO.Communication;
using System;
using System.Net.Sockets;
using System.Windows.Interop;

namespace Model.Connection
{
    internal static class Connection
    {
        private static IComm _communication { get; set; }

        public static IComm Connect(string ipAddress, int port)
        {
            try
            {
                // Closes the previous device before the field is replaced, so only one device is
                // in use at a time.
                Disconnect();
                _communication = null;
                _communication = new TcpCommDevice(ipAddress, port);
                _communication.OpenPort();
                return _communication;
            }
            catch (SocketException)
            {
                // Only socket errors become null here; any other exception from the TCP device
                // reaches the caller.
                return null;
            }          
        }

        public static IComm Connect(HwndSource source)
        {
            try
            {
                Disconnect();
                _communication = null;
                _communication = new HidCommDevice(source.Handle);
                if (!_communication.OpenPort())
                {
                    // Closes the device that failed to open before null is returned.
                    Disconnect();
                    return null;
                }
                return _communication;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void Disconnect()
        {
            if (_communication == null) return;

            try
            {
                _communication.CloseCommunications();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
