/*
 * Checks how BNBaseService handles server answers. A system setting is taken from vals in the
 * answer, and a non-success code throws BnException carrying the server's msg. A server that no
 * longer answers also throws BnException.
 */
using System.Collections.Generic;
using BN_Base.Comm;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Net;
using Xunit;

namespace BN_SAAS.Tests.P010
{
    public class BNBaseServiceTests
    {
        [Fact]
        public void SystemSettingIsReadFromTheServersData()
        {
            IBNBaseService service = new BNBaseService();
            using (var server = new TestServer().Returns(new[] { new { code = "HandType", vals = "AS003" } }))
            {
                Assert.Equal("AS003", service.GetSystemSetting("HandType"));
                Assert.Equal("bnbase/getsyscode", server.Path);
                Assert.Equal("HandType", (string)server.Body["code"]);
            }
        }

        [Fact]
        public void AnotherCodeThrowsTheServersMessage()
        {
            IBNBaseService service = new BNBaseService();
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "1001", "员工不存在");
                // Code 1001 must come out as a BnException whose Message is the server's text.
                var ex = Assert.Throws<BnException>(() => service.GetStaffInfoByStaffNoOrStaffUid(new Dictionary<string, object> { { "RFIDNum", "0A1B2C3D" } }));
                Assert.Equal("员工不存在", ex.Message);
            }
        }

        [Fact]
        public void NoAnswerThrowsBnException()
        {
            IBNBaseService service = new BNBaseService();
            string url;
            // Inside the using, ServerUrl is the TestServer's address. Once the server is
            // disposed, that address has nothing listening on it.
            using (var server = new TestServer())
            {
                url = NetUtil.ServerUrl;
            }
            string previous = NetUtil.ServerUrl;
            NetUtil.ServerUrl = url;
            try
            {
                Assert.Throws<BnException>(() => service.GetTransLog(null));
            }
            finally
            {
                // ServerUrl is static, so it is put back in finally and later tests don't get the
                // dead address.
                NetUtil.ServerUrl = previous;
            }
        }
    }
}
