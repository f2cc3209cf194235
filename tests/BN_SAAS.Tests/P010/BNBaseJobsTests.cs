/*
 * Checks the BN_Base screen requests that go through BNBaseService against a TestServer. Each test
 * sets the answer with Returns or a custom Answer, calls service methods, then asserts the path,
 * the JSON body fields and how the answer is shaped. Answers become lists, single records,
 * callback dictionaries, booleans, or null when nothing matches. Requests records every call in
 * order as path and body, so tests with several calls check the sequence and pick bodies by index.
 * The last test also checks the lines printed for a notification.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Comm;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Model;
using BN_Base.Model.LockerAndDoorModel;
using BN_Utils.PrinterUtils;
using Xunit;

namespace BN_SAAS.Tests.P010
{
    /// <summary>
    /// The requests BN_Base's screens send through BNBaseService and what they make of the answers.
    /// </summary>
    public class BNBaseJobsTests
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own service.
        /// </summary>
        private readonly IBNBaseService service = new BNBaseService();

        [Fact]
        public void AppointmentListIsReadWithItsStaffAndRooms()
        {
            // The nested detList and rooms of the answer must map onto the appointment, with
            // isLock read as a bool.
            var data = new[] { new { orderId = "A1", custName = "王", isLock = 1, detList = new[] { new { staffNo = "8", itemName = "足疗", isLock = 0 } }, rooms = new[] { new { roomNo = "V01", isLock = true } } } };
            using (var server = new TestServer().Returns(data))
            {
                var list = service.GetReserveList(new { date = "2024-05-01", roomNo = "V01" });
                Assert.Equal("bnbase/getreservelist", server.Path);
                Assert.Equal("2024-05-01", (string)server.Body["date"]);
                var appoint = Assert.Single(list);
                Assert.Equal("A1", appoint.orderId);
                Assert.Equal("足疗", appoint.detList.Single().itemName);
                Assert.True(appoint.rooms.Single().isLock);
            }
        }

        [Fact]
        public void AppointmentActionsSendTheOrder()
        {
            using (var server = new TestServer())
            {
                // Each of the six actions must post its own path, in call order. Only the
                // reassignment carries a room, which is why its body is read at index 3.
                service.CancelReserveOrder(new { orderId = "A1" });
                service.LockReserveOrder(new { orderId = "A1" });
                service.CancelLockReserveOrder(new { orderId = "A1" });
                service.ChgReserveAssignOrder(new { orderId = "A1", roomNo = "V02" });
                service.AppointLockRoom(new { orderId = "A1" });
                service.AppointCancelLockRoom(new { orderId = "A1" });
                Assert.Equal(new[] { "bnbase/cancelreserveorder", "bnbase/lockreserveorder", "bnbase/cancellockreserveorder",
                    "bnbase/chgreserveassignorder", "bnbase/appointlockroom", "bnbase/appointcancellockroom" }, server.Requests.Select(r => r.Key));
                Assert.Equal("V02", (string)server.Requests[3].Value["roomNo"]);
            }
        }

        [Fact]
        public void DispatchItemTypesReachTheCallback()
        {
            using (var server = new TestServer().Returns(new { typeList = new[] { new { id = "1", name = "按摩" } } }))
            {
                // The callback receives a dictionary with success, data and msg, and got keeps
                // whatever the last call passed so each step can be checked.
                dynamic got = null;
                service.GetJsServiceItemTypeList(obj => got = obj);
                Assert.Equal("bnbase/getjsserviceitemtypelist", server.Path);
                Assert.True((bool)got["success"]);
                Assert.Equal("按摩", ((IEnumerable<dynamic>)got["data"]).Single().name);

                // A non-success code reaches the callback as success false with the server's msg,
                // not as an exception.
                server.Answer = path => TestServer.Envelope(null, "1001", "无权限");
                service.GetJsServiceItemList("1", obj => got = obj);
                Assert.False((bool)got["success"]);
                Assert.Equal("无权限", (string)got["msg"]);
            }
        }

        [Fact]
        public void DispatchIsAssigned()
        {
            using (var server = new TestServer())
            {
                // With no custom answer set, AssignOrder is expected to return true and send
                // staffNo_D as given.
                Assert.True(service.AssignOrder(new { roomNo = "V01", staffNo_D = "8", manCount = 1 }));
                Assert.Equal("bnbase/assignorder", server.Path);
                Assert.Equal("8", (string)server.Body["staffNo_D"]);
            }
        }

        [Fact]
        public void StaffSearchFindsTheStaffByNumber()
        {
            using (var server = new TestServer().Returns(new { stafflist = new[] { new { staffId = "s8", staffNo = "008", staffName = "李" } } }))
            {
                // The number goes out as staffNo, and the first entry of stafflist is returned; an
                // empty stafflist gives null.
                var staff = service.GetStaffInfoByStaffNoFromSWCTempStaff("008");
                Assert.Equal("bnbase/getstafflist", server.Path);
                Assert.Equal("008", (string)server.Body["staffNo"]);
                Assert.Equal("李", staff.staffName);
            }
            using (new TestServer().Returns(new { stafflist = new object[0] }))
            {
                Assert.Null(service.GetStaffInfoByStaffNoFromSWCTempStaff("009"));
            }
        }

        [Fact]
        public void AuthorisationRefusedGivesTheReason()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "1002", "密码错误");
                // AuthOperation is static and reports a refusal as ok false with the server's msg
                // instead of throwing.
                var res = BN_Base.ViewModels.BaseViewModel.AuthOperation("admin", "1");
                Assert.Equal("bnbase/loginmod", server.Path);
                Assert.False((bool)res["ok"]);
                Assert.Equal("密码错误", res["msg"]);
            }
        }

        [Fact]
        public void CustomerDisplayReadsHandCardsAndAssigns()
        {
            // The answer is a dictionary keyed by card number, so a card's status is read by its
            // key.
            using (var server = new TestServer().Returns(new Dictionary<string, object> { { "A01", new { cardno = "A01", status = 1 } } }))
            {
                Assert.Equal(1, service.HandCardStatusList(null)["A01"].status);
                Assert.Equal("bnbase/handcardstatuslist", server.Path);
            }
            using (var server = new TestServer().Returns(new { assignList = new[] { new { AllottedMins = 90, UnUsedMins = 15 } } }))
            {
                Assert.Equal(90, service.GetAssignList().assignList.Single().AllottedMins);
                Assert.Equal("bnbase/getassignlist", server.Path);
            }
        }

        [Fact]
        public void SoldOutItemsAreListedSetAndRemoved()
        {
            using (var server = new TestServer().Returns(new[] { new { id = "v1", itemName = "啤酒", limitNum = 10, saleNum = 4, surplusNum = 6 } }))
            {
                // surplusNum is taken from the answer (limit 10, sold 4, left 6). The set and
                // remove calls follow in order, and the set body carries limitNum 5.
                Assert.Equal(6, service.GetItemValuationList(null).Single().surplusNum);
                service.SetValuation(new { itemId = "i1", limitNum = 5 });
                service.RemoveValuation(new { id = "v1" });
                Assert.Equal(new[] { "bnbase/getitemvaluationlist", "bnbase/setvaluation", "bnbase/removevaluation" }, server.Requests.Select(r => r.Key));
                Assert.Equal(5, (int)server.Requests[1].Value["limitNum"]);
            }
        }

        [Fact]
        public void DepositHistoriesCarryTheirSums()
        {
            var data = new { list = new[] { new { roomNo = "V01", depoAmount = 200.0 } }, sumData = new[] { new { name = "现金", amount = 200.0 } } };
            using (var server = new TestServer().Returns(data))
            {
                // The filter dictionary is sent as the body, and both list and sumData of the
                // answer are mapped.
                KfDepositRes res = service.KfGetDepositList(new Dictionary<string, string> { { "NoProperty", "V01" } });
                Assert.Equal("bnbase/kfgetdepositlist", server.Path);
                Assert.Equal("V01", (string)server.Body["NoProperty"]);
                Assert.Equal(200.0, res.list.Single().depoAmount);
                Assert.Equal("现金", res.sumData.Single().name);
            }
            using (var server = new TestServer().Returns(new { list = new[] { new { cardNo = "A01", depoAmount = 50.0 } } }))
            {
                Assert.Equal("A01", service.GetHandDepositList(new { cardNo = "A01" }).list.Single().cardNo);
                Assert.Equal("bnbase/gethanddepositlist", server.Path);
            }
        }

        [Fact]
        public void CreditAndCancelListsOfRooms()
        {
            using (var server = new TestServer().Returns(new[] { new { roomNo = "V01", custName = "张", depositAmount = 300.0 } }))
            {
                // The credit list takes a dictionary and the cancel list an anonymous object, and
                // both are sent as given.
                Assert.Equal("张", service.KfGetCreditList(new Dictionary<string, object> { { "CancelFlag", "N" } }).Single().custName);
                Assert.Equal("N", (string)server.Body["CancelFlag"]);
            }
            using (var server = new TestServer().Returns(new[] { new { roomNo = "V02", cancelTime = "10:00", staffName = "王" } }))
            {
                Assert.Equal("V02", service.KfGetCancelList(new { keyword = "V02" }).Single().roomNo);
                Assert.Equal("bnbase/kfgetcancellist", server.Path);
            }
        }

        [Fact]
        public async Task TransferHistoryIsQueriedWithItsFilters()
        {
            using (var server = new TestServer().Returns(new[] { new { oldCardno = "A01", cardno = "A02", allAmt = 30.0 } }))
            {
                // GetTransferList is async and posts to gettranslog, and every filter is expected
                // in the body.
                var list = await service.GetTransferList(new { startDate = "2024-05-01", endDate = "2024-05-02", operId = "8", inCardNo = "A02", outCardNo = "A01" });
                Assert.Equal("bnbase/gettranslog", server.Path);
                Assert.Equal("2024-05-01", (string)server.Body["startDate"]);
                Assert.Equal("8", (string)server.Body["operId"]);
                Assert.Equal("A01", (string)server.Body["outCardNo"]);
                Assert.Equal("A02", list.Single().cardno);
            }
        }

        [Fact]
        public void LockersOfOneKindAreListed()
        {
            // Two of the three lockers have type 0, so GetLockers(0) must return only ids 1 and 3,
            // in the order given.
            var data = new Dictionary<string, LockerModel>
            {
                { "1", new LockerModel { id = "1", type = 0 } },
                { "2", new LockerModel { id = "2", type = 1 } },
                { "3", new LockerModel { id = "3", type = 0 } }
            };
            using (new TestServer().Returns(data))
            {
                Assert.Equal(new[] { "1", "3" }, service.GetLockers(0).Items.Select(l => l.id));
            }
            // A null answer must give an empty Items list rather than null.
            using (new TestServer().Returns(null))
            {
                Assert.Empty(service.GetLockers(1).Items);
            }
        }

        [Fact]
        public void TodaySumAndNotificationsArePrinted()
        {
            using (var server = new TestServer().Returns(new { onCount = new[] { new { name = "在场", num = 12 } } }))
            {
                Assert.Equal(12, service.GetTodaySum().onCount.Single().num);
                Assert.Equal("bnbase/gettodaysum", server.Path);
            }
            var notice = new NotificationModel { name = "停水", remark = "", status = 1, IsSelected = true };
            // The returned string is the server's data, and the list goes out as a JSON array
            // whose first element carries name.
            using (var server = new TestServer().Returns("N001"))
            {
                Assert.Equal("N001", service.InsertIntoTb_NotificationRecord(new List<NotificationModel> { notice }));
                Assert.Equal("bnbase/insertintotb_notificationrecord", server.Path);
                Assert.Equal("停水", (string)server.Body[0]["name"]);
            }
            // The printed lines are expected to hold name, type 0 and status, leaving out the
            // empty remark and IsSelected.
            Assert.Equal(new[] { "name: 停水", "type: 0", "status: 1" }, MyPrinter.Lines(notice));
        }
    }
}
