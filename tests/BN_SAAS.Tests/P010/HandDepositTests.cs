/*
 * Checks the hand-card deposit revoke and the offline deposit history transfer of BNBaseService
 * against a TestServer. Each call runs inside a using block that opens the server, and the
 * assertions then read the recorded path and JSON body. A reply envelope with a non-success code
 * makes either call report failure.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Model;
using Xunit;

namespace BN_SAAS.Tests.P010
{
    /// <summary>
    /// The hand-card deposit revoke of HandDepositHisView's view model, through BNBaseService.
    /// </summary>
    public class HandDepositTests
    {
        /// <summary>
        /// The service is created directly, not taken from a container, and each call reaches
        /// whichever TestServer is open at that moment.
        /// </summary>
        private readonly IBNBaseService service = new BNBaseService();

        /// <summary>
        /// Both halves of the revoke test send the same arguments through this helper, so only the
        /// server's answer differs between them.
        /// </summary>
        private Task<(bool success, string message)> Revoke()
        {
            var payList = new List<KfDepositPayListModel> { new KfDepositPayListModel { name = "现金", amount = 50 } };
            return service.RevokeHandDeposit("A01", "U1", "D1", 50.00m, payList, "1241", 10m, "8", "M2");
        }

        [Fact]
        public async Task RevokeSendsTheDepositAndTellsARefusal()
        {
            using (var server = new TestServer())
            {
                var rr = await Revoke();
                Assert.True(rr.success);
                Assert.Equal("bnbase/revokehanddeposit", server.Path);
                Assert.Equal("D1", (string)server.Body["depoNo"]);
                Assert.Equal("1241", (string)server.Body["operCode"]);
                // The pay list is nested in the body, so its first entry's name can be read by
                // index.
                Assert.Equal("现金", (string)server.Body["payList"][0]["name"]);
            }
            // An envelope with code 1001 and no data is a refusal, and the revoke then returns
            // false with the server's message passed through unchanged.
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "押金已撤销") })
            {
                var rr = await Revoke();
                Assert.False(rr.success);
                Assert.Equal("押金已撤销", rr.message);
            }
        }

        [Fact]
        public void OfflineTransferRefusedIsFalse()
        {
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "refused") })
            {
                // DepositHistoryTransfer returns a plain bool, so the refusal shows only as false,
                // and the request is still posted with the card number.
                Assert.False(service.DepositHistoryTransfer("129", "A01", "D1"));
                Assert.Equal("bnbase/deposithistorytransfer", server.Path);
                Assert.Equal("A01", (string)server.Body["cardNo"]);
            }
        }
    }
}
