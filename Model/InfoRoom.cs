/*
 * Holds a snapshot of one heating circle's state. Each Refresh call asks Connection for a new TCP
 * or HID connection, which closes any earlier one. Fill then reads the title, both temperatures
 * and three flags for circle Id. It returns false without touching the properties when no
 * connection could be made.
 */
using TORRELIO.Communication;
using Model.Connection;
using System.Net.Sockets;
using System.Windows.Interop;

namespace Model
{
    public class InfoRoom
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public float OnlineTemperature { get; set; }
        public float RequiredTemperature { get; set; }
        public bool IsHeating { get; set; }
        public bool IsWindowOpen { get; set; }
        public bool IsCardActive { get; set; }

        /// <summary>
        /// The index is passed as the circle number to every IComm getter in Fill.
        /// </summary>
        public InfoRoom(int index)
        {
            Id = index;
        }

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
            // Null means Connect failed, so all properties keep their previous values.
            if (communication == null) return false;

            Title = communication.GetHeatCircleTitle(Id);
            OnlineTemperature = communication.GetOnlineHeatCircleTemperature(Id);
            RequiredTemperature = communication.GetOnlineHeatCircleRequiredTemperature(Id);
            IsHeating = communication.GetOnlineHeatCircleHeating(Id);
            IsWindowOpen = communication.GetOnlineHeatCircleWindow(Id);
            IsCardActive = communication.GetOnlineHeatCircleCard(Id);       
            return true;
        }
    }
}
