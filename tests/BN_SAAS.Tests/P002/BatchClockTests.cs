/*
 * Replays the requests the batch-operation window sends through IntranetClient, and checks how the
 * service turns them into server calls. A submit carries a comma-separated staff list and an
 * operation type, and is expected to reach that type's batch path with the staff as an array. A
 * staff query asks for each typed account and keeps only those the server knows. A refusal comes
 * back as errorNo 1 with the server's message.
 */
using System.Collections.Generic;
using System.Linq;
using BDA01.IServices;
using BDA01.RequestModels;
using BDA01.ResponseModels;
using BDA01.Services;
using Newtonsoft.Json.Linq;
using Xunit;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;

namespace BN_SAAS.Tests.P002
{
    /// <summary>
    /// 批量操作窗口 (BatchClockViewModel) 的请求: 经 IntranetClient 到 IBDA01Service
    /// </summary>
    public class BatchClockTests
    {
        [Fact]
        public void SubmitRunsTheChosenBatchOperationForTheTypedStaff()
        {
            using (var server = new TestServer())
            {
                // 与 BatchClockViewModel.OnSubmit 所发的相同
                var dict = new[]
                {
                    new KeyValuePair<string, string>("branchno", "1"), new KeyValuePair<string, string>("staffno", "018,020"),
                    new KeyValuePair<string, string>("operType", "2"), new KeyValuePair<string, string>("note", "")
                };
                // RenderData turns the pairs into the body. operType 2 reaches
                // bda01/batchbackwork, and "018,020" is split on the comma into the staffNos
                // array.
                ResponseModel res = IntranetClient.Request("OPERATOR_ACCOUNT", new RequestModel { body = new BDA01Service().RenderData(dict) });

                Assert.Equal(0, res.errorNo);
                Assert.Equal("批量回钟完成", res.glsMessage.finalMessage);
                Assert.Equal("bda01/batchbackwork", server.Path);
                Assert.Equal(new[] { "018", "020" }, server.Body["staffNos"].Select(t => (string)t));
            }
        }

        [Fact]
        public void StaffQueryKeepsTheKnownStaffAndARefusalIsShown()
        {
            using (var server = new TestServer())
            {
                // The answer reads the staffNo of the last recorded request, so each account gets
                // its own reply. Only 018 gets a staffInfo; the space-separated 099 gets null and
                // is left out of CustomersList.
                server.Answer = path => TestServer.Envelope(new { staffInfo = server.Requests.Last().Value["staffNo"].ToString() == "018" ? new { staffNo = "018" } : null });
                ResponseModel res = IntranetClient.Request("QUERY_STAFF", new Dictionary<string, object> { ["body"] = new { branchno = "1", acct = "018 099" } });
                Assert.Equal(0, res.errorNo);
                Assert.Equal(new[] { "018" }, JObject.FromObject(res.body)["CustomersList"].ToObject<string[]>());
                Assert.Equal("bda01/getstaffinfobystaffnoorstaffuid", server.Requests[0].Key);

                server.Answer = path => TestServer.Envelope(null, "1001", "refused");
                // A refusal with the third argument "refused" comes back as errorNo 1 and that
                // text as finalMessage.
                res = IntranetClient.Request("OPERATOR_ACCOUNT", new RequestModel { body = new Dictionary<string, string> { ["staffno"] = "018", ["operType"] = "5" } });
                Assert.Equal(1, res.errorNo);
                Assert.Equal("refused", res.glsMessage.finalMessage);
            }
        }
    }
}
