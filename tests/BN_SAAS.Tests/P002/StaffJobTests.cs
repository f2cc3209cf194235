/*
 * Checks that each JSStaffInfoModel operation, given the service as its last argument, posts to
 * its own bda01 path. The body fields come partly from the arguments and partly from the model
 * itself, such as staffId, staffNo, orderId and roomNo. Tests that chain several operations
 * compare the server.Requests keys in call order. A refused reply surfaces as a BnException with
 * the server's message, and some operations also change the model's own state, which the tests
 * read back. The last test needs no server and checks only the tile properties.
 */
using System.Collections.Generic;
using System.Linq;
using BDA01.IServices;
using BDA01.Models;
using BN_Base.Comm;
using Xunit;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;

namespace BN_SAAS.Tests.P002
{
    /// <summary>
    /// 钟工的操作 (JSStaffViewModel 经由 JSStaffInfoModel) 到 IBDA01Service 的请求
    /// </summary>
    public class StaffJobTests
    {
        /// <summary>
        /// Handed to each model operation as its last argument.
        /// </summary>
        private readonly IBDA01Service service = new BDA01Service();

        /// <summary>
        /// Builds a fresh model on each call, so a test that calls Staff() twice works on two
        /// models. Its id S1, staffNo 018, orderId O9, roomNo A01 and cardno H77 are the values the
        /// body assertions expect.
        /// </summary>
        private static JSStaffInfoModel Staff()
        {
            return new JSStaffInfoModel { id = "S1", staffNo = "018", orderId = "O9", roomNo = "A01", cardno = "H77" };
        }

        [Fact]
        public void StartServiceSendsItemCardAndRoom()
        {
            using (var server = new TestServer())
            {
                // staffId comes from the model's id, while the item, card and room come from the
                // arguments.
                Staff().StartServer("I5", "H77", "A01", service);

                Assert.Equal("bda01/startserver", server.Path);
                Assert.Equal("S1", (string)server.Body["staffId"]);
                Assert.Equal("I5", (string)server.Body["itemId"]);
                Assert.Equal("H77", (string)server.Body["cardNo"]);
                Assert.Equal("A01", (string)server.Body["roomNo"]);
            }
        }

        [Fact]
        public void AddClockSendsTheOrderItemAndNumber()
        {
            using (var server = new TestServer())
            {
                // orderId is the model's O9. Of the arguments, only the item and the count 2 (sent
                // as num) are checked.
                Staff().AddServer("I6", "R1", "C1", "P1", 2, service);

                Assert.Equal("bda01/addserver", server.Path);
                Assert.Equal("O9", (string)server.Body["orderId"]);
                Assert.Equal("I6", (string)server.Body["itemId"]);
                Assert.Equal(2, (int)server.Body["num"]);
            }
        }

        [Fact]
        public void EndServiceGivesThePrintList()
        {
            // With an empty printlist, the model's FinishedService returns the empty string.
            using (var server = new TestServer().Returns(new { printlist = "" }))
            {
                Assert.Equal("", Staff().FinishedService(service));
                Assert.Equal("bda01/endserver", server.Path);
                Assert.Equal("O9", (string)server.Body["orderId"]);
            }
            // The first server is disposed before this one starts. Here EndServer is called on the
            // service directly with an object and returns the printlist text unchanged, newline
            // included.
            using (new TestServer().Returns(new { printlist = "A01 018\n足疗 60" }))
            {
                Assert.Equal("A01 018\n足疗 60", service.EndServer(new { orderId = "O9" }));
            }
        }

        [Fact]
        public void LeaveAwayAndTemporaryRestEachHaveTheirPath()
        {
            using (var server = new TestServer())
            {
                JSStaffInfoModel staff = Staff();
                staff.LeaveWork(service);
                staff.AfkWork(service);
                staff.StaffTempLeave(service);

                // Three operations give three paths in call order, and each body carries the
                // model's staffNo.
                Assert.Equal(new[] { "bda01/leavework", "bda01/afkwork", "bda01/templeave" }, server.Requests.Select(r => r.Key));
                Assert.All(server.Requests, r => Assert.Equal("018", (string)r.Value["staffNo"]));
            }
        }

        [Fact]
        public void BackToQueueSendsTheRoundType()
        {
            using (var server = new TestServer())
            {
                // The first argument travels as rounds and the second as roundType.
                Staff().BackWork(2, "T3", service);

                Assert.Equal("bda01/backwork", server.Path);
                Assert.Equal(2, (int)server.Body["rounds"]);
                Assert.Equal("T3", (string)server.Body["roundType"]);
            }
        }

        [Fact]
        public void OvertimeStartsAndEnds()
        {
            using (var server = new TestServer())
            {
                // Two separate models are used; the paths depend only on the operation, not on any
                // shared model state.
                Staff().WorkOverTime(service);
                Staff().EndOverTime(service);

                Assert.Equal(new[] { "bda01/workovertime", "bda01/endovertime" }, server.Requests.Select(r => r.Key));
            }
        }

        [Fact]
        public void PunchAndCancelPunch()
        {
            using (var server = new TestServer())
            {
                Staff().PunchRecord(service);
                // CancelPunch takes the staff id explicitly, and that value is what the body
                // carries.
                Staff().CancelPunch("S1", service);

                Assert.Equal(new[] { "bda01/punchrecord", "bda01/cancelpunch" }, server.Requests.Select(r => r.Key));
                Assert.Equal("S1", (string)server.Requests[1].Value["staffId"]);
            }
        }

        [Fact]
        public void PreSettleAndChargeBackSendTheOrders()
        {
            using (var server = new TestServer())
            {
                Staff().StaffPreSett(service);
                Staff().StaffChargeBack(new List<string> { "O1", "O2" }, service);

                Assert.Equal(new[] { "bda01/presett", "bda01/chargeorderback" }, server.Requests.Select(r => r.Key));
                // Pre-settlement sends the model's own orderId, while charge-back sends the given
                // list as the JSON array orderIds.
                Assert.Equal("O9", (string)server.Requests[0].Value["orderId"]);
                Assert.Equal(new[] { "O1", "O2" }, server.Requests[1].Value["orderIds"].Select(t => (string)t));
            }
        }

        [Fact]
        public void AssignTypeItemAndPushNumberChanges()
        {
            using (var server = new TestServer())
            {
                // Each change sends its argument under its own key: typeId, itemId and pushNo.
                Staff().ChangeAssignType("2", service);
                Staff().ChangeServer("O9", "I8", service);
                Staff().ChgPushNo("O9", "P12", service);

                Assert.Equal(new[] { "bda01/chgassigntype", "bda01/changeserver", "bda01/chgpushman" }, server.Requests.Select(r => r.Key));
                Assert.Equal("2", (string)server.Requests[0].Value["typeId"]);
                Assert.Equal("I8", (string)server.Requests[1].Value["itemId"]);
                Assert.Equal("P12", (string)server.Requests[2].Value["pushNo"]);
            }
        }

        [Fact]
        public void NoShowFlagSetsOrClears()
        {
            using (var server = new TestServer())
            {
                JSStaffInfoModel staff = Staff();
                // Status 1 posts to puroverwork and stores 1 in purOverStatus. Status 0 posts to
                // cancelpuroverwork and stores 0, so the field follows the last call.
                staff.SetOverStatus("S1", 1, service);
                Assert.Equal(1, staff.purOverStatus);
                staff.SetOverStatus("S1", 0, service);

                Assert.Equal(new[] { "bda01/puroverwork", "bda01/cancelpuroverwork" }, server.Requests.Select(r => r.Key));
                Assert.Equal(0, staff.purOverStatus);
            }
        }

        [Fact]
        public void ChangeRoomMovesTheStaff()
        {
            using (var server = new TestServer())
            {
                JSStaffInfoModel staff = Staff();
                // roomNo in the body is the model's room before the move, A01. After the call the
                // model's RoomNo reads the new room, B02.
                staff.ChangeRoom("B02", service);

                Assert.Equal("bda01/changeroom", server.Path);
                Assert.Equal("A01", (string)server.Body["roomNo"]);
                Assert.Equal("B02", (string)server.Body["newRoomNo"]);
                Assert.Equal("B02", staff.RoomNo);
            }
        }

        [Fact]
        public void RefusedOperationThrowsTheServersMessage()
        {
            using (var server = new TestServer())
            {
                // Every path now refuses with "2001" and a message.
                server.Answer = path => TestServer.Envelope(null, "2001", "钟工已下班");
                // StartServer returns no failure flag; it throws BnException whose Message is the
                // server's msg.
                var ex = Assert.Throws<BnException>(() => Staff().StartServer("I5", "H77", "A01", service));
                Assert.Equal("钟工已下班", ex.Message);
            }
        }

        [Fact]
        public void TileShowsSelectionWorkAndTime()
        {
            // No server is used here. A working staff (iswork 1) with no time left (surplus 0) and
            // locked (lockStatus 1) shows the colour #FFFFCDD2.
            var staff = new JSStaffInfoModel { iswork = 1, surplus = 0, lockStatus = 1 };
            Assert.Equal("#FFFFCDD2", staff.GetBackColor());
            // Selecting the tile overrides that colour with ColorTypeName.SelectColor.
            staff.ChangeBGColor(true);
            Assert.Equal(BDA01.Methods.ColorTypeName.SelectColor, staff.GetBackColor());
            // LeftTime is empty at surplus 0 and the plain minute count otherwise; for example, 25
            // gives "25".
            Assert.Equal(string.Empty, staff.LeftTime);
            Assert.Equal("Lock", staff.StaffLockIcon);
            staff.surplus = 25;
            Assert.Equal("25", staff.LeftTime);
        }
    }
}
