using BBA01.IServices;
using BBA01.Services;
using Xunit;

namespace BN_SAAS.Tests.P003
{
    /// <summary>
    /// Rest to hourly posts the room's cards with their hours; hourly to rest posts the chosen plan and the new card.
    /// </summary>
    public class RoomConversionTests
    {
        [Fact]
        public void ConversionsPostTheRoomCardsAndPlan()
        {
            IBBA01Service service = new BBA01Service();
            using (var server = new TestServer().Returns(true))
            {
                // Each card is posted with its own hours inside the cards array.
                service.RestToMassRoom(new { roomId = "r1", cards = new[] { new { cardNo = "A01", hours = 2 } } });
                Assert.Equal("bba01/resttomassroom", server.Path);
                Assert.Equal("A01", (string)server.Body["cards"][0]["cardNo"]);
                Assert.Equal(2, (int)server.Body["cards"][0]["hours"]);

                // Cleared so the checks below see only the MassToRestRoom post.
                server.Requests.Clear();
                service.MassToRestRoom(new { roomId = "r1", planId = "p2", cardNo = "B07" });
                Assert.Equal("bba01/masstorestroom", server.Path);
                Assert.Equal("p2", (string)server.Body["planId"]);
                Assert.Equal("B07", (string)server.Body["cardNo"]);
            }
        }
    }
}
