/*
 * Checks BNVersionHelper.OnCheckAppVersion against a TestServer. The request goes to the
 * version-check path, and the version and download file are read from the answer. A refused answer
 * comes back as a fixed failure text in msg.
 */
using BNManagerProject;
using Xunit;

namespace BN_SAAS.Tests.P008
{
    public class VersionCheckTests
    {
        [Fact]
        public void TheUpdateCheckAsksTheServerForTheLatestVersion()
        {
            using (var server = new TestServer().Returns(new { version = "2.0.0.0", exefile = "SAAS/File/Update/BN_SAAS.zip", exefilemd5 = "abc" }))
            {
                var ver = BNVersionHelper.OnCheckAppVersion();
                Assert.Equal("baa00/oncheckappversion", server.Path);
                Assert.Equal("2.0.0.0", ver.version);
                Assert.Equal("SAAS/File/Update/BN_SAAS.zip", ver.exefile);
            }
        }

        [Fact]
        public void ARefusedUpdateCheckReadsAsFailedAccess()
        {
            using (var server = new TestServer())
            {
                // The envelope carries no data and a non-success code, and the helper is expected
                // to report its own failure text rather than the server's message.
                server.Answer = path => TestServer.Envelope(null, "1002", "未授权");
                Assert.Equal("访问失败", BNVersionHelper.OnCheckAppVersion().msg);
            }
        }
    }
}
