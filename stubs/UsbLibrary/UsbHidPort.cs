// Stand-in for the UsbLibrary HID component and one plugged-in TORRELIO unit (a device).
// Only the members HidCommDevice uses. The unit keeps one register memory for the process and
// answers the reports PrepareHidPacket builds:
//   read  [0, 0x03, regHi, regLo, nHi, nLo]                     -> [0, 0x03, 2n, data...]
//   write [0, 0x10, regHi, regLo, nHi, nLo, byteCount, data...] -> [0, 0x10, regHi, regLo, nHi, nLo]
//   name  [0, 0x41, regHi, regLo, 14 name bytes]                -> [0, 0x41, regHi, regLo]
// any other function -> [0, function | 0x80, 1]
using System;

namespace UsbLibrary
{
    public class DataRecievedEventArgs : EventArgs
    {
        public byte[] data;

        public DataRecievedEventArgs(byte[] data)
        {
            this.data = data;
        }
    }

    public class DataSendEventArgs : EventArgs
    {
        public byte[] data;

        public DataSendEventArgs(byte[] data)
        {
            this.data = data;
        }
    }

    public class UsbHidPort
    {
        public int VendorId { get; set; }
        public int ProductId { get; set; }
        public SpecifiedDevice SpecifiedDevice { get; private set; }

        public event EventHandler OnSpecifiedDeviceArrived;
#pragma warning disable 67 // the stand-in unit is never unplugged
        public event EventHandler OnSpecifiedDeviceRemoved;
        public event EventHandler OnDeviceRemoved;
#pragma warning restore 67
        public event EventHandler OnDeviceArrived;
        public event EventHandler<DataRecievedEventArgs> OnDataRecieved;
        public event EventHandler OnDataSend;

        public void RegisterHandle(IntPtr handle)
        {
        }

        // no window messages here: the unit stays plugged in
        public void UnregisterHandle()
        {
        }

        public void ParseMessages(ref int m, ref IntPtr wParam)
        {
        }

        public void CheckDevicePresent()
        {
            if (SpecifiedDevice != null) return;
            SpecifiedDevice = new SpecifiedDevice(this);
            OnDeviceArrived?.Invoke(this, EventArgs.Empty);
            OnSpecifiedDeviceArrived?.Invoke(this, EventArgs.Empty);
        }

        internal void Sent(byte[] data)
        {
            OnDataSend?.Invoke(this, new DataSendEventArgs(data));
        }

        internal void Recieved(byte[] data)
        {
            OnDataRecieved?.Invoke(this, new DataRecievedEventArgs(data));
        }
    }

    public class SpecifiedDevice
    {
        private static readonly byte[] Memory = new byte[65536 * 2];
        private readonly UsbHidPort _port;

        internal SpecifiedDevice(UsbHidPort port)
        {
            _port = port;
        }

        public void SendData(byte[] data)
        {
            _port.Sent(data);
            int reg = (data[2] << 8) | data[3];
            int count = (data[4] << 8) | data[5];
            byte[] answer;
            lock (Memory)
            {
                switch (data[1])
                {
                    case 0x03:
                        answer = new byte[3 + count * 2];
                        answer[1] = 0x03;
                        answer[2] = (byte)(count * 2);
                        Array.Copy(Memory, reg * 2, answer, 3, count * 2);
                        break;
                    case 0x10:
                        Array.Copy(data, 7, Memory, reg * 2, count * 2);
                        answer = new byte[6];
                        Array.Copy(data, answer, 6);
                        break;
                    case 0x41:
                        Array.Copy(data, 4, Memory, reg * 2, 14);
                        answer = new byte[4];
                        Array.Copy(data, answer, 4);
                        break;
                    default:
                        answer = new byte[] { 0, (byte)(data[1] | 0x80), 1 };
                        break;
                }
            }
            _port.Recieved(answer);
        }
    }
}
