/*
 * Exercises the appointment editor's calls: saving a reservation as new and as edited, reading an
 * order back, and building the seven-day date strip. The service's requests reach a TestServer,
 * which keeps each path with its JSON body. The tests can therefore check both the path and the
 * fields sent, including a nested record list, and how the answer maps onto the detail model.
 */
using System;
using System.Collections.Generic;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Model.JsAppoint;
using BN_Base.ViewModels.JsAppoint;
using Xunit;

namespace BN_SAAS.Tests.P010
{
    /// <summary>
    /// The appointment editor (JsAppointEditViewModel1): its order read back, its save through Execute, its week of dates.
    /// </summary>
    public class AppointEditTests
    {
        /// <summary>
        /// Shared by this class's tests, and each call is answered by the TestServer the test has
        /// open.
        /// </summary>
        private readonly IBNBaseService service = new BNBaseService();

        [Fact]
        public void AppointmentIsSavedAsNewOrEdited()
        {
            var data = new Dictionary<string, object>
            {
                { "appointDate", "2024-05-01 14:00" },
                { "phone", "13800000000" },
                { "orderId", "A1" },
                { "viewRecord", new List<AppointRecordModel> { new AppointRecordModel { Num = 3, JobNum = 1, JuniorNum = 1, UnlimitedNum = 1 } } }
            };
            using (var server = new TestServer())
            {
                // Wait on each task keeps the requests in order, so Requests[0] is the add and
                // Requests[1] the edit.
                service.Execute(() => service.AddNewReserveOrder(data)).Wait();
                service.Execute(() => service.EditReserveOrder(data)).Wait();
                Assert.Equal(new[] { "bnbase/addnewreserveorder", "bnbase/editreserveorder" }, server.Requests.ConvertAll(r => r.Key));
                Assert.Equal("2024-05-01 14:00", (string)server.Requests[0].Value["appointDate"]);
                // The record list goes out as JSON objects, so Num of the first record reads back
                // as 3.
                Assert.Equal(3, (int)server.Requests[1].Value["viewRecord"][0]["Num"]);
            }
        }

        [Fact]
        public void OrderIsReadBackForEditing()
        {
            using (var server = new TestServer().Returns(new { custName = "王", phone = "139", man = 1, women = 2, rooms = new[] { new { roomNo = "V01", isLock = true } } }))
            {
                var detail = service.GetAppointOrderDetail(new { orderId = "A1" });
                Assert.Equal("bnbase/getappointorderdetail", server.Path);
                Assert.Equal("A1", (string)server.Body["orderId"]);
                // The answer has no other field, so it is expected to default to 0, giving 1 + 2 +
                // 0 = 3.
                Assert.Equal(3, detail.man + detail.women + detail.other);
                Assert.True(detail.rooms[0].isLock);
            }
        }

        [Fact]
        public void WeekStartsTodayWithTodaySelected()
        {
            // Codes are yyyy-MM-dd dates from today through today plus six, and only the first day
            // starts selected.
            var days = DateProcess.LoadWeekData();
            Assert.Equal(7, days.Count);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), days[0].Code);
            Assert.Equal(DateTime.Today.AddDays(6).ToString("yyyy-MM-dd"), days[6].Code);
            Assert.True(days[0].IsSelected);
            Assert.False(days[1].IsSelected);
        }
    }
}
