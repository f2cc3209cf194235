/*
 * Tests login through BAA00Service: the request path and body, the token kept in the static
 * NetUtil.Token, a refusal from the server surfacing as a BnException, and a call to a URL where
 * no test server answers. NetUtil.Token and NetUtil.ServerUrl are static, so each test resets or
 * restores them itself.
 */
using BAA00.Services;
using BN_Base.Comm;
using BN_Base.Net;
using Xunit;

namespace BN_SAAS.Tests.P006
{
    public class LoginTests
    {
        [Fact]
        public void LoginSendsTheUserAndKeepsTheSessionsToken()
        {
            // NetUtil.Token is static, so it is cleared first to show what this login sets.
            NetUtil.Token = null;
            var session = new { userInfo = new { staffId = "S01", name = "张三", code = "8001" }, token = "tok-8001" };
            using (var server = new TestServer().Returns(session))
            {
                var res = new BAA00Service().Login("8001", "secret");
                Assert.Equal("bnbase/loginmod", server.Path);
                Assert.Equal("8001", (string)server.Body["userName"]);
                // Login sends the password as given.
                Assert.Equal("secret", (string)server.Body["password"]);
                Assert.Equal("张三", res.userInfo.name);
                // The token from the answer is stored in NetUtil.Token.
                Assert.Equal("tok-8001", NetUtil.Token);
            }
        }

        [Fact]
        public void RefusedLoginThrowsTheServersMessageAndKeepsNoToken()
        {
            NetUtil.Token = null;
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "1001", "用户名或密码错误");
                var ex = Assert.Throws<BnException>(() => new BAA00Service().Login("8001", "wrong"));
                Assert.Equal("用户名或密码错误", ex.Message);
                // A refused login stores no token.
                Assert.Null(NetUtil.Token);
            }
        }

        [Fact]
        public void LoginWithoutAnAnswerThrows()
        {
            string url;
            using (var server = new TestServer())
            {
                // Takes the URL of a test server that is disposed once the block ends.
                url = NetUtil.ServerUrl;
            }
            // This is read after the using block, and the finally puts it back, so later tests see
            // the same ServerUrl.
            string previous = NetUtil.ServerUrl;
            NetUtil.ServerUrl = url;
            try
            {
                Assert.Throws<BnException>(() => new BAA00Service().Login("8001", "secret"));
            }
            finally
            {
                NetUtil.ServerUrl = previous;
            }
        }
    }
}
