/*
 * Covers the tourist card bill, the card lookup, the wristband change and staff credit in
 * BAA01Service. GetTourisCardInfo and QueryByCardNo each make two calls, for the consumption list
 * and the card info, so Answer picks the reply by path. ChangeTouristHandCard looks up cards
 * before posting the change, and its result and ChgTpStaff's are ServerMessageEnum values.
 */
using System.Linq;
using System.Threading.Tasks;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using Xunit;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace BN_SAAS.Tests.P013
{
    public class QueryCardBillTests
    {
        private readonly IBAA01Service service = new BAA01Service();

        [Fact]
        public void CardBillHoldsTheConsumptionAndTheDepositOfTheCard()
        {
            var bill = new { cardinfo = new { cardno = "A018", name = "" }, consumeList = new[] { new { name = "搓澡", num = 2.0, price = 30.0 } } };
            // cardnos is comma-separated and splits into ParentNo, and the payments 50 and -20 sum
            // to a DepositAmt of 30.
            var card = new { id = "7", cardno = "A018", cardnos = "B1,B2", depositList = new[] { new { payAmount = 50.0 }, new { payAmount = -20.0 } } };
            using (var server = new TestServer { Answer = path => TestServer.Envelope(path == "baa01/getcardconsumeinfo" ? (object)bill : card) })
            {
                WorkUserCardModel res = service.GetTourisCardInfo("A018");

                // The consumption is fetched before the card info, and both requests carry the
                // same card number.
                Assert.Equal(new[] { "baa01/getcardconsumeinfo", "baa01/gethardinfo" }, server.Requests.Select(r => r.Key));
                Assert.All(server.Requests, r => Assert.Equal("A018", (string)r.Value["cardno"]));
                Assert.Equal(30.0, res.DepositAmt);
                Assert.Equal((int)CommonEnums.TpTypeEnum.Ext, res.TpType);
                // The line's total price comes to 2 × 30 = 60.
                Assert.Equal(60.0, DRAROTRA.CalcHelper.CalcItemTotalPrice(res.consumeList.Single()));

                // QueryByCardNo is answered from the same two replies.
                HandCardDetailModel hand = service.QueryByCardNo("A018");
                Assert.Equal(new[] { "B1", "B2" }, hand.ParentNo);
                Assert.Equal(30.0, hand.HandPrice);
            }
        }

        [Fact]
        public void UnknownCardIsNoBill()
        {
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "4001", "手牌不存在") })
            {
                // A refusal makes both lookups return null instead of throwing.
                Assert.Null(service.QueryByCardNo("X1"));
                Assert.Null(service.GetTourisCardInfo("X1"));
            }
        }

        [Fact]
        public async Task WristbandChangeSendsBothCardIds()
        {
            using (var server = new TestServer { Answer = path => TestServer.Envelope(path == "baa01/changehardcard" ? (object)true : new { id = "12" }) })
            {
                // The old card is looked up first and then the new one, and the change is posted
                // last.
                int rtn = await service.ChangeTouristHandCard("A018", "B3");

                Assert.Equal((int)CommonEnums.ServerMessageEnum.Suc, rtn);
                var change = server.Requests.Last();
                Assert.Equal("baa01/changehardcard", change.Key);
                // The looked-up id "12" is posted as a number in oldCardId.
                Assert.Equal(12L, (long)change.Value["oldCardId"]);
                Assert.Equal("B3", (string)server.Requests[1].Value["cardno"]);

                // A false reply from changehardcard maps to NoStaus instead of Suc.
                server.Answer = path => TestServer.Envelope(path == "baa01/changehardcard" ? (object)false : new { id = "12" });
                Assert.Equal((int)CommonEnums.ServerMessageEnum.NoStaus, await service.ChangeTouristHandCard("A018", "B3"));
            }
        }

        [Fact]
        public void BillLineIsCreditedToTheChosenStaff()
        {
            using (var server = new TestServer())
            {
                // The line id is posted as orderId and the staff as staffId. Ret is Suc on
                // success, and Remark carries the server's message on refusal.
                Assert.Equal((int)CommonEnums.ServerMessageEnum.Suc, service.ChgTpStaff("L9", "A018", "8001").Ret);

                Assert.Equal("baa01/editachiman", server.Path);
                Assert.Equal("L9", (string)server.Body["orderId"]);
                Assert.Equal("8001", (string)server.Body["staffId"]);

                server.Answer = path => TestServer.Envelope(null, "1001", "refused");
                Assert.Equal("refused", service.ChgTpStaff("L9", "A018", "8001").Remark);
            }
        }
    }
}
