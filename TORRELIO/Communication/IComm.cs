namespace TORRELIO.Communication
{
    /// <summary>
    ///     Status komunikace
    /// </summary>
    public delegate void DelegateOnstatusCommHandler(bool status);

    /// <summary>
    ///     Status komunikace v textove podobe
    /// </summary>
    public delegate void DelegateOnstatusTextCommHandler(string text);

    /// <summary>
    ///     Spolecne rozhrani komunikace s jednotkou (TCP i USB HID)
    /// </summary>
    public interface IComm
    {
        bool OpenPort();

        void CloseCommunications();

        /// <summary>
        /// The count comes back as a byte, so a unit can report at most 255 heating circles.
        /// </summary>
        byte GetUnitHeatingCircleCount();

        /// <summary>
        /// Each per-circle getter takes the circle as an int index.
        /// </summary>
        string GetHeatCircleTitle(int roomIndex);

        float GetOnlineHeatCircleTemperature(int roomIndex);

        float GetOnlineHeatCircleRequiredTemperature(int roomIndex);

        bool GetOnlineHeatCircleHeating(int roomIndex);

        bool GetOnlineHeatCircleWindow(int roomIndex);

        bool GetOnlineHeatCircleCard(int roomIndex);
    }
}
