/*
 * Tests BAA00Service against TestServer. The password reset must send MD5 digests, today's notices
 * must come back as typed rows with their delete mark and date, and an empty answer must give an
 * empty list. The last case calls the licence check with no server.
 */
using System.Linq;
using System.Threading.Tasks;
using BAA00.Services;
using BAA00_Shared;
using BN_Base.Encryption;
using Xunit;

namespace BN_SAAS.Tests.P006
{
    public class BAA00ServiceTests
    {
        [Fact]
        public async Task ResetPassSendsTheMd5OfEachPassword()
        {
            // as ResetPassViewModel.OnSubmit: MD5 of the old, new and confirmed password (8 characters)
            using (var server = new TestServer().Returns(true))
            {
                bool ok = await new BAA00Service().ResetPass("8001", MD5Helper.getMD5FromString("11112222"),
                    MD5Helper.getMD5FromString("12345678"), MD5Helper.getMD5FromString("12345678"));
                Assert.True(ok);
                Assert.Equal("baa00/resetpass", server.Path);
                Assert.Equal("8001", (string)server.Body["userName"]);
                // The new and confirmed passwords are the same, so both fields carry the same
                // digest.
                Assert.Equal("254a4a79ca1f096b3712674ad1bdebda", (string)server.Body["newPasswd"]);
                Assert.Equal("254a4a79ca1f096b3712674ad1bdebda", (string)server.Body["confirmPasswd"]);
                // Only the old digest's length is checked: 32 hex characters.
                Assert.Equal(32, ((string)server.Body["oldPasswd"]).Length);
            }
        }

        [Fact]
        public void TodaysNoticesAreReadWithTheirState()
        {
            var notices = new[]
            {
                new { TITLE = "停水通知", CONTENT = "明日停水", CREATEDATE = "2024-05-01 08:00:00", DELMARK = 0, DELDATE = (string)null },
                new { TITLE = "已处理", CONTENT = "x", CREATEDATE = "2024-05-01 07:00:00", DELMARK = 1, DELDATE = "2024-05-01 07:30:00" }
            };
            using (var server = new TestServer().Returns(notices))
            {
                var list = new BAA00Service().GetTodyNotice();
                Assert.Equal("baa00/gettodynotice", server.Path);
                // Both rows are returned, and DELMARK tells the open notice from the handled one.
                Assert.Equal(new[] { "停水通知" }, list.Where(n => n.DELMARK == 0).Select(n => n.TITLE));
                // The handled notice keeps its DELDATE text as sent.
                Assert.Equal("2024-05-01 07:30:00", list.Single(n => n.DELMARK == 1).DELDATE);
            }
        }

        [Fact]
        public void NoNoticesIsAnEmptyList()
        {
            using (new TestServer())
            {
                // A server with no answer set gives an empty list rather than null.
                Assert.Empty(new BAA00Service().GetTodyNotice());
            }
        }

        [Fact]
        public void TheLicenceCheckRefusesEveryCode()
        {
            // Both a dashed code and an empty string get false.
            Assert.False(GlobalHelper.AuthCodeCheck("BN-0000-0000-0000"));
            Assert.False(GlobalHelper.AuthCodeCheck(""));
        }
    }
}
