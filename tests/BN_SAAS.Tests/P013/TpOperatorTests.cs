/*
 * Checks two operator actions of BAA01Service: opening a card under a package ticket and changing
 * the status of a list of cards. The package transfer posts the fields of the given object and
 * returns a Response whose success, data and error follow the envelope. The status change posts
 * the card list, the status and the staff, and builds ErrMessage from the refused cards.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DRAROTRA.Dto;
using DRAROTRA.Dto.response;
using DRAROTRA.IServices;
using Xunit;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace BN_SAAS.Tests.P013
{
    public class TpOperatorTests
    {
        private readonly IBAA01Service service = new BAA01Service();

        [Fact]
        public void PackageTransferOpensTheCardUnderTheChosenPackageForTheStaff()
        {
            using (var server = new TestServer().Returns(new { cardno = "A018", pkgTktId = "P1", serverName = "汗蒸套票" }))
            {
                // The request is an anonymous object, and its fields reach the body under the same
                // names.
                Response response = service.UploadHardCardTransferInfo(new { cardno = "A018", pkgTktId = "P1", staffId = "S1", staffNo = "007" });

                Assert.Equal("baa01/openpkgcards", server.Path);
                Assert.Equal("A018", (string)server.Body["cardno"]);
                Assert.Equal("P1", (string)server.Body["pkgTktId"]);
                Assert.Equal("007", (string)server.Body["staffNo"]);
                Assert.True(response.success);
                // The single reply object is wrapped into a one-element data list.
                Assert.Equal("汗蒸套票", Assert.Single(response.data).serverName);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "套票已用完") })
            {
                // A refusal sets success to false and puts the server's message in error.
                Response response = service.UploadHardCardTransferInfo(new { cardno = "A018" });

                Assert.False(response.success);
                Assert.Equal("套票已用完", response.error);
            }
        }

        [Fact]
        public async Task OperatorStatusChangeSetsTheCardsStatusAndNamesTheRefusedCards()
        {
            using (var server = new TestServer().Returns(new { flg = "0", errList = new[] { new { msg = "已结账", cardno = "A018" } } }))
            {
                // flg "0" in the reply becomes Status 0.
                OperatorData result = await service.ChangeHandCardStatus(new List<string> { "A018" }, 4, "S7");

                Assert.Equal("baa01/sethandcardstatus", server.Path);
                Assert.Equal("A018", (string)server.Body["cardList"][0]);
                Assert.Equal(4, (int)server.Body["status"]);
                Assert.Equal("S7", (string)server.Body["staffId"]);
                Assert.Equal(0, result.Status);
                // A refused card is written as its card number, a full-width colon, then the
                // reason.
                Assert.Equal("A018：已结账", result.ErrMessage);
            }
        }
    }
}
