/*
 * Checks the board's list rows and the technician window against canned server replies. It covers
 * how rows read the server's fields and colour themselves, how moving an order in the waiting
 * queue becomes a pair of bda01/changeorder requests, and how the board's bulk actions (arrange,
 * start, stop) send requests built from the loaded rows and then reload. Queue commands are
 * checked by polling the request count with WaitFor before asserting. Unknown business actions,
 * data-execute codes and batch types are expected to be refused before any request is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BDA01.Helpers.Common;
using BDA01.IServices;
using BDA01.Messages;
using BDA01.Models;
using BDA01.Tool;
using BDA01.ViewModels.JsPosition;
using BDA01.ViewModels.ShowMode2;
using BDA01.ViewModels.StaffOperator;
using BN_Base.Comm;
using BN_Base.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;
using JSOnWaitingViewModel = BDA01.ViewModels.ShowMode2.JSOnWaitingViewModel;
using Common = BDA01.ViewModels.ShowMode2.Common;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;

namespace BN_SAAS.Tests.P002
{
    /// <summary>
    /// 看板 (ShowMode2ViewModel 与其列表) 与钟工窗口的加载、队列、批量与修改
    /// </summary>
    public class BoardTests
    {
        /// <summary>
        /// Each test gets a fresh service, since xUnit creates a new instance for every test.
        /// </summary>
        private readonly IBDA01Service service = new BDA01Service();

        /// <summary>
        /// Polls every 10 ms, at most 1000 times (about 10 s), until count requests are recorded.
        /// On timeout it returns without error, so a missing request shows up as a failing
        /// assertion afterwards.
        /// </summary>
        private static void WaitFor(TestServer server, int count)
        {
            for (int i = 0; i < 1000 && server.Requests.Count < count; i++)
                Thread.Sleep(10);
        }

        [Fact]
        public void TypeAndStatusButtonsShowTheServersCounts()
        {
            using (var server = new TestServer())
            {
                // One Answer serves both lists, chosen by path.
                server.Answer = path => TestServer.Envelope(path == "bda01/getworktypelist"
                    ? (object)new { worktype = new[] { new { id = "1", name = "足疗", count = 6 }, new { id = "9", name = "警告", count = 1 } } }
                    : new { workstatus = new[] { new { code = "1", name = "上钟", count = 3 } } });

                var types = service.GetWorkTypeList().worktype.Select(t => new JSStaffTypeViewModel(null, t)).ToList();
                var status = new JSStaffStatusViewModel(null, service.GetWorkStatusList().workstatus.Single());

                Assert.Equal("足疗", types[0].StaffTypeName);
                Assert.Equal(6, types[0].StaffTypeCount);
                // Only the second type gains a warning sign after its name; the first keeps its
                // name unchanged. Type counts stay numbers, but the status count is shown as the
                // text "3".
                Assert.Equal("警告⚠️", types[1].StaffTypeName);
                Assert.Equal("上钟", status.StaffStatusName);
                Assert.Equal("3", status.StaffStatusCount);
            }
        }

        [Fact]
        public void AssignedAndOnDutyListsReadTheServersFields()
        {
            // createTime is set 30 minutes back, in the reply's own format. The assertion allows
            // 29 so that rounding or time passing during the test does not fail it.
            string created = DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss");
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(path == "bda01/getassignlist"
                    ? (object)new { assignList = new[] { new { roomNo = "A01", staffNo = "018", itemName = "足疗", pushNo = "P1", assignTime = 10, createTime = created } } }
                    : new { ondutyList = new[] { new { staffNo = "020", roomNo = "B02", surplus = 15, startTime = "10:00", endTime = "11:00" } } });

                var assign = new JSOnAssignViewModel(service.GetAssignList().assignList.Single());
                var duty = new JSOndutyViewModel(service.GetOndutyList().ondutyList.Single());

                Assert.Equal("A01", assign.RoomNo);
                Assert.Equal("P1", assign.PushNo);
                Assert.True(assign.HaveWaitingTime >= 29);
                // With this reply the assign row is expected to show the red #FFFFCDD2.
                Assert.Equal("#FFFFCDD2", assign.BackColor);
                // surplus becomes LeftTime as text, and the start and end times are joined with "
                // - ".
                Assert.Equal("15", duty.LeftTime);
                Assert.Equal("10:00 - 11:00", duty.StartAndEndTime);
            }
        }

        /// <summary>
        /// Builds a board whose waiting queue holds one order per argument, with ids W0, W1, … in
        /// list order and JsonIndex taken from the arguments. No request is made.
        /// </summary>
        private static ShowMode2ViewModel BoardWithQueue(params int[] indexes)
        {
            var board = new ShowMode2ViewModel();
            board.JSOnWaitingList = indexes.Select((n, i) => new JSOnWaitingModel { orderId = "W" + i, JsonIndex = n }).ToList();
            return board;
        }

        [Fact]
        public void QueueUpSwapsWithThePreviousOrder()
        {
            ShowMode2ViewModel board = BoardWithQueue(1, 2, 3);
            using (var server = new TestServer())
            {
                // Moving W1 (index 2) up swaps it with W0 (index 1): first W0 is sent with index
                // 2, then W1 with index 1.
                new JSOnWaitingViewModel(board, board.JSOnWaitingList[1]).OnUpOrderCommand.Execute(null);
                WaitFor(server, 2);

                Assert.Equal(new[] { "bda01/changeorder", "bda01/changeorder" }, server.Requests.Select(r => r.Key));
                Assert.Equal("W0", (string)server.Requests[0].Value["orderId"]);
                Assert.Equal(2, (int)server.Requests[0].Value["index"]);
                Assert.Equal("W1", (string)server.Requests[1].Value["orderId"]);
                Assert.Equal(1, (int)server.Requests[1].Value["index"]);
            }
        }

        [Fact]
        public void QueueUpOnTheFirstMovesItToTheEnd()
        {
            ShowMode2ViewModel board = BoardWithQueue(1, 2, 3);
            using (var server = new TestServer())
            {
                // W0 is already first, so it is not swapped. W0 is sent with index 4, one past the
                // highest index 3, and its own JsonIndex is set to 4 as well.
                new JSOnWaitingViewModel(board, board.JSOnWaitingList[0]).OnUpOrderCommand.Execute(null);
                WaitFor(server, 2);

                Assert.Equal("W0", (string)server.Requests[0].Value["orderId"]);
                Assert.Equal(4, (int)server.Requests[0].Value["index"]);
                Assert.Equal(4, board.JSOnWaitingList[0].JsonIndex);
            }
        }

        [Fact]
        public void QueueMoveAtEitherEndWrapsAround()
        {
            ShowMode2ViewModel board = BoardWithQueue(1, 2, 3);
            using (var server = new TestServer())
            {
                // At the top, both requests name W0 with index 4.
                new JSOnWaitingViewModel(board, board.JSOnWaitingList[0]).OnUpOrderCommand.Execute(null);
                WaitFor(server, 2);

                Assert.Equal(new[] { "W0", "W0" }, server.Requests.Select(r => (string)r.Value["orderId"]));
                Assert.Equal(new[] { 4, 4 }, server.Requests.Select(r => (int)r.Value["index"]));
            }

            // A new board is needed because the first move changed JsonIndex values in place.
            board = BoardWithQueue(1, 2, 3);
            using (var server = new TestServer())
            {
                // At the bottom, moving W2 down sends W2 twice with index 0, one below the lowest
                // index 1.
                new JSOnWaitingViewModel(board, board.JSOnWaitingList[2]).OnDownOrderCommand.Execute(null);
                WaitFor(server, 2);

                Assert.Equal(new[] { "W2", "W2" }, server.Requests.Select(r => (string)r.Value["orderId"]));
                Assert.Equal(new[] { 0, 0 }, server.Requests.Select(r => (int)r.Value["index"]));
            }
        }

        [Fact]
        public void QueueDownAndPriority()
        {
            ShowMode2ViewModel board = BoardWithQueue(1, 2, 3);
            using (var server = new TestServer())
            {
                // Down on W0 swaps it with W1: W1 is sent with index 1, then W0 with index 2.
                new JSOnWaitingViewModel(board, board.JSOnWaitingList[0]).OnDownOrderCommand.Execute(null);
                WaitFor(server, 2);
                Assert.Equal("W1", (string)server.Requests[0].Value["orderId"]);
                Assert.Equal(1, (int)server.Requests[0].Value["index"]);
                Assert.Equal(2, (int)server.Requests[1].Value["index"]);

                // After the swap the highest index is still 3, so priority on W1 sends a single
                // request giving it index 4, for three requests in all.
                new JSOnWaitingViewModel(board, board.JSOnWaitingList[1]).OnPriorityOrderCommand.Execute(null);
                WaitFor(server, 3);
                Assert.Equal("W1", (string)server.Requests[2].Value["orderId"]);
                Assert.Equal(4, (int)server.Requests[2].Value["index"]);
            }
        }

        [Fact]
        public void QueueCancelCancelsTheOrder()
        {
            ShowMode2ViewModel board = BoardWithQueue(1);
            using (var server = new TestServer())
            {
                // Cancel posts one bda01/cancelserver request with the row's orderId.
                new JSOnWaitingViewModel(board, board.JSOnWaitingList[0]).OnCancelOrderCommand.Execute(null);
                WaitFor(server, 1);

                Assert.Equal("bda01/cancelserver", server.Path);
                Assert.Equal("W0", (string)server.Body["orderId"]);
            }
        }

        [Fact]
        public async Task UnknownBusinessIsRefused()
        {
            // An action name outside the known set throws BnException.
            await Assert.ThrowsAsync<BnException>(() => BllHelper.DoBusiness(true, "Do.ashx?action=DropAll", "id=1"));
        }

        [Fact]
        public void WaitedLongEnoughShowsRed()
        {
            // Red #FFFFCDD2 when waitTime 20 is over needwaitTime 15, white #FFFFFFFF at 5. Equal
            // values are not tested.
            Assert.Equal("#FFFFCDD2", new JSOnWaitingModel { waitTime = 20, needwaitTime = 15 }.BackColor);
            Assert.Equal("#FFFFFFFF", new JSOnWaitingModel { waitTime = 5, needwaitTime = 15 }.BackColor);
        }

        /// <summary>
        /// 看板重新加载时, 服务器给的待分配、当值与等候列表
        /// </summary>
        private static string BoardAnswer(string path)
        {
            // Paths not listed get an envelope with null data. The waiting list comes back as a
            // bare array, while the other two wrap their rows under a key.
            switch (path)
            {
                case "bda01/getassignlist": return TestServer.Envelope(new { assignList = new[] { new { id = "O1", staffNo = "018", roomNo = "A01", cardNo = "H1" } } });
                case "bda01/getondutylist": return TestServer.Envelope(new { ondutyList = new[] { new { id = 5, staffNo = "020" } } });
                case "bda01/getwaitinglist": return TestServer.Envelope(new[] { new { orderId = "W2" } });
                default: return TestServer.Envelope(null);
            }
        }

        [Fact]
        public async Task AssignFromTheQueueSendsThePushNumberAndTheBoardReloads()
        {
            // The board is created before the message is sent, so it is there to receive it
            // through Messenger.Default.
            var board = new ShowMode2ViewModel();
            using (var server = new TestServer { Answer = BoardAnswer })
            {
                var waiting = new JSOnWaitingModel { orderId = "W1", roomNo = "A01", cardNo = "H1", itemId = "I1" };
                // param carries the action under Constant.ACTION_KEY, which is sent as
                // "Assigning", together with the row's room code, item id and push number P7.
                var param = new Dictionary<string, object> { { Constant.ACTION_KEY, Constant.Assigning }, { "roomCode", waiting.RoomCode }, { "pushNo", "P7" }, { "itemId", waiting.ItemId } };
                JObject result = await service.AssignWaiting(param);

                // With an accepting reply the result's msg is "success", and the first request is
                // bda01/assignorder.
                Assert.Equal("success", (string)result["msg"]);
                Assert.Equal("bda01/assignorder", server.Requests[0].Key);
                Assert.Equal("Assigning", (string)server.Requests[0].Value["action"]);
                Assert.Equal("P7", (string)server.Requests[0].Value["pushNo"]);

                // An AssignSuccess message makes the board reload. The loop polls until the
                // waiting list fills from the bda01/getwaitinglist reply, which holds W2.
                Messenger.Default.Send(new OnInTimeMessage { Action = "AssignSuccess", Model = Common.getModelOnIntimeByOnWaiting(waiting) });
                for (int i = 0; i < 1000 && board.JSOnWaitingList.Count == 0; i++)
                    Thread.Sleep(10);
                Assert.Equal("W2", board.JSOnWaitingList.Single().orderId);

                server.Answer = path => TestServer.Envelope(null, "1001", "牌号已使用");
                // A refusal puts the server's message in msg instead of "success".
                Assert.Equal("牌号已使用", (string)(await service.AssignWaiting(param))["msg"]);
            }
        }

        [Fact]
        public async Task ArrangeStartAndStopAllThenReload()
        {
            using (var server = new TestServer { Answer = BoardAnswer })
            {
                var board = new ShowMode2ViewModel();
                // Refresh loads the assign list, and its single row O1 is what the bulk actions
                // below work on.
                await board.Refresh();
                Assert.Equal("O1", board.SourceAssign.Single().model.id);

                // Clearing between steps lets each step check its own requests from index 0.
                lock (server.Requests) server.Requests.Clear();
                // ArrangeAllRoom posts row O1 with room C03, records C03 as CurrentRoomNo, then
                // reloads, with bda01/getworktypelist as the first reload request.
                await board.ArrangeAllRoom("C03");
                Assert.Equal("bda01/changeassignroom", server.Requests[0].Key);
                Assert.Equal("O1", (string)server.Requests[0].Value["orderId"]);
                Assert.Equal("C03", (string)server.Requests[0].Value["roomNo"]);
                Assert.Equal("C03", board.CurrentRoomNo);
                Assert.Equal("bda01/getworktypelist", server.Requests[1].Key);

                lock (server.Requests) server.Requests.Clear();
                // Start is keyed by the assign row's cardNo H1.
                await board.StartAllServer();
                Assert.Equal("bda01/startserver", server.Requests[0].Key);
                Assert.Equal("H1", (string)server.Requests[0].Value["cardNo"]);

                lock (server.Requests) server.Requests.Clear();
                // Stop is keyed by the on-duty row's numeric id 5, which is sent as orderId and
                // read back as a long.
                await board.StopAllServer();
                Assert.Equal("bda01/endserver", server.Requests[0].Key);
                Assert.Equal(5, (long)server.Requests[0].Value["orderId"]);
            }
        }

        [Fact]
        public void TechnicianWindowLoadsDetailQueueAndTodaysAmount()
        {
            using (var server = new TestServer())
            {
                server.Answer = path =>
                {
                    switch (path)
                    {
                        case "bda01/getstaffinfobystaffnoorstaffuid":
                            return TestServer.Envelope(new { staffInfo = new { id = "S1", staffNo = "018", roomNo = "A01" }, itemList = new[] { new { orderId = "O1", itemName = "足疗" } } });
                        case "bda01/getwaitinglist":
                            return TestServer.Envelope(new[] { new { orderId = "W1", staffNo = "018" }, new { orderId = "W2", staffNo = "020" } });
                        default:
                            return TestServer.Envelope(new { itemlist = new[] { new { roomNo = "A01", itemName = "足疗", settFlg = 1, num = 2 } } });
                    }
                };
                // Load asks for staff 018 first. Its third request asks for today's service with
                // staffId S1, taken from the first reply.
                var vm = new StaffOperatorViewModel("018", "1", 0);
                vm.Load();

                Assert.Equal("018", (string)server.Requests[0].Value["staffNo"]);
                Assert.Equal("S1", vm.StaffInfo.id);
                Assert.Equal("足疗", vm.SourceServiceItem.Single().ItemName);
                // The waiting reply holds W1 for 018 and W2 for 020; only W1 is kept, so the
                // window's queue is limited to this staff member.
                Assert.Equal("W1", vm.SourceWaiting.Single().model.orderId);
                Assert.Equal("bda01/getstafftodayserver", server.Requests[2].Key);
                Assert.Equal("S1", (string)server.Requests[2].Value["staffId"]);
                StaffTodayAmountViewModel today = vm.SourceTodayAmount.Single();
                Assert.Equal("A01", today.RoomNo);
                // settFlg 1 is shown as the settled text, and num 2 becomes Num.
                Assert.Equal("已结算", today.SettStatus);
                Assert.Equal(2, today.Num);
            }
        }

        [Fact]
        public void CanDoItemsComeFromTheServer()
        {
            using (var server = new TestServer().Returns(new { itemList = new[] { new { name = "足疗", times = 12 } } }))
            {
                // Items are fetched from bda01/getstaffitemlist, and times comes through as a
                // number.
                var items = service.GetStaffItemList(new { staffId = "S1" }).itemList;

                Assert.Equal("bda01/getstaffitemlist", server.Path);
                Assert.Equal(12, items.Single().times);
            }
        }

        [Fact]
        public async Task PositionsAndTheirDetail()
        {
            using (var server = new TestServer())
            {
                // The position list is a bare array; the detail groups its staff rows under
                // retBeforeList.
                server.Answer = path => TestServer.Envelope(path == "bda01/getjspositionlist"
                    ? (object)new[] { new { tagId = "T1", content = "早班" } }
                    : new { staffId = "S1", retBeforeList = new[] { new { workTypes = "足疗", list = new[] { new { id = "S1", overStatus = 1 }, new { id = "S2", overStatus = 0 } } } } });

                // The code is posted as given. RetCode 0 comes with the reply as ResultData, which
                // is read back here as position models.
                DataExecuteResult result = await service.DataExecute(new { code = "appGetAllPosition" });
                Assert.Equal(0, result.RetCode);
                Assert.Equal("早班", result.ResultData.ToObject<List<JsPositionModel>>().Single().content);
                Assert.Equal("appGetAllPosition", (string)server.Requests[0].Value["code"]);

                var detail = service.GetJsPositionDetail(new { tagId = "T1" }).retBeforeList.Single();
                // Each row is built with the staff id S1. Row S1, with overStatus 1, is Collapsed
                // and red #ff0000; row S2, with overStatus 0, is white.
                var rows = detail.Details.Select(d => new JsPositionStaffVM(d, "S1")).ToList();
                Assert.Equal("Collapsed", rows[0].IsVisRow);
                Assert.Equal("#ff0000", rows[0].BackColor);
                Assert.Equal("#ffffff", rows[1].BackColor);
            }
        }

        [Fact]
        public async Task UnknownDataExecuteCodeIsRefusedWithoutARequest()
        {
            using (var server = new TestServer())
            {
                // A code outside the known set gives RetCode 1, and no request is made.
                DataExecuteResult result = await service.DataExecute(new { code = "appDropAll" });
                Assert.Equal(1, result.RetCode);
                Assert.Empty(server.Requests);
            }
        }

        [Fact]
        public void BatchOperationsGoToTheirPaths()
        {
            using (var server = new TestServer())
            {
                // Each listed batch type goes to its own path, in list order: six paths in all,
                // with the staff sent as the staffNos array.
                foreach (var type in BDA01ServiceExtensions.BatchClockTypes)
                    service.BatchClock(type.type, new List<string> { "018", "020" });

                Assert.Equal(new[] { "bda01/batchpunchrecord", "bda01/batchbackwork", "bda01/batchworkovertime", "bda01/batchtempleave", "bda01/batchleavework", "bda01/batchafkwork" },
                    server.Requests.Select(r => r.Key));
                Assert.Equal(new[] { "018", "020" }, server.Requests[0].Value["staffNos"].Select(t => (string)t));
            }
        }

        [Fact]
        public void BatchWithoutStaffOrWithAnUnknownTypeIsRefused()
        {
            using (var server = new TestServer())
            {
                // An empty staff list, and type 9, both throw BnException before any request is
                // recorded.
                Assert.Throws<BnException>(() => service.BatchClock(1, new List<string>()));
                Assert.Throws<BnException>(() => service.BatchClock(9, new List<string> { "018" }));
                Assert.Empty(server.Requests);
            }
        }
    }
}
