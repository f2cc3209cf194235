/*
 * Exercises guest-room check-in against a TestServer whose Answer callback returns a canned
 * envelope for each request path, then inspects the recorded requests and the typed replies. The
 * check-in test builds a room view model that fetches empty rooms and price plans through that
 * server before the order is posted, so the routed answers must cover each path it calls. Other
 * facts cover registering and disabling a room card, the deposit top-up through HPay, a refused
 * check-in, the guarantee check and the tick on an in-use row.
 */
using System.Collections.Generic;
using System.Linq;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.ViewModels.KfMode;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BN_SAAS.Tests.P003
{
    /// <summary>
    /// Guest-room check-in (KfViewModel): the room lines pick empty rooms and the order goes to bba01/kfenterroom.
    /// </summary>
    public class KfCheckInTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each fact, so this service is never shared between
        /// tests.
        /// </summary>
        private readonly IBBA01Service service = new BBA01Service();

        /// <summary>
        /// Routes each request path to a fixed envelope: one ID type code, two empty rooms r1 and
        /// r2, one plan P1 with a single day priced 288, and a check-in reply for room r2 numbered
        /// 802. Any other path, such as card registration or lock update, gets an envelope with
        /// null data.
        /// </summary>
        private static string Answer(string path)
        {
            switch (path)
            {
                case "bba01/getsyscode": return TestServer.Envelope(new[] { new { code = "0", vals = "身份证" } });
                case "bba01/getemptyroomlist": return TestServer.Envelope(new[] { new { id = "r1", value = "801" }, new { id = "r2", value = "802" } });
                case "bba01/kfgetcustplanlist": return TestServer.Envelope(new[] { new { PlanNo = "P1", PlanName = "门市价", DrPriceList = new[] { new { priceDate = "2024-05-01", price = 288.0 } } } });
                case "bba01/kfenterroom": return TestServer.Envelope(new[] { new { id = "e1", roomId = "r2", code = "802" } });
            }
            return TestServer.Envelope(null);
        }

        [Fact]
        public void CheckInSendsTheOrderWithItsRoomLines()
        {
            using (var server = new TestServer { Answer = Answer })
            {
                // With r1 excluded, the test expects r2 to be picked from the two empty rooms
                // answered; the later RoomNo 802 and posted RoomId checks depend on that choice.
                var room = new KfRoomViewModel(null, null) { Exclude = new List<string> { "r1" } };
                room.SelectedRoomType = new RoomTypeModel { id = "T1", name = "大床房" };
                // The detail line copies the selected room's id and name, so the posted rooms list
                // carries whatever room the view model chose.
                var detail = new List<dynamic> { new { RoomId = room.SelectedRoomNum.RoomId, RoomName = room.SelectedRoomNum.RoomName, RoomTypeName = "大床房", ComeInTime = "2024-05-01 12:00", OrderExptLeave = "2024-05-02 12:00", DepositAmount = 288.0 } };

                // Result blocks until the asynchronous call finishes, since this fact is
                // synchronous.
                KfReply<KfCheckInRes> result = service.KfComeInCheckIn(new { StaffId = "S1", RoomId = room.model.id }, detail).Result;

                Assert.Equal(200, result.Status);
                Assert.Equal("802", result.Data.RoomNo);
                Assert.Equal(288.0, result.Data.KfRoomInfoPrint.Single().Price);
                // BaseDayPrice is expected to equal the single day price of plan P1 in the routed
                // answer.
                Assert.Equal(288.0, room.BaseDayPrice);
                // Last takes the final kfenterroom request; both the order and its first room line
                // must name r2.
                JToken body = server.Requests.Last(r => r.Key == "bba01/kfenterroom").Value;
                Assert.Equal("r2", (string)body["rooms"][0]["RoomId"]);
                Assert.Equal("r2", (string)body["order"]["RoomId"]);
                Assert.Equal("P1", room.SelectPlan.PlanNo);
            }
        }

        [Fact]
        public void RoomCardsOfALineAreRegisteredAndDisabled()
        {
            using (var server = new TestServer { Answer = Answer })
            {
                var room = new KfRoomViewModel(null, null);
                room.SelectedRoomType = new RoomTypeModel { id = "T1", name = "大床房" };

                // The room id comes from the model the view model selected; with nothing excluded
                // the test expects r1, the first empty room, to appear in the posted body.
                room.SetRoomCard(room.model.id, "2024-05-02 12:00", 1, "RF01");
                KfRoomCardViewModel card = Assert.Single(room.SourceRoomCards);
                Assert.Equal("RF01", card.HandId);
                JToken body = server.Requests.Last(r => r.Key == "bba01/setroomcard").Value;
                Assert.Equal("r1", (string)body["roomId"]);
                Assert.Equal("RF01", (string)body["rfid"]);

                // Disabling is expected to drop the card from the list and post updateroomlock
                // with the card's hand id.
                room.DisableCard(card);
                Assert.Empty(room.SourceRoomCards);
                Assert.Equal("RF01", (string)server.Requests.Last(r => r.Key == "bba01/updateroomlock").Value["card"]);
            }
        }

        [Fact]
        public void DepositTopupIsTheMembersRecharge()
        {
            // Returns makes each request answer with this payload, whose order id O7 the top-up is
            // expected to store as the pay number.
            using (var server = new TestServer().Returns(new { RelationOrderId = "O7" }))
            {
                HPay.temp_pay_info = HPay.From(new KfMemberModel { name = "张三", phone = "13800000000", idCard = "110" }, 200);
                var req = new ApiMemberTopupReq { MemberName = "张三", MemberPhone = "13800000000", MemberIdNumber = "110", MainAmt = 200, RoomID = "r1" };
                // The list names the fields CheckDataForm checks; the second request has a name
                // but no phone, so NoPhone is expected.
                Assert.Equal(PromptResultTypeEnum.AllRight, req.CheckDataForm(new List<string> { "MainAmt" }));
                Assert.Equal(PromptResultTypeEnum.NoPhone, new ApiMemberTopupReq { MemberName = "张三" }.CheckDataForm(new List<string> { "MainAmt" }));

                HPay.Topup(req);

                Assert.Equal("cashier/sellrechgcard", server.Path);
                Assert.Equal(200.0, (double)server.Body["MainAmt"]);
                Assert.Equal("O7", HPay.temp_pay_info.payInfo.no);
                Assert.False(HPay.temp_pay_info.payError);
                // temp_pay_info is static, so it is cleared to keep this payment state out of
                // other tests.
                HPay.temp_pay_info = null;
            }
        }

        [Fact]
        public void RefusedCheckInGivesTheServersMessage()
        {
            // Every path answers with error code 1001 and a message; the reply's ToString is
            // expected to yield that message.
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "房间已入住") })
            {
                KfReply<KfCheckInRes> result = service.KfComeInCheckIn(new { StaffId = "S1" }, new List<dynamic>()).Result;

                Assert.NotEqual(200, result.Status);
                Assert.Equal("房间已入住", result.ToString());
            }
        }

        [Fact]
        public void GuaranteeCheckAnswersWithTheServersStatus()
        {
            // The payload's status and orderId are expected back as the reply's Status and
            // Data.OrderId.
            using (var server = new TestServer().Returns(new { status = 200, orderId = "D9" }))
            {
                KfReply<KfGuaranteeRes> result = service.KfGuaranteeAmt(new { GuaranteeValue = "G1" }).Result;

                Assert.Equal("bba01/kfcheckguarantee", server.Path);
                Assert.Equal("G1", (string)server.Body["GuaranteeValue"]);
                Assert.Equal(200, result.Status);
                Assert.Equal("D9", result.Data.OrderId);
            }
        }

        [Fact]
        public void InUseRoomRowKeepsItsTick()
        {
            // No server is involved; only the IsChecked setter and getter round trip is checked.
            var row = new KfInUseViewModel(new KfInUseModel { roomNo = "801" });

            row.IsChecked = true;
            Assert.True(row.IsChecked);
            row.IsChecked = false;
            Assert.False(row.IsChecked);
        }
    }
}
