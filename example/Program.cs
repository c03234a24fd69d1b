// The part the WPF control app plays: refresh the unit settings, then each room, and show them.
// dotnet run --project example -- 127.0.0.1 PORT
using System;
using System.Globalization;
using Model;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Invariant culture makes int.Parse of the port and the numbers printed below
            // independent of the machine's locale.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Both arguments are required: with fewer than two, args[1] throws
            // IndexOutOfRangeException before any connection is tried.
            string ip = args[0];
            int port = int.Parse(args[1]);

            var settings = new UnitSettings();
            if (!settings.Refresh(ip, port))
            {
                Console.WriteLine($"The unit at {ip}:{port} cannot be reached.");
                return 1;
            }
            Console.WriteLine($"Heating circles: {settings.NumberOfCircles}");

            // The circle count from the refreshed settings sets the room indexes, so a count of 3
            // gives rooms 0, 1 and 2. A room that fails to refresh is reported and skipped without
            // ending the loop.
            for (int i = 0; i < settings.NumberOfCircles; i++)
            {
                var room = new InfoRoom(i);
                if (!room.Refresh(ip, port))
                {
                    Console.WriteLine($"Room {i}: the unit cannot be reached.");
                    continue;
                }
                Console.WriteLine($"Room {room.Id}: {room.Title}, {room.OnlineTemperature} °C " +
                                  $"(required {room.RequiredTemperature} °C), heating: {room.IsHeating}, " +
                                  $"window open: {room.IsWindowOpen}, card: {room.IsCardActive}");
            }
            // Failed rooms still give exit code 0; only an unreachable unit-settings read returns
            // 1.
            return 0;
        }
    }
}
