/*
 * Drives room and guest-room window actions against TestServer: each fact sends a request through
 * a service, proxy, business class or view model, then checks the path and body the server
 * recorded and how the envelope is turned into the caller's result. Success cases use a server
 * created without a payload, and failures swap Answer for an envelope carrying an error code and
 * message. Static state, RoomLeaveProxy.mList and the RouterClientSocket instance, is set or used
 * directly by the tests.
 */
using System.Linq;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.ViewModels.RoomDetial1;
using BN_Base.Common;
using BN_WS.WS_04_WorkingTime_V2;
using BN_WS.WS_08_Calendar;
using Xunit;

namespace BN_SAAS.Tests.P003
{
    /// <summary>
    /// Room and guest-room windows brought in from the first commit: the leave panel, credit check-out and
    /// deposit refund, the change-room card making, guest registration, the single-room screen and the board's member pick.
    /// </summary>
    public class RoomWindowJobsTests
    {
        private readonly IBBA01Service service = new BBA01Service();

        [Fact]
        public void LeavePanelListsTheRoomsCardsAndLeavesTheRoom()
        {
            // mList is static and set before the view model reads it; the leave list is expected
            // to start with an all entry, then one entry per card name.
            RoomLeaveProxy.mList = new System.Collections.Generic.List<CardInfo> { new CardInfo { name = "A01" }, new CardInfo { name = "A02" } };
            var leave = new LeaveRoomViewModel(null);
            leave.InitRoomLeaveCard();
            Assert.Equal(new[] { "全部", "A01", "A02" }, leave.SourceLeaveCard.Select(c => c.HandNo));

            using (var server = new TestServer())
            {
                // The call is expected to post leaveroom with the room number and give true, then
                // false once the server answers error 3001.
                Assert.True(RoomLeaveModifyWs.D(45, new { roomId = "r1", roomNo = "801" }).Result);
                Assert.Equal("bba01/leaveroom", server.Path);
                Assert.Equal("801", (string)server.Body["roomNo"]);

                server.Answer = path => TestServer.Envelope(null, "3001", "房间未结账");
                Assert.False(RoomLeaveModifyWs.D(45, new { roomId = "r1" }).Result);
            }
        }

        [Fact]
        public void CreditCheckOutAndDepositRefundPostTheirCodesToTheGuestRoomMethods()
        {
            var http = new HttpUtils();
            using (var server = new TestServer())
            {
                // Code KF0047 is expected to route to kftempcredit and KF0007 to
                // kfclearorderdeposit; the object is posted as given, so its fields sit under
                // data.
                string json = http.PostAsync("KF0047", new { code = "KF0047", data = new { pCusId = "c9", pUseCard = 1 } }).Result;
                Assert.Equal("bba01/kftempcredit", server.Path);
                Assert.Equal("c9", (string)server.Body["data"]["pCusId"]);
                // GetData reads the envelope: State is true on success, and false with the
                // server's message on an error.
                Assert.True(HttpBLl.Create().GetData(json).State);

                server.Requests.Clear();
                server.Answer = path => TestServer.Envelope(null, "4001", "押金已退");
                var refused = HttpBLl.Create().GetData(http.PostAsync("KF0007", new { code = "KF0007", data = new { pId = "d1" } }).Result);
                Assert.Equal("bba01/kfclearorderdeposit", server.Path);
                Assert.False(refused.State);
                Assert.Equal("押金已退", refused.Msg);
            }
        }

        [Fact]
        public void ChangedRoomsGuestsGetTheirCardsRegistered()
        {
            using (var server = new TestServer())
            {
                // The card number and the separate order id argument are expected in the
                // setroomcard body as rfid and orderId.
                service.SetRfid(new KfMakeRfid { RoomId = "802", EndTime = "2024-05-03 12:00", AlixType = 1, RfidNo = "E001" }, "o7", false);
                Assert.Equal("bba01/setroomcard", server.Path);
                Assert.Equal("E001", (string)server.Body["rfid"]);
                Assert.Equal("o7", (string)server.Body["orderId"]);
            }
        }

        [Fact]
        public void GuestRegistrationLoadsAreasAndPostsTheGuest()
        {
            using (var server = new TestServer().Returns(new[] { new { areaId = "3201", areaName = "南京市", parentId = "32", level = 2 } }))
            {
                // areacode is expected to be posted as parentId, and the single returned area's
                // areaName read back as areaname.
                var cities = service.getCityList(new KfAreaModel { areacode = "32" });
                Assert.Equal("bba01/kfgetarealist", server.Path);
                Assert.Equal("32", (string)server.Body["parentId"]);
                Assert.Equal("南京市", Assert.Single(cities).areaname);
            }
            using (var server = new TestServer())
            {
                // WriteClece takes the guest as a JSON string and is expected to post it to
                // kfaddenterinfo and return an empty string on success; on an error envelope
                // ParamResult must report failure.
                string error = BBA01.RouterClientSocket.Instance.WriteClece("{\"Name\":\"李四\",\"idenId\":\"320102199001011234\",\"roomNo\":\"803\"}");
                Assert.Equal(string.Empty, error);
                Assert.Equal("bba01/kfaddenterinfo", server.Path);
                Assert.Equal("803", (string)server.Body["roomNo"]);

                server.Answer = path => TestServer.Envelope(null, "5001", "证件号有误");
                Assert.False(service.ParamResult(BBA01.RouterClientSocket.Instance.WriteClece("{}")).Success);
            }
        }

        [Fact]
        public void SingleRoomScreenReadsTheRoomAndMarksItsPlan()
        {
            using (var server = new TestServer())
            {
                // One callback serves both calls, answering the room for getroomdetail and a plan
                // list for any other path; the room's planId p2 should mark only that plan as
                // selected.
                server.Answer = path => TestServer.Envelope(path == "bba01/getroomdetail"
                    ? (object)new { id = "r5", roomNo = "805", floorName = "8F", roomName = "豪华间", planId = "p2" }
                    : new[] { new { id = "p1", name = "钟点" }, new { id = "p2", name = "全天" } });

                RoomDetailModel room = service.GetRoomDetailModelByRoomId("r5");
                var plans = service.GetRoomPlanViewModel(room);

                // The room must be read before its plans are listed, so exactly two requests come
                // in this order.
                Assert.Equal(new[] { "bba01/getroomdetail", "bba01/getroomplanlist" }, server.Requests.Select(r => r.Key));
                // Flat fields of the detail payload are expected inside RoomInfo, roomNo as RoomNo
                // and floorName as RoomFloor.
                Assert.Equal("805", room.RoomInfo.RoomNo);
                Assert.Equal("8F", room.RoomInfo.RoomFloor);
                Assert.Equal("p2", plans.Single(p => p.IsSelsect).CMD);
            }
        }
        [Fact]
        public void FeePlanPanelChangesThePlan()
        {
            using (var server = new TestServer())
            {
                // The key nextRoomId carries the plan and is expected as planId in the
                // changefeeplan body.
                var result = BBA01.BLL.CorrespondenceReleationBLL.UpdateCorrespondenceRelationByRoomId("r1", new System.Collections.Generic.Dictionary<string, object> { { "nextRoomId", "p3" }, { "nextRoomName", "B2方案" } });
                Assert.True(result.Success);
                Assert.Equal("bba01/changefeeplan", server.Path);
                Assert.Equal("p3", (string)server.Body["planId"]);
            }
        }

        [Fact]
        public void ChangeRoomOffersTheEmptyRoomsPlansAndMovesTheStay()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(new[] { new { id = "p1", name = "钟点" } });

                // r9 is posted as roomId, and each returned plan is expected to carry it as
                // RoomId.
                var plans = BBA01.Service.RoomService.Instance.GetRoomPlan("r9", System.DateTime.Today, System.DateTime.Today).ResultData.Plans;
                Assert.Equal("bba01/getroomplanlist", server.Path);
                Assert.Equal("r9", (string)server.Body["roomId"]);
                Assert.Equal("r9", Assert.Single(plans).RoomId);

                server.Requests.Clear();
                server.Answer = path => TestServer.Envelope(true);
                // RoomId is expected as toRoomId, and CleaningMovingClass 3 as clean true in the
                // changeroom body.
                var moved = BBA01.Service.RoomService.Instance.MoveNotOnlyRoom(new System.Collections.Generic.Dictionary<string, object>
                {
                    { "StayId", "r1" }, { "RoomId", "r9" }, { "RoomTypeId", "p1" }, { "CleaningMovingClass", "3" }
                }).Result;
                Assert.False(moved.IsError);
                Assert.Equal("bba01/changeroom", server.Path);
                Assert.Equal("r9", (string)server.Body["toRoomId"]);
                Assert.True((bool)server.Body["clean"]);
            }
        }
        [Fact]
        public void AGuestNotYetLeftChecksTheCardsOpenBillAndLeavesEarly()
        {
            var guest = new KfEnterInfo { id = "c1", cardId = "k1", cardno = "A01" };
            // The leave button shows while leaveTime is unset and hides once it has a value.
            Assert.Equal("Visible", new BBA01.ViewModels.KfMode.KfDPersonViewModel(null, guest).IsVisLeaveBtn);
            guest.leaveTime = "2024-05-02 12:00";
            Assert.Equal("Hidden", new BBA01.ViewModels.KfMode.KfDPersonViewModel(null, guest).IsVisLeaveBtn);

            using (var server = new TestServer().Returns(new { orderinfo = new[] { new { itemName = "啤酒", num = 2, price = 15, discAmount = 5 } } }))
            {
                var unsettled = new KfHouseList();
                // A null from Load means no error; the card number is posted, and an item of 2 at
                // 15 with 5 off gives Amount 25.
                Assert.Null(unsettled.Load(guest));
                Assert.Equal("bea01/getorderlistbycardnooruid", server.Path);
                Assert.Equal("A01", (string)server.Body["cardno"]);
                var item = Assert.Single(unsettled.NoLeaveRansV2);
                Assert.Equal("啤酒", item.ItemName);
                Assert.Equal(25, item.Amount);
            }
            using (var server = new TestServer())
            {
                var leave = new BBA01.ViewModels.KfMode.KfDetailViewModel.LeaveService();
                // From wraps the leave reply: D1 0 means success, and on failure D2 carries the
                // server's message.
                var reply = BBA01.ResponseObject<string>.From(leave.LeaveRoomV3("u1", new BBA01.DBLiInfo { HouseId = "u1", CheckAcountAction = "1", RealConsume = 30 }));
                Assert.Equal(0, reply.D1);
                Assert.Equal("bba01/kfleaveearly", server.Path);
                Assert.Equal("u1", (string)server.Body["HouseId"]);

                server.Answer = path => TestServer.Envelope(null, "6001", "有未结账款");
                reply = BBA01.ResponseObject<string>.From(leave.LeaveRoomV3("u1", new BBA01.DBLiInfo { HouseId = "u1" }));
                Assert.NotEqual(0, reply.D1);
                Assert.Equal("有未结账款", reply.D2);
            }
        }

        [Fact]
        public void BoardMemberPickListsInHouseMembersWithTheirRooms()
        {
            using (var server = new TestServer().Returns(new[] { new { name = "张三", cardNo = "M01", roomNo = "801" } }))
            {
                // An empty MemberKey is expected to be posted as an empty key, and each member
                // keeps its room number.
                var list = service.KfGetMemberList(new KfMemberModel { MemberKey = "" }).Result;

                Assert.Equal("bba01/getmemberlist", server.Path);
                Assert.Equal("", (string)server.Body["key"]);
                Assert.Equal("801", list.Single().roomNo);
            }
        }
    }
}
