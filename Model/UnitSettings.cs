/*
 * Reads the unit's heating circle count through a fresh shared connection from Connection. Refresh
 * returns false when connecting fails.
 */
using TORRELIO.Communication;
using Model.Connection;
using System.Net.Sockets;
using System.Windows.Interop;

namespace Model
{
    public class UnitSettings
    {
        public int NumberOfCircles { get; set; }

        public bool Refresh(HwndSource source)
        {
            return Fill(Connection.Connection.Connect(source));
        }

        public bool Refresh(string ipAddress, int port)
        {
            return Fill(Connection.Connection.Connect(ipAddress, port));
        }

        private bool Fill(IComm communication)
        {
            // Null means Connect failed, and NumberOfCircles keeps its previous value.
            if (communication == null) return false;

            communication.OpenPort();
            NumberOfCircles = communication.GetUnitHeatingCircleCount();
            return true;
        }
    }
}
