/*
 * Covers IBBA01Service calls against a TestServer. Each test fixes the reply with Returns or with
 * an Answer chosen by path, calls the service, and checks the recorded bba01 paths and bodies plus
 * how the reply was mapped into models. The service reports outcomes in several forms, and the
 * tests pin each one: a thrown exception, a ResponseResult with Success and Message, a response
 * code of "0000" or "9999", a ServiceReply passed to a callback with Code and Msg, or plain
 * returned models. Later tests build KfPlanViewModel from the fetched plan prices to check its
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BBA01.Dto;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.ViewModels.KfMode;
using BN_Base.Comm;
using Xunit;

namespace BN_SAAS.Tests.P003
{
    /// <summary>
    /// The room jobs reach the server through IBBA01Service (bba01/&lt;method&gt;) and its other call forms.
    /// </summary>
    public class BBA01ServiceTests
    {
        private readonly IBBA01Service service = new BBA01Service();

        [Fact]
        public void RoomBoardIsTheServersRoomList()
        {
            // The room fields keep the server's names, so code, floorname and needPayAmount are
            // read back directly.
            var data = new[] { new { code = "801", name = "豪华间", status = 1, statusStr = "使用中", floorname = "8F", cardnos = "A01,A02", start_time = "2024-05-01 10:00", needPayAmount = 128.5 } };
            using (var server = new TestServer().Returns(data))
            {
                List<RoomModel> rooms = service.GetRoomList(new { status = "" });

                Assert.Equal("bba01/getroomlist", server.Path);
                RoomModel room = Assert.Single(rooms);
                Assert.Equal("801", room.code);
                Assert.Equal("8F", room.floorname);
                Assert.Equal(128.5, room.needPayAmount);
            }
        }

        [Fact]
        public void FloorAndTypeSumsAreTheServersLists()
        {
            using (var server = new TestServer())
            {
                // The floor sums answer only getroomfloorsum, and the other branch serves the
                // room-type call. The counts are strings and stay strings.
                server.Answer = path => TestServer.Envelope(path == "bba01/getroomfloorsum"
                    ? (object)new { FloorList = new[] { new { id = "1", name = "8F", roomUseSum = "3", roomAllSum = "10" } } }
                    : new { RoomTypeList = new[] { new { id = "2", name = "豪华间", roomUseSum = "1", roomAllSum = "4" } } });

                var floors = service.GetRoomFloor();
                var types = service.GetRoomType();

                Assert.Equal(new[] { "bba01/getroomfloorsum", "bba01/getroomtypesum" }, server.Requests.Select(r => r.Key));
                Assert.Equal("10", Assert.Single(floors).roomAllSum);
                Assert.Equal("豪华间", Assert.Single(types).name);
            }
        }

        [Fact]
        public void OpenHourlyRoomPostsTheCard()
        {
            using (var server = new TestServer())
            {
                // OpenMassRoom returns true on success, and the anonymous object becomes the body
                // field for field.
                Assert.True(service.OpenMassRoom(new { roomId = "r1", cardNo = "A08", hours = 2 }));

                Assert.Equal("bba01/openmassroom", server.Path);
                Assert.Equal("A08", (string)server.Body["cardNo"]);
                Assert.Equal(2, (int)server.Body["hours"]);
            }
        }

        [Fact]
        public void RefusedOpenIsAnError()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "2001", "手牌已使用");

                // On refusal, OpenRestRoom throws BnException carrying the server's message.
                var ex = Assert.Throws<BnException>(() => service.OpenRestRoom(new { roomId = "r1", cardNo = "A08" }));

                Assert.Equal("手牌已使用", ex.Message);
            }
        }

        [Fact]
        public void RoomDetailDataIsTheDetailFeesAndCards()
        {
            using (var server = new TestServer())
            {
                // getroomdetail gets the room with one card, and every other path, here
                // getroomfee, gets one fee line of 2 at 60.
                server.Answer = path => TestServer.Envelope(path == "bba01/getroomdetail"
                    ? (object)new { id = "r1", roomNo = "801", statusStr = "使用中", cardlist = new[] { new { cardNo = "A01", name = "张三", staffNo = "18" } } }
                    : new[] { new { feeName = "房费", num = 2, price = 60 } });

                // Takes a JSON string, which is forwarded with its RoomId, and makes two requests:
                // detail first, then fee.
                var resp = service.QueryRoomDetailData("{\"RoomId\":\"r1\"}");

                Assert.Equal(new[] { "bba01/getroomdetail", "bba01/getroomfee" }, server.Requests.Select(r => r.Key));
                Assert.Equal("r1", (string)server.Requests[0].Value["RoomId"]);
                Assert.Equal("0000", resp.code);
                // data is a dictionary keyed roomDetail, roomFee and cardList.
                var map = (Dictionary<string, object>)resp.data;
                Assert.Equal("801", ((RoomDetailModel)map["roomDetail"]).roomNo);
                // totalMoney is derived as num times price: 2 × 60 = 120.
                Assert.Equal(120, Assert.Single((List<RoomFeeModel>)map["roomFee"]).totalMoney);
                var card = Assert.Single((IEnumerable<Dictionary<string, object>>)map["cardList"]);
                // Each card becomes a dictionary whose desc joins cardNo, name and staffNo with
                // spaces.
                Assert.Equal("A01 张三 18", card["desc"]);
            }
        }

        [Fact]
        public void RoomDetailFailureIsACode()
        {
            using (var server = new TestServer())
            {
                // The server's error code, here "9001", is reported as "9999" together with the
                // server's message.
                server.Answer = path => TestServer.Envelope(null, "9001", "房间不存在");

                var resp = service.QueryRoomDetailData("{\"RoomId\":\"x\"}");

                Assert.Equal("9999", resp.code);
                Assert.Equal("房间不存在", resp.message);
            }
        }

        [Fact]
        public void RemarkAndAddTimeGoThroughThePartRequest()
        {
            using (var server = new TestServer())
            {
                // Neither call's return is checked, only the two paths and the remark and minutes
                // fields.
                service.SetRemark(new { roomId = "r1", remark = "加床" });
                service.RestAddTime(new { roomId = "r1", minutes = 60 });

                Assert.Equal(new[] { "bba01/setremark", "bba01/restaddtime" }, server.Requests.Select(r => r.Key));
                Assert.Equal("加床", (string)server.Requests[0].Value["remark"]);
                Assert.Equal(60, (int)server.Requests[1].Value["minutes"]);
            }
        }

        [Fact]
        public void RoomCallsAreListedAndHandled()
        {
            using (var server = new TestServer())
            {
                // The calling list answers with one call, and the handling call gets an envelope
                // with no data.
                server.Answer = path => TestServer.Envelope(path == "bba01/getroomcallinglist"
                    ? new[] { new { id = "c1", contId = "k1", cont = "房务员 加钟", roomId = "r1" } }
                    : null);

                ResponseResult list = service.GetRoomCallingDetail(new { RoomId = "r1" });
                ResponseResult dealt = service.DealRoomCalling(new { ID = "c1" });

                Assert.True(list.Success);
                // Data is a List<RoomCallingInfoModel>, with id mapped to ID and cont to
                // CallStatusDesc.
                RoomCallingInfoModel call = Assert.Single((List<RoomCallingInfoModel>)list.Data);
                Assert.Equal("c1", call.ID);
                Assert.Equal("房务员 加钟", call.CallStatusDesc);
                Assert.True(dealt.Success);
                // Handling a call posts to callstaffservice with the call's ID.
                Assert.Equal("bba01/callstaffservice", server.Requests[1].Key);
                Assert.Equal("c1", (string)server.Requests[1].Value["ID"]);
            }
        }

        [Fact]
        public void HandlingACallThatFailsKeepsTheMessage()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "3001", "呼叫已处理");

                // A failure does not throw: Success is false and Message holds the server's msg.
                ResponseResult dealt = service.DealRoomCalling(new { ID = "c1" });

                Assert.False(dealt.Success);
                Assert.Equal("呼叫已处理", dealt.Message);
            }
        }

        [Fact]
        public void RoomOrdersAndPushQueue()
        {
            using (var server = new TestServer())
            {
                // chgpushman refuses, while every other path, including getroomconslist, returns
                // one order row.
                server.Answer = path => path == "bba01/chgpushman"
                    ? TestServer.Envelope(null, "4001", "已是第一位")
                    : TestServer.Envelope(new[] { new { CardNo = "A01", Flg = "0", PushNo = "2" } });
                ServiceReply<List<QueryRoomOrderModel>> orders = null;
                ServiceReply<object> moved = null;

                // Both methods report through a callback. The fields are read right after the
                // calls, so the callbacks have run by the time the methods return.
                service.GetRoomConsList("r1", "u1", reply => orders = reply);
                service.ChangeRoomPushNo(new { CardNo = "A01" }, "0", reply => moved = reply);

                Assert.Equal("bba01/getroomconslist", server.Requests[0].Key);
                Assert.Equal("u1", (string)server.Requests[0].Value["roomUid"]);
                // Success here is Code 1, while the refused queue move reports Code 0 with the
                // server's message. These are not the "0000"/"9999" codes of the room-detail call.
                Assert.Equal(1, orders.Code);
                Assert.Equal("0", Assert.Single(orders.Data).Flg);
                // The second argument of ChangeRoomPushNo is sent as type.
                Assert.Equal("0", (string)server.Requests[1].Value["type"]);
                Assert.Equal(0, moved.Code);
                Assert.Equal("已是第一位", moved.Msg);
            }
        }

        [Fact]
        public void MergeAndBreakRooms()
        {
            // All four calls get the same single-row reply, but only the merge list reads it.
            using (var server = new TestServer().Returns(new[] { new { roomNo = "802", groupRoom = "803", groupKey = "G1" } }))
            {
                var merge = service.GetCanMergeRoomList(new { roomId = "r1" });
                service.MergeRoom(new { roomId = "r1", groupKeys = new[] { "G1" } });
                service.SplitRoom(new { roomId = "r1", toRoomId = "r2", cardNos = new[] { "A01" } });
                service.UnpackRoom(new { roomId = "r1", cardNos = new[] { "A02" } });

                CanMergeRoomModel room = Assert.Single(merge);
                // roomNo maps to BeRoomNo, groupRoom to DirectRoomNo and groupKey to GroupKey.
                Assert.Equal("802", room.BeRoomNo);
                Assert.Equal("803", room.DirectRoomNo);
                Assert.Equal("G1", room.GroupKey);
                Assert.Equal(new[] { "bba01/getcanmergeroomlist", "bba01/mergeroom", "bba01/splitroom", "bba01/unpackroom" }, server.Requests.Select(r => r.Key));
                // groupKeys travels as a JSON array.
                Assert.Equal("G1", (string)server.Requests[1].Value["groupKeys"][0]);
            }
        }

        [Fact]
        public void KfRoomDetailReadsTheServersNames()
        {
            var data = new { roomUid = "u1", roomNo = "501", ordeTtypeName = "大床房", dayPrice = 298, expectCheckoutTime = "2024-05-03 12:00",
                enterList = new[] { new { name = "李四", idenNo = "110" } }, depoList = new[] { new { depoId = "d1", amount = 500 } } };
            using (var server = new TestServer().Returns(data))
            {
                // The reply's field names map to the model's properties, including the nested
                // enterList and depoList.
                KfDRoomModel room = service.KfGetRoomDetailByUid(new { roomUid = "u1" });

                Assert.Equal("bba01/kfgetroomdetailbyuid", server.Path);
                Assert.Equal("501", room.RoomNo);
                Assert.Equal("大床房", room.OrdeTtypeName);
                Assert.Equal(298, room.DayPrice);
                Assert.Equal("李四", Assert.Single(room.EnterList).name);
                Assert.Equal(500, Assert.Single(room.DepoList).amount);
            }
        }

        [Fact]
        public void ExtendStayIsKfStayRoom()
        {
            using (var server = new TestServer())
            {
                // The first call gets the default answer. Answer is then switched, so the second
                // call, with only room_code, is refused.
                service.KfStayRoom(new Dictionary<string, object> { { "room_code", "W01" }, { "end_time", "2024-05-03 12:00:00" }, { "rate_price", 596.0 } });
                server.Answer = path => TestServer.Envelope(null, "5001", "房间已预订");
                // ThrowsAny accepts any exception type; only its message, the server's msg, is
                // checked.
                var refused = Assert.ThrowsAny<System.Exception>(() => service.KfStayRoom(new Dictionary<string, object> { { "room_code", "W01" } }));

                Assert.Equal("bba01/kfstayroom", server.Requests[0].Key);
                Assert.Equal("W01", (string)server.Requests[0].Value["room_code"]);
                // rate_price keeps its double value in the body.
                Assert.Equal(596.0, (double)server.Requests[0].Value["rate_price"]);
                Assert.Equal("房间已预订", refused.Message);
            }
        }

        [Fact]
        public void ExtensionDaysArePricedFromThePlansDayPrices()
        {
            // Three day prices are returned; the first two fall within the stay built below and
            // the third does not.
            using (var server = new TestServer().Returns(new { priceList = new[] { new { defId = "D1", pricDay = "2024-05-02", price = 288.0 }, new { defId = "D2", pricDay = "2024-05-03", price = 318.0 }, new { defId = "D3", pricDay = "2024-06-01", price = 1.0 } } }))
            {
                KfPlanPriceRes res = service.KfGetPlanPriceList(new { planNo = "P1", roomUid = "U1" });
                // The view model is built from the fetched list: pricDay is parsed into priceDate,
                // and defId and price are copied.
                var plan = new KfPlanViewModel(new KfRoomPlanModel
                {
                    InDate = "2024-05-02",
                    OutDate = "2024-05-03",
                    DrPriceList = res.priceList.Select(d => new KfRoomPlanModel.DayPrice { defId = d.defId, priceDate = System.DateTime.Parse(d.pricDay), price = d.price }).ToList()
                });

                Assert.Equal("bba01/kfgetplanpricelist", server.Path);
                // Both the in day and the out day count, so the one source plan holds two days.
                Assert.Equal(2, Assert.Single(plan.SourceDatePlan).info.Count);
                // ChgPrice sums the two counted day prices, 288 + 318 = 606, and leaves the third
                // price out.
                Assert.Equal(606.0, plan.ChgPrice);
                // The single change entry lists the counted days as a comma-separated dateList.
                Assert.Equal("2,3", (string)plan.chgPlanList.Single()["dateList"]);
            }
        }

        [Fact]
        public void ChangeKfRoomSubmitsTheChange()
        {
            using (var server = new TestServer().Returns(new { id = "e1" }))
            {
                // Returns 1 when the server accepts. The submit model is posted with its property
                // names as body keys, and IsClean goes as a JSON bool.
                int row = service.SingleAssignChange_BBA01(new KfChgRoomSubmitModel { RoomNo = "501", PlanNo = "P1", ReasonNo = "R2", IsClean = true });

                Assert.Equal(1, row);
                Assert.Equal("bba01/kfchgroom", server.Path);
                Assert.Equal("501", (string)server.Body["RoomNo"]);
                Assert.Equal("R2", (string)server.Body["ReasonNo"]);
                Assert.True((bool)server.Body["IsClean"]);
            }
        }

        [Fact]
        public void ChangeRoomChoicesComeFromTheDeclaredLists()
        {
            using (var server = new TestServer())
            {
                // The plan list answers kfgetcustplanlist, and every other path gets the come-type
                // list.
                server.Answer = path => TestServer.Envelope(path == "bba01/kfgetcustplanlist"
                    ? (object)new[] { new { PlanNo = "P1", PlanName = "协议价" } }
                    : new[] { new { Id = "MEMBER", srcName = "会员" } });

                var plans = service.GetRoomPlan_BBA01("T2");
                var comeTypes = service.GetListComeType_BBA01();

                // The room type argument is sent as roomTypeNo.
                Assert.Equal("T2", (string)server.Requests[0].Value["roomTypeNo"]);
                Assert.Equal("P1", Assert.Single(plans).PlanNo);
                // Each plan row is also wrapped as planModel, which exposes PlanName.
                Assert.Equal("协议价", plans[0].planModel.PlanName);
                Assert.Equal("bba01/getkfcustsrclist", server.Requests[1].Key);
                // Id maps to OrderTypeNo and srcName to OrderTypeExp.
                Assert.Equal("MEMBER", Assert.Single(comeTypes).OrderTypeNo);
                Assert.Equal("会员", comeTypes[0].OrderTypeExp);
            }
        }

        [Fact]
        public void DepositPayMethodsAndSave()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(path == "bba01/getpaymentmethods"
                    ? (object)new[] { new { id = "1", name = "现金" } }
                    : new { No = "D01", payAmount = 300 });

                // Payment methods come from getpaymentmethods, with name mapped to Name. The
                // deposit save is the second request.
                var methods = service.GetPaymethodAll(new { roomId = "r1" });
                KfDepositModel deposit = service.KfSavehardOrderDeposit(new { roomId = "r1", payType = "1", amount = 300 });

                Assert.Equal("现金", Assert.Single(methods).Name);
                Assert.Equal("bba01/kfsavehardorderdeposit", server.Requests[1].Key);
                Assert.Equal(300, (int)server.Requests[1].Value["amount"]);
                // The saved deposit's No comes from the reply.
                Assert.Equal("D01", deposit.No);
            }
        }

        [Fact]
        public void RoomChangeLogIsTheServersList()
        {
            using (var server = new TestServer().Returns(new[] { new { eventName = "换房", RoomId = "r1", RecordType = "07", OperTime = "202405011200" } }))
            {
                // RecordType and OperTime stay as the server's text.
                var logs = service.KfGetRoomChgLogList(new { roomId = "r1" });

                Assert.Equal("bba01/kfgetroomchgloglist", server.Path);
                KfRoomLogModel log = Assert.Single(logs);
                Assert.Equal("07", log.RecordType);
                Assert.Equal("202405011200", log.OperTime);
            }
        }
    }
}
