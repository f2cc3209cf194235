/*
 * Runs HandCardApi against a TestServer. HandCardApi is configured through its static Service and
 * RoomId, so each test sets both before calling. Adding a card posts it and then reloads the room
 * detail, whose cardlist becomes the returned JSON. Taking a card off first reads the room detail
 * to find the card.
 */
using System.Linq;
using System.Threading.Tasks;
using BBA01.Services;
using BBA01.ViewModels.RoomDetial1;
using DRAROTRA.Models;
using Newtonsoft.Json;
using Xunit;

namespace BN_SAAS.Tests.P003
{
    /// <summary>
    /// The add-card panel (AddNewCardViewModel) adds and takes off the room's hand cards through HandCardApi.
    /// </summary>
    public class AddNewCardTests
    {
        [Fact]
        public async Task AddedCardIsPostedAndTheRoomsCardsComeBack()
        {
            using (var server = new TestServer())
            {
                // The (object) cast gives both branches of the conditional one type, since the two
                // anonymous types differ. Only getroomdetail gets the card list.
                server.Answer = path => TestServer.Envelope(path == "bba01/getroomdetail"
                    ? (object)new { cardlist = new[] { new { cardno = "A08", itemName = "足浴", staffNo = "12" } } }
                    : new { Flg = true });
                HandCardApi.Service = new BBA01Service();
                HandCardApi.RoomId = "r1";

                // The returned string is an OverAllCardModel serialized as JSON and built from the
                // reloaded cardlist: cardno becomes HandNo and itemName becomes ProductName.
                string json = await HandCardApi.AddHandCard(new OverAllCardModel { HandRfId = "A08" });

                Assert.Equal(new[] { "bba01/roomaddcard", "bba01/getroomdetail" }, server.Requests.Select(r => r.Key));
                Assert.Equal("r1", (string)server.Requests[0].Value["roomId"]);
                Assert.Equal("A08", (string)server.Requests[0].Value["cardNo"]);
                var overall = JsonConvert.DeserializeObject<OverAllCardModel>(json);
                Assert.Equal("A08", Assert.Single(overall.HandCardDetailDatas).HandNo);
                Assert.Equal("足浴", Assert.Single(overall.CardDetailDatas).ProductName);
            }
        }

        [Fact]
        public async Task CardNotInTheRoomIsNotTakenOff()
        {
            using (var server = new TestServer().Returns(new { cardlist = new[] { new { cardno = "A08" } } }))
            {
                HandCardApi.Service = new BBA01Service();
                HandCardApi.RoomId = "r1";

                // B99 is not among the room's cards, so null comes back and the recorded path is
                // the room-detail read.
                Assert.Null(await HandCardApi.UnselectHandCard(new OverAllCardModel { HandRfId = "B99" }));
                Assert.Equal("bba01/getroomdetail", server.Path);
            }
        }
    }
}
