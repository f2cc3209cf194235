/*
 * Tests MemberService against a TestServer. The server records each request's path and JSON body
 * and replies with a chosen payload, or with an envelope carrying an error code and message. Each
 * test scopes one server in a using block and calls one service method with the arguments a dialog
 * would pass. It then checks the endpoint hit, the fields sent, and how the reply is mapped into
 * the service's result types. Flows that make several calls are checked through the order of
 * Requests, and error envelopes are expected to come back as failed results rather than
 * exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using BN_Base.Comm;
using MemberCtrl.APIRepository;
using System.Threading.Tasks;
using MemberCtrl.Dto;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.IServices;
using MemberCtrl.IServices.MemberService;
using MemberCtrl.Models;
using MemberCtrl.Repositories;
using Xunit;

namespace BN_SAAS.Tests.P001
{
    /// <summary>
    /// The member dialogs' jobs, each in the call form its view model uses, through IMemberService to the server.
    /// </summary>
    public class MemberServiceTests
    {
        /// <summary>
        /// xUnit makes a new class instance for every test, so each test gets its own service
        /// object.
        /// </summary>
        private readonly IMemberService service = new MemberService();

        /// <summary>
        /// Builds a lookup reply holding a single card with fixed type, member and amount 150, plus
        /// the given number and optional uid.
        /// </summary>
        private static object Card(string cardNo, string cardUid = null) => new { cardList = new[] { new { cardNo, cardUid, typeId = "T1", cardName = "金卡", memberId = "M1", amount = 150.0 } } };

        [Fact]
        public async Task SwipedCardIsLookedUpByItsUid()
        {
            // Returns answers every path with the same payload, so Path and Body show what the
            // last call sent.
            using (var server = new TestServer().Returns(Card("800001", "0A1B")))
            {
                // The keys are spelled "CardUid" and "CardNo" here, and the request body carries
                // "CardUid" with the same casing.
                var res = await service.GetCardInfo(new Dictionary<string, string> { { "CardUid", "0A1B" }, { "CardNo", "800001" } });
                Assert.Equal("mc/getcardinfo", server.Path);
                Assert.Equal("0A1B", (string)server.Body["CardUid"]);
                // "0" marks a card found; Data holds the card as a JSON string that deserialises
                // to MemberCardModel.
                Assert.Equal("0", res["Error_code"]);
                Assert.Equal("800001", Newtonsoft.Json.JsonConvert.DeserializeObject<MemberCardModel>(res["Data"]).CardNo);
            }
        }

        [Fact]
        public async Task UnknownCardIsNotAMember()
        {
            // An empty cardList must be mapped to Error_code "-1" rather than throwing.
            using (new TestServer().Returns(new { cardList = new object[0] }))
            {
                Assert.Equal("-1", (await service.GetCardInfo(new Dictionary<string, string> { { "CardUid", "FFFF" } }))["Error_code"]);
            }
        }

        [Fact]
        public void CardUidIsResolvedOnceThenRemembered()
        {
            using (var server = new TestServer().Returns(Card("800002", "0C0D")))
            {
                // The repository is called twice with the same uid, and both calls must give the
                // same number under key "2". Its request body uses "cardUid" in lower camel case,
                // unlike the lookup above.
                Assert.Equal("800002", MemberRepository.GetCardAuthByCardUid("0C0D")["2"]);
                Assert.Equal("800002", MemberRepository.GetCardAuthByCardUid("0C0D")["2"]);
                Assert.Equal("0C0D", (string)server.Body["cardUid"]);
            }
        }

        [Fact]
        public async Task ChangeCardSendsTheNewCard()
        {
            using (var server = new TestServer())
            {
                // The positional arguments become memberCardId, oldCardId and cardUid in that
                // order, as the three assertions below trace with C1, OLD1 and 0E0F.
                var res = await service.Change_Card_MembersApiMembersChangeCardMcardIdPostAsync("C1", "OLD1", "0E0F");
                Assert.True(res.success);
                Assert.Equal("mc/changecard", server.Path);
                Assert.Equal("C1", (string)server.Body["memberCardId"]);
                Assert.Equal("OLD1", (string)server.Body["oldCardId"]);
                Assert.Equal("0E0F", (string)server.Body["cardUid"]);
            }
        }

        [Fact]
        public void UnpaidCardFeeIsReportedWithTheServersCode()
        {
            using (var server = new TestServer())
            {
                // This fee query is synchronous. An error envelope turns into success false, and
                // errorCode carries the envelope's third value, "CardRent_01", not "2001".
                server.Answer = path => TestServer.Envelope(null, "2001", "CardRent_01");
                var res = service.GetRentHoursCtrl_CardFeeApi_CardFee_("C1", "OLD1");
                Assert.Equal("mc/getcardfee", server.Path);
                Assert.False(res.success);
                Assert.Equal("CardRent_01", res.errorCode);
            }
        }

        [Fact]
        public void CardQueriesHandBackTheServersAnswer()
        {
            using (var server = new TestServer().Returns(new { cardFee = 20.0 }))
            {
                // The envelope's data comes back unwrapped as a JObject, so the field reads
                // straight from the payload.
                var fee = (Newtonsoft.Json.Linq.JObject)service.GetCardFee(new { memberCardId = "C1", oldCardId = "OLD1" });
                Assert.Equal("mc/getcardfee", server.Path);
                Assert.Equal(20.0, (double)fee["cardFee"]);
            }
            // A separate server for each query keeps Path limited to that one call.
            using (var server = new TestServer().Returns(new { amount = 188.0 }))
            {
                var amount = (Newtonsoft.Json.Linq.JObject)service.GetCustomizeAmount();
                Assert.Equal("mc/getcustomizeamount", server.Path);
                Assert.Equal(188.0, (double)amount["amount"]);
            }
            using (var server = new TestServer().Returns(new[] { new { typeId = "T1", typeName = "金卡" } }))
            {
                // A list payload comes back as a JArray rather than a JObject.
                var types = (Newtonsoft.Json.Linq.JArray)service.GetCardTypeSelList();
                Assert.Equal("mc/getcardtypesellist", server.Path);
                Assert.Equal("金卡", (string)types[0]["typeName"]);
            }
        }

        [Fact]
        public async Task TransferSendsEachTargetThenReloadsTheSourceCard()
        {
            // One payload answers both calls: the transfer and the reload of the source card.
            using (var server = new TestServer().Returns(new { cardinfo = new { card_no = "800001", amount = 50.0, real_amt = 40.0, give_amt = 10.0 } }))
            {
                // Each dictionary entry becomes one item in the transfers array: the key is sent
                // as cardId and the value as amount, still a string.
                var res = await service.MemberShift("800001", new Dictionary<string, string> { { "0A1B", "100" } });
                Assert.Equal(new[] { "mc/transferbalance", "mc/getcardinfo" }, server.Requests.Select(r => r.Key));
                var transfer = server.Requests[0].Value;
                Assert.Equal("800001", (string)transfer["cardNo"]);
                Assert.Equal("0A1B", (string)transfer["transfers"][0]["cardId"]);
                Assert.Equal("100", (string)transfer["transfers"][0]["amount"]);
                Assert.True(res.IsSuccess);
                // The balance is 50 because it is taken from cardinfo.amount, not from real_amt 40
                // or give_amt 10.
                Assert.Equal(50.0, res.Model.MemberInfo.Balance);
            }
        }

        [Fact]
        public async Task RefusedTransferKeepsTheServersMessage()
        {
            using (var server = new TestServer())
            {
                // A refused transfer must set IsSuccess false and keep the server's own text as
                // ErrorMsg.
                server.Answer = path => TestServer.Envelope(null, "3001", "余额不足");
                var res = await service.MemberShift("800001", new Dictionary<string, string> { { "0A1B", "100" } });
                Assert.False(res.IsSuccess);
                Assert.Equal("余额不足", res.ErrorMsg);
            }
        }

        [Fact]
        public void CardTypeOfTheCardComesWithItsNameAndDiscount()
        {
            using (var server = new TestServer())
            {
                // The answer depends on the path: the type list goes to the list call, and a
                // discount of 85.0 goes to the type info call.
                server.Answer = path => path == "giftqa/gettypelist"
                    ? TestServer.Envelope(new { typelist = new[] { new { typeId = "T1", typeName = "金卡" }, new { typeId = "T2", typeName = "银卡" } } })
                    : TestServer.Envelope(new { typeinfo = new { discount = 85.0 } });
                // From the two types listed, only the requested T2 is kept. It is then enriched
                // from a second call, and the discount shows up as "85" under attribute Id "Dsc".
                var res = service.QueryMemberType(new CardTypeReq { TypeId = "T2" });
                Assert.Equal(new[] { "giftqa/gettypelist", "gift/getcardtypeinfo" }, server.Requests.Select(r => r.Key));
                Assert.Equal("T2", (string)server.Requests[1].Value["typeId"]);
                CardTypeInfo type = Assert.Single(res.Model.List);
                Assert.Equal("银卡", type.Name);
                Assert.Equal("85", type.CardTypeAttrVMs.Single(a => a.Id == "Dsc").Value);
            }
        }

        [Fact]
        public void RechargeSendsTheCardAndRule()
        {
            using (var server = new TestServer())
            {
                // cardInfo is already a JSON string and must reach the server unchanged as a
                // string, not re-serialised as an object.
                var res = service.Member_Recharge(new Dictionary<string, object> { { "cardInfo", "{\"Data\":\"800001\"}" }, { "ruleInfo", "{}" } });
                Assert.True(res.IsSuccess);
                Assert.Equal("cashier/sellrechgcard", server.Path);
                Assert.Equal("{\"Data\":\"800001\"}", (string)server.Body["cardInfo"]);
            }
        }

        [Fact]
        public async Task NewMemberIsSoldACardThenReadBack()
        {
            using (var server = new TestServer())
            {
                // The sale returns RelationOrderId, which must end up as the member's UpdateId
                // after the card is read back.
                server.Answer = path => path == "cashier/sellcard"
                    ? TestServer.Envelope(new { RelationOrderId = "S001" })
                    : TestServer.Envelope(new { cardList = new[] { new { cardNo = "800003" } }, memberInfo = new[] { new { memberName = "张三" } } });
                // First has a cardNo but no Card object, so this request is treated as a new sale;
                // compare the recharge case below.
                var req = new CardUpdateRequest { First = new MemberInfoModel { cardNo = "800003", memberName = "张三" }, Rcg = new RcgGiveModel { payAmt = 100 } };
                MemberInfoModel member = await service.MemberUpdate(req);
                Assert.Equal(new[] { "cashier/sellcard", "mc/getcardinfo" }, server.Requests.Select(r => r.Key));
                // The recharge part is sent nested under "Rcg", so payAmt 100 is read at
                // Rcg.payAmt.
                Assert.Equal(100, (double)server.Requests[0].Value["Rcg"]["payAmt"]);
                Assert.Equal("800003", member.Card.cardNo);
                Assert.Equal("S001", member.UpdateId);
            }
        }

        [Fact]
        public async Task ExistingCardIsRechargedInstead()
        {
            using (var server = new TestServer().Returns(new { cardList = new[] { new { cardNo = "800004" } } }))
            {
                // When First carries a Card with a number, MemberUpdate sends it to the recharge
                // endpoint instead of the sale endpoint.
                var req = new CardUpdateRequest { First = new MemberInfoModel { Card = new MemberCardModel { cardNo = "800004" } } };
                await service.MemberUpdate(req);
                Assert.Equal("cashier/sellrechgcard", server.Requests[0].Key);
            }
        }

        [Fact]
        public void ScannedCodePaysTheRechargeItBelongsTo()
        {
            using (var server = new TestServer())
            {
                // The scene chooses the endpoint: the recharge scene goes to
                // cashier/sellrechgcard, with the scanned code passed through as is.
                var req = new Dictionary<string, object> { { DaoApi.SCENE, DaoApi.SCENE_RECHARGE }, { "code", "134567890123456789" } };
                DaoApi.Pay(service, req, GlobalsEnum_Payment.com_wx);
                Assert.Equal("cashier/sellrechgcard", server.Path);
                // The test expects com_wx to be sent as payType 3.
                Assert.Equal(3, (int)server.Body["payType"]);
                Assert.Equal("134567890123456789", (string)server.Body["code"]);
            }
        }

        [Fact]
        public void FailedPaymentIsReportedNotThrown()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "4001", "付款码已失效");
                // The sale scene goes to cashier/sellcard. An error envelope must come back in
                // status.Err rather than as an exception.
                var status = service.GetOpTxStatus(new Dictionary<string, object> { { DaoApi.SCENE, DaoApi.SCENE_SALE } }, 2, System.Threading.CancellationToken.None);
                Assert.Equal("cashier/sellcard", server.Path);
                Assert.Equal("付款码已失效", status.Err.Message);
            }
        }

        [Fact]
        public async Task SaleListAsksForSalesAndRefundsByRecordType()
        {
            // memeberName and payAmout are the server's field spellings. They must map to
            // MemberName on sales and to RefundMoney on refunds.
            var row = new { recordNo = "R1", cardNo = "800001", memeberName = "张三", payAmout = 300.0 };
            using (var server = new TestServer().Returns(new { saleList = new[] { row } }))
            {
                // Both list calls take ten strings and hit the same endpoint; only the recordType
                // sent differs, 0 for sales and 1 for refunds.
                SaleListModel sale = (await service.GetMemberSaleList("R1", "800001", "", "", "", "", "", "", "", "")).Single();
                RefundListModel refund = (await service.GetMemberDealList("R1", "", "", "", "", "", "", "", "", "")).Single();
                Assert.All(server.Requests, r => Assert.Equal("mc/getcardsalelist", r.Key));
                Assert.Equal(new[] { 0, 1 }, server.Requests.Select(r => (int)r.Value["recordType"]));
                Assert.Equal("800001", (string)server.Requests[0].Value["cardNo"]);
                Assert.Equal("张三", sale.MemberName);
                Assert.Equal(300.0, refund.RefundMoney);
            }
        }

        [Fact]
        public async Task RecordDetailGivesTheCardToRefund()
        {
            // The first orderdetail row supplies CardNo, and Info must be a DacardMemberModel
            // carrying the same number.
            using (var server = new TestServer().Returns(new { orderdetail = new[] { new { cardNo = "800001", amount = 300 } } }))
            {
                var info = await service.GetConsumeInfo("R1");
                Assert.Equal("mc/getsellrechgdetail", server.Path);
                Assert.Equal("R1", (string)server.Body["recordId"]);
                Assert.Equal("800001", info.CardNo);
                Assert.Equal("800001", ((MemberCtrl.Dto.Reprint.DacardMemberModel)info.Info).CardNo);
            }
        }

        [Fact]
        public void UsageRecordsAreSearchedByTheEnteredFields()
        {
            using (var server = new TestServer().Returns(new { useList = new[] { new { recordNo = "U1", Remark = "A／B／C" } } }))
            {
                // MemberNo is sent as cardNo and MemberPhone as phone; the record comes back in
                // Data unchanged.
                MemberUseRes res = service.Search(new MemberUseSearchReq { MemberNo = "800001", MemberPhone = "13800000000" });
                Assert.Equal("mc/getcardcontillist", server.Path);
                Assert.Equal("800001", (string)server.Body["cardNo"]);
                Assert.Equal("13800000000", (string)server.Body["phone"]);
                Assert.True(res.IsSuccess);
                Assert.Equal("U1", res.Data.Single().recordNo);
            }
        }

        [Fact]
        public void UsageDetailIsLoadedForTheRecord()
        {
            using (var server = new TestServer().Returns(new { orderDetailList = new[] { new { serverItemName = "足浴", receiptsAmount = 88.0 } } }))
            {
                // The record id is sent as orderId, and each detail row's receiptsAmount keeps its
                // value.
                MemberUseDetailRes res = service.GetMemberUserDetail("O1");
                Assert.Equal("mc/getcardcontillistdetail", server.Path);
                Assert.Equal("O1", (string)server.Body["orderId"]);
                Assert.Equal(88.0, res.Data.Single().receiptsAmount);
            }
        }

        [Fact]
        public void RefusedUsageDetailKeepsTheMessage()
        {
            using (var server = new TestServer())
            {
                // A refused detail must set IsSuccess false and keep the server's text in Message.
                server.Answer = path => TestServer.Envelope(null, "1001", "记录不存在");
                MemberUseDetailRes res = service.GetMemberUserDetail("O1");
                Assert.False(res.IsSuccess);
                Assert.Equal("记录不存在", res.Message);
            }
        }
    }
}
