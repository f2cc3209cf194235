using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BDA01;
using BDA01.Common;
using BDA01.IServices;
using Newtonsoft.Json.Linq;
using Xunit;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;

namespace BN_SAAS.Tests.P002
{
    /// <summary>
    /// 钟工窗口的修改对话框 (卡号、剩余时间、牌数、分配房间、换人) 的请求与结果
    /// </summary>
    public class DialogTests
    {
        private readonly IBDA01Service service = new BDA01Service();

        [Fact]
        public async Task ChangeCardNoSendsOldAndNewCard()
        {
            using (var server = new TestServer())
            {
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
                string json = new ChangeRoundsEntity { RunId = 3, StaffId = "S1" }.ToJson();
                JObject result = JObject.Parse(service.ChangeRounds(json, "token"));

                Assert.Equal("bda01/changerounds", server.Path);
                Assert.Equal(3, (int)server.Body["RunId"]);
                Assert.Equal("1", (string)result["rState"]);
                Assert.Equal(3, (int)result["KeyCode"]);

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
                Assert.True(service.BDA01_T008_C(progress.Add, "O9", "C03"));

                Assert.Equal("bda01/changeassignroom", server.Path);
                Assert.Equal("O9", (string)server.Body["orderId"]);
                Assert.Equal("C03", (string)server.Body["roomNo"]);
                Assert.Equal("更改成功", progress[progress.Count - 1]);
            }
        }

        [Fact]
        public void ChangeStaffRefusesAnUnknownStaff()
        {
            using (var server = new TestServer())
            {
                Assert.True(PubFunc.StaffDefComn("099"));
                Assert.Equal("bda01/getstaffinfobystaffnoorstaffuid", server.Path);
                Assert.Equal("099", (string)server.Body["staffNo"]);

                server.Answer = path => TestServer.Envelope(new { staffInfo = new { id = "S2", staffNo = "020" } });
                Assert.False(PubFunc.StaffDefComn("020"));
            }
        }
    }
}
