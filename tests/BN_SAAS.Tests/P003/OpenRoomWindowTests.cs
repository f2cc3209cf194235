/*
 * Checks the calls behind the open-room window: reading a room's detail by id and, through
 * CheckOpenCard, by room and guest number; a key-card lookup whose empty answer must become
 * QUERY_NO_DATA; and listing a room's hand cards through BAA01Service. Each fact reads the path
 * and body that TestServer recorded.
 */
using System.Linq;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using DRAROTRA.IServices;
using Xunit;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace BN_SAAS.Tests.P003
{
    /// <summary>
    /// The open-room window: the room it opens (QueryRoomDetail, and the key card's room) and the room's hand cards.
    /// </summary>
    public class OpenRoomWindowTests
    {
        private readonly IBBA01Service service = new BBA01Service();

        [Fact]
        public void WindowReadsTheRoomItOpens()
        {
            using (var server = new TestServer().Returns(new { id = "r7", roomNo = "807", roomName = "豪华间" }))
            {
                ResultModel<RoomDetailModel> result = service.QueryRoomDetail(new RoomDetailModel { id = "r7" });

                Assert.Equal("bba01/getroomdetail", server.Path);
                Assert.Equal("r7", (string)server.Body["roomId"]);
                Assert.Equal(AFResult.QUERY_SUCESSFULLY, result.resCode);
                Assert.Equal("807", result.resObject.roomNo);

                // The same payload answers both calls; Requests[1] is the second request, so
                // CheckOpenCard is expected to post getroomdetail keyed by room number and guest
                // number rather than by id.
                service.CheckOpenCard(new CheckOpenCardModel { CROOM = "807", CGSTNO = "G1", CHKINDT = 10 });
                Assert.Equal("bba01/getroomdetail", server.Requests[1].Key);
                Assert.Equal("807", (string)server.Requests[1].Value["roomNo"]);
                Assert.Equal("G1", (string)server.Requests[1].Value["guestNo"]);
            }
        }

        [Fact]
        public void KeyCardOfNoRoomIsNoData()
        {
            // A null payload stands for no matching room, and the result is expected to hold no
            // object.
            using (var server = new TestServer().Returns(null))
            {
                var result = service.CheckOACCard(new CheckOACCardModel { CGSTNO = "G9", CKEYGS = "O", CHKINDT = "10" });

                Assert.Equal(AFResult.QUERY_NO_DATA, result.resCode);
                Assert.Null(result.resObject);
            }
        }

        [Fact]
        public void WindowListsTheRoomsHandCards()
        {
            IBAA01Service baa01 = new BAA01Service();
            // The Order array is read back in its answered order, A08 then A09.
            using (var server = new TestServer().Returns(new { Order = new[] { new { HandCardCode = "A08" }, new { HandCardCode = "A09" } } }))
            {
                var cards = baa01.GetHandCardDetailByRoomId(new { roomId = "r7" }).Result;

                Assert.Equal("baa01/gethandcarddetailbyroomid", server.Path);
                Assert.Equal("r7", (string)server.Body["roomId"]);
                Assert.Equal(new[] { "A08", "A09" }, cards.Order.Select(c => c.HandCardCode));
            }
        }
    }
}
