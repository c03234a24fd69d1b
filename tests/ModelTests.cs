/*
 * Drives the model classes the WPF app calls against the shared test unit. Rooms and unit settings
 * are refreshed over TCP from registers the tests seed directly, and an unreachable unit makes
 * Refresh return false. Users are saved to users.xml and loaded back.
 */
using System.Collections.Generic;
using System.Text;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>The model as the WPF app calls it.</summary>
    public class ModelTests
    {
        /// <summary>Writes a circle's title and online state straight into the stand-in unit's registers.</summary>
        private static void SeedRoom(int room, string title, int temperature, int required, bool heating, bool window,
            bool card)
        {
            // The title is padded to 14 ASCII characters with its last byte zeroed. It is then
            // packed two per register, high byte first, into 7 registers from room*25, so room 6
            // uses registers 150-156.
            var name = Encoding.ASCII.GetBytes(title.PadRight(14, ' '));
            name[13] = 0;
            for (int i = 0; i < 7; i++)
                Unit.Server.Registers[room * 25 + i] = (ushort)(name[2 * i] << 8 | name[2 * i + 1]);
            // Each room's online block is 6 registers long and starts at 2032; room 6 starts at
            // 2068.
            int online = 2032 + room * 6;
            Unit.Server.Registers[online] = 0x00F5;
            // Temperatures are held in tenths, so 224 reads as 22.4.
            Unit.Server.Registers[online + 1] = (ushort)temperature;
            // Heating is the high-byte bit 0x100 and an open window the low bit 1; card activity
            // sits in the next register's high byte.
            Unit.Server.Registers[online + 2] = (ushort)((heating ? 0x100 : 0) | (window ? 1 : 0));
            Unit.Server.Registers[online + 3] = (ushort)(card ? 0x100 : 0);
            // The required temperature is the block's sixth register: 215 reads as 21.5.
            Unit.Server.Registers[online + 5] = (ushort)required;
        }

        [Fact]
        public void InfoRoomRefreshFillsEachRoomFromTheUnit()
        {
            SeedRoom(6, "Office", 224, 215, true, false, true);
            SeedRoom(7, "Hall", 187, 200, false, true, false);

            AssertRefreshedRoom(6, "Office", 22.4f, 21.5f, true, false, true);
            AssertRefreshedRoom(7, "Hall", 18.7f, 20.0f, false, true, false);
        }

        private static void AssertRefreshedRoom(int index, string title, float temperature, float required,
            bool heating, bool window, bool card)
        {
            var room = new InfoRoom(index);
            // Refresh opens its own connection to the given host and port and reports success as
            // true.
            Assert.True(room.Refresh("127.0.0.1", Unit.Server.Port));
            Assert.Equal(title, room.Title);
            Assert.Equal(temperature, room.OnlineTemperature);
            Assert.Equal(required, room.RequiredTemperature);
            Assert.Equal(heating, room.IsHeating);
            Assert.Equal(window, room.IsWindowOpen);
            Assert.Equal(card, room.IsCardActive);
        }

        [Fact]
        public void RefreshReturnsFalseWhenTheUnitCannotBeReached()
        {
            int port = Unit.DeadPort();
            Assert.False(new InfoRoom(0).Refresh("127.0.0.1", port));
        }

        [Fact]
        public void UnitSettingsRefreshReadsTheCircleCount()
        {
            // The circle count comes from the high byte, so 0x0905 gives 9.
            Unit.Server.Registers[1985] = 0x0905;
            var settings = new UnitSettings();
            Assert.True(settings.Refresh("127.0.0.1", Unit.Server.Port));
            Assert.Equal(9, settings.NumberOfCircles);
        }

        [Fact]
        public void UsersAreWrittenToUsersXmlAndReadBack()
        {
            var users = new List<User>
            {
                new User { Username = "anna", Password = new Password { Hash = new byte[] { 1, 2, 3, 250 }, Salt = new byte[] { 9, 8 } } },
                new User { Username = "petr", Password = new Password { Hash = new byte[] { 77, 0, 66 }, Salt = new byte[] { 5 } } }
            };
            Users.SetUsers(users);
            // users.xml is written in the working directory; GetUsers returns the users in order,
            // and their byte arrays are compared element by element.
            Assert.True(System.IO.File.Exists("users.xml"));

            var read = Users.GetUsers();
            Assert.Equal(2, read.Count);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(users[i].Username, read[i].Username);
                Assert.Equal(users[i].Password.Hash, read[i].Password.Hash);
                Assert.Equal(users[i].Password.Salt, read[i].Password.Salt);
            }
        }
    }
}
