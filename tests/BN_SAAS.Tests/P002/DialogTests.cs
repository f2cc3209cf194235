/*
 * Drives the edit dialogs' service calls against a TestServer opened in a using block in each
 * test. Each test calls one method, then checks the path and JSON body the server recorded and how
 * the method turned the reply into its result. A refusal is staged by replacing server.Answer with
 * a function of the request path that returns TestServer.Envelope with an error code and message.
 * The answer in place before a call is the one that call receives, so a test can check success and
 * then refusal in order on the same server.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BDA01;
using BDA01.Common;
using BDA01.IServices;
using BDA01.Models;
using BN_Base.Payload;
using Newtonsoft.Json.Linq;
using Utility.Tool.Controls.Receiver;
using Xunit;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;

namespace BN_SAAS.Tests.P002
{
    /// <summary>
    /// 钟工窗口的修改对话框 (卡号、剩余时间、牌数、分配房间、换人、位置、换房、选项目) 的请求与结果
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// xUnit builds a new DialogTests instance for each test, so each test gets its own
        /// BDA01Service, held through IBDA01Service.
        /// </summary>
        private readonly IBDA01Service service = new BDA01Service();

        [Fact]
        public async Task ChangeCardNoSendsOldAndNewCard()
        {
            using (var server = new TestServer())
            {
                // With the default answer the call succeeds: Item1 is true and Item2 is JSON text
                // whose code is "0", which the last assertion parses.
                Tuple<bool, string> result = await service.ChangeCardNoAsync("C1", "S1", "H01", "H02", 1);

                Assert.Equal("bda01/changecardno", server.Path);
                Assert.Equal("H01", (string)server.Body["oldCardNo"]);
                Assert.Equal("H02", (string)server.Body["newCardNo"]);
                Assert.True(result.Item1);
                Assert.Equal("0", (string)JObject.Parse(result.Item2)["code"]);
            }
        }

        [Fact]
        public async Task RefusedChangeGivesTheServersMessage()
        {
            using (var server = new TestServer())
            {
                // The server refuses with code "3001", but the assertions below show the method
                // does not pass that code on. It reports "1" and keeps the server's msg, so
                // callers only tell "0" for success from "1" for failure.
                server.Answer = path => TestServer.Envelope(null, "3001", "卡号已被使用");
                Tuple<bool, string> result = await service.ChangeCardNoAsync("C1", "S1", "H01", "H02", 1);

                JObject answer = JObject.Parse(result.Item2);
                Assert.Equal("1", (string)answer["code"]);
                Assert.Equal("卡号已被使用", (string)answer["msg"]);
            }
        }

        [Fact]
        public async Task ChangeRemainingTimeSendsTheMinutes()
        {
            using (var server = new TestServer())
            {
                // The minutes go into the body as "times", an int, next to the staff id; 45 sent
                // must arrive as 45.
                Tuple<bool, string> result = await service.ChangeLeftTimeTask("C1", "S1", 45);

                Assert.Equal("bda01/changelefttime", server.Path);
                Assert.Equal(45, (int)server.Body["times"]);
                Assert.Equal("S1", (string)server.Body["staffId"]);
                Assert.Equal("0", (string)JObject.Parse(result.Item2)["code"]);
            }
        }

        [Fact]
        public void ChangeRoundsAnswersTheNewRounds()
        {
            using (var server = new TestServer())
            {
                // ChangeRounds is synchronous and takes the entity already serialized with ToJson
                // plus a token. The body keys keep the entity's property case (RunId).
                string json = new ChangeRoundsEntity { RunId = 3, StaffId = "S1" }.ToJson();
                JObject result = JObject.Parse(service.ChangeRounds(json, "token"));

                Assert.Equal("bda01/changerounds", server.Path);
                Assert.Equal(3, (int)server.Body["RunId"]);
                // On success the reply carries rState "1" and a KeyCode equal to the RunId sent
                // (3).
                Assert.Equal("1", (string)result["rState"]);
                Assert.Equal(3, (int)result["KeyCode"]);

                // The same JSON refused with "3002" gives rState "0" rather than an exception.
                server.Answer = path => TestServer.Envelope(null, "3002", "牌数超出");
                Assert.Equal("0", (string)JObject.Parse(service.ChangeRounds(json, "token"))["rState"]);
            }
        }

        [Fact]
        public void ChangeAssignedRoomReportsProgress()
        {
            var progress = new List<string>();
            using (var server = new TestServer())
            {
                // The first argument is a progress callback: List.Add collects each message, and
                // the method also returns true on success.
                Assert.True(service.BDA01_T008_C(progress.Add, "O9", "C03"));

                Assert.Equal("bda01/changeassignroom", server.Path);
                Assert.Equal("O9", (string)server.Body["orderId"]);
                Assert.Equal("C03", (string)server.Body["roomNo"]);
                // Only the last progress message, the success text, is checked, so earlier
                // progress lines can change without breaking this test.
                Assert.Equal("更改成功", progress[progress.Count - 1]);
            }
        }

        [Fact]
        public void ChangeStaffRefusesAnUnknownStaff()
        {
            using (var server = new TestServer())
            {
                // PubFunc.StaffDefComn is a static lookup by staff number. With the default answer
                // the reply has no staffInfo and the method returns true, which here marks the
                // number as not found.
                Assert.True(PubFunc.StaffDefComn("099"));
                Assert.Equal("bda01/getstaffinfobystaffnoorstaffuid", server.Path);
                Assert.Equal("099", (string)server.Body["staffNo"]);

                // Once the reply holds a staffInfo with id and staffNo, the same check returns
                // false.
                server.Answer = path => TestServer.Envelope(new { staffInfo = new { id = "S2", staffNo = "020" } });
                Assert.False(PubFunc.StaffDefComn("020"));
            }
        }

        [Fact]
        public async Task PositionChangeChecksTheStaffThenSendsIt()
        {
            using (var server = new TestServer())
            {
                // The answer depends on the path. Only the staff lookup gets a staffInfo, and
                // every other request gets an envelope with no data, so the position change below
                // succeeds without data.
                server.Answer = path => TestServer.Envelope(path == "bda01/getstaffinfobystaffnoorstaffuid" ? new { staffInfo = new { id = "S1", staffNo = "018" } } : null);
                Res<bool> found = await service.checkStaff("018");
                Res<bool> updated = service.updateChangeStaff("018", "领班");

                Assert.True(found.isSucceed);
                // Requests keeps each call in order. Index 1 is the position change because
                // checkStaff made the lookup at index 0.
                Assert.Equal("bda01/changeposition", server.Requests[1].Key);
                Assert.Equal("018", (string)server.Requests[1].Value["staffNo"]);
                Assert.Equal("领班", (string)server.Requests[1].Value["position"]);
                Assert.True(updated.isSucceed);

                // From here every path answers with no data, so the lookup below finds nobody.
                server.Answer = path => TestServer.Envelope(null);
                // checkStaffYakushoku fails, yet body and its Item2 are still present. GetMessage
                // turns that item's StaffJobDtaiCd plus the staff number into the not-found text.
                Res<Tuple<bool, EM_AFI02_STAFF_INFO>> unknown = service.checkStaffYakushoku("099", "1");
                Assert.False(unknown.isSucceed);
                Assert.Equal("没有此员工", WindowShowDialog.GetMessage(unknown.body.Item2.StaffJobDtaiCd, "099"));
            }
        }

        [Fact]
        public void RoomChangeGoesToTheRoomsServiceAndShowsItsRefusal()
        {
            using (var server = new TestServer())
            {
                // The room change lives in BBA01Service, not the staff service, and a new instance
                // is made for each call. roomNo is the current room and toRoomNo the target.
                Res<bool> res = new BBA01.Services.BBA01Service().UpdateChangeRoom("A01", "A02");

                Assert.Equal("bba01/changeroom", server.Path);
                Assert.Equal("A01", (string)server.Body["roomNo"]);
                Assert.Equal("A02", (string)server.Body["toRoomNo"]);
                Assert.True(res.isSucceed);

                // A refusal raises no exception; the result carries a messageCode instead, and
                // GetMessage with the two extra arguments resolves it to the server's message.
                server.Answer = path => TestServer.Envelope(null, "2001", "房间已占用");
                res = new BBA01.Services.BBA01Service().UpdateChangeRoom("A01", "A02");
                Assert.False(res.isSucceed);
                Assert.Equal("房间已占用", WindowShowDialog.GetMessage(res.messageCode, "更新（部屋番号）", "BBA01_部屋テーブル"));
            }
        }

        [Fact]
        public void ItemPickerListsTheStaffsServiceItems()
        {
            // The lookup reply carries the staff's serverItem list. times is a number here but is
            // read back as the string "60".
            var data = new { staffInfo = new { id = "S1" }, serverItem = new[] { new { item_id = "I1", itemName = "足疗", times = 60, typeId = "2", isAssign = "1" } } };
            using (var server = new TestServer().Returns(data))
            {
                List<ServerItemModel> items = null;
                // The list arrives through a callback. The assertions run right after the call, so
                // the callback has been invoked by the time GetServerItemList returns.
                service.GetServerItemList("018", d => items = d);

                Assert.Equal("bda01/getstaffinfobystaffnoorstaffuid", server.Path);
                Assert.Equal("018", (string)server.Body["staffNo"]);
                ServerItemModel item = Assert.Single(items);
                // Fields map item_id to Ysb301, itemName to Ysb302, times to Ysb304 and isAssign
                // to Ysb305.
                Assert.Equal("I1", item.Ysb301);
                Assert.Equal("足疗", item.Ysb302);
                Assert.Equal("60", item.Ysb304);
                Assert.Equal("1", item.Ysb305);
            }
        }

        [Fact]
        public void ChangeOfAQueuedOrdersItemSendsOrderAndItem()
        {
            using (var server = new TestServer())
            {
                // The argument is an object serialized as the body; orderId and itemId reach the
                // server under the same names.
                service.EditJsWaiting(new { orderId = "W1", itemId = "I2", itemName = "足疗" });

                Assert.Equal("bda01/editjswaiting", server.Path);
                Assert.Equal("W1", (string)server.Body["orderId"]);
                Assert.Equal("I2", (string)server.Body["itemId"]);
            }
        }

        [Fact]
        public void RefusedItemChangeOfAQueuedOrderThrows()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "3002", "该单已分配");
                // Unlike the card-number change, a refused queued-order edit throws BnException
                // carrying the server's msg.
                var ex = Assert.Throws<BN_Base.Comm.BnException>(() => service.EditJsWaiting(new { orderId = "W1", itemId = "I2" }));
                Assert.Equal("该单已分配", ex.Message);
            }
        }
    }
}
