/*
 * Exercises BAA01Service's hand-card calls against TestServer. These cover paging with filters,
 * status and type counts, unusual-card counts, today's sums, the dictionary load, deposits,
 * issuing, quick entry, special remarks, the card bill, cancel-as-reading and staff lookup. The
 * tests set a reply with Returns or Answer and call the service. They then check the posted path
 * and JSON body and how the reply was mapped onto client models. A non-success code either throws
 * BnException with the server's message or lands in a result field, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Comm;
using DRAROTRA;
using DRAROTRA.Dto;
using DRAROTRA.Dto.request;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Models.WebModels;
using DRAROTRA.ViewModels;
using DRAROTRA.ViewModels.QuickInsert;
using Xunit;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace BN_SAAS.Tests.P013
{
    public class BAA01ServiceTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so this service holds no state across
        /// tests.
        /// </summary>
        private readonly IBAA01Service service = new BAA01Service();

        [Fact]
        public void HandCardPageIsTheServersListWithTheFilter()
        {
            // cardno maps to CardId, status to CCode1 as a string, and amount to TotalAmount.
            var data = new { total = 23, list = new[] { new { cardno = "A018", typeId = 2, status = 1, createtime = "1700000000000", amount = 88.5 } } };
            using (var server = new TestServer().Returns(data))
            {
                // PageIndex, the Request object and StatusList go into the body as given, and the
                // reply's total and list fill page.PageInfo.
                var page = service.PageAsync<HandCardModel>(new PageInfo { Size = 10, PageIndex = 3, Request = new { CardType = "2" }, StatusList = new List<string> { "1" } });

                Assert.Equal("baa01/gethandcardlist", server.Path);
                Assert.Equal(3, (int)server.Body["PageIndex"]);
                Assert.Equal("2", (string)server.Body["Request"]["CardType"]);
                Assert.Equal("1", (string)server.Body["StatusList"][0]);
                Assert.Equal(23, page.PageInfo.Total);
                HandCardModel card = Assert.Single(page.PageInfo.List);
                Assert.Equal("A018", card.CardId);
                Assert.Equal("1", card.CCode1);
                Assert.Equal(88.5, card.TotalAmount);
            }
        }

        [Fact]
        public void StatusAndTypeButtonsCountAllCards()
        {
            // Three cards: typeId 1 twice and 5 once, status 1 twice and 2 once.
            var data = new { total = 3, list = new[] { new { cardno = "1", typeId = 1, status = 1 }, new { cardno = "2", typeId = 1, status = 2 }, new { cardno = "3", typeId = 5, status = 1 } } };
            using (var server = new TestServer().Returns(data))
            {
                var counts = service.HandCardStatusWithType();

                Assert.Equal("baa01/gethandcardlist", server.Path);
                // Going by the asserted counts, PageInfo.List groups on the cards' status values
                // and Result.List groups on their typeId values, whatever the property names say.
                // For example, status 1 appears twice and typeId 5 once.
                Assert.Equal(2, counts.PageInfo.List.Single(c => c.HandCardType == "1").CardCount);
                Assert.Equal(1, counts.PageInfo.List.Single(c => c.HandCardType == "2").CardCount);
                Assert.Equal(2, counts.Result.List.Single(c => c.HandCardStatus == "1").CardCount);
                Assert.Equal(1, counts.Result.List.Single(c => c.HandCardStatus == "5").CardCount);
            }
        }

        [Fact]
        public void UnusualCountsAreOvertimeAndExcessCards()
        {
            using (var server = new TestServer())
            {
                // The answer depends on the path: the overtime list gets two cards and any other
                // path, here the excess list, gets one.
                server.Answer = path => TestServer.Envelope(path == "baa01/getovertimehardcardlist"
                    ? new object[] { new { cardno = "1" }, new { cardno = "2" } }
                    : new object[] { new { cardno = "3" } });

                var count = service.HandCardUnusualWithType();

                // The two lists are fetched in this order and the counts are their lengths: 2
                // overtime cards give CardPeriodOverflowCount 2, and 1 excess card gives
                // OweTimeCount 1.
                Assert.Equal(new[] { "baa01/getovertimehardcardlist", "baa01/getexcesshardcardlist" }, server.Requests.Select(r => r.Key));
                Assert.Equal(2, count.CardPeriodOverflowCount);
                Assert.Equal(1, count.OweTimeCount);
            }
        }

        [Fact]
        public void TodaySumGivesPresentEnteredAndLeft()
        {
            // onCount feeds the first entry and inCount the second, and the reply has no list for
            // the third.
            var data = new { onCount = new[] { new { name = "男", num = 3 } }, inCount = new[] { new { name = "男", num = 5 }, new { name = "女", num = 2 } } };
            using (var server = new TestServer().Returns(data))
            {
                var sum = service.GetPanichiTodaySum(DateTime.Today, DateTime.Today.AddDays(1));

                Assert.Equal("baa01/gettodaysum", server.Path);
                // The three type names come back fixed, in present, entered, left order.
                Assert.Equal(new[] { "在场", "入场", "离场" }, sum.List.Select(s => s.TypeName));
                // The entered entry sums inCount's nums, 5 + 2 = 7. The left entry is an empty
                // list, not null.
                Assert.Equal(7, sum.List[1].SourceTypeCount.Sum(c => c.num));
                Assert.Empty(sum.List[2].SourceTypeCount);
            }
        }

        [Fact]
        public void DictionaryNamesTypesAndStatusesFromTheSelectList()
        {
            using (var server = new TestServer().Returns(new
            {
                statusList = new[] { new { code = "16", name = "已换牌" } },
                typeAreaList = new[] { new { code = "2", name = "儿童" } }
            }))
            {
                // Load and the lookups are static calls, so the loaded select list is read back
                // afterwards. typeAreaList fills dictionary table D46 and statusList fills
                // HandCardStatus_company by numeric code.
                BaseDictionaryViewModel.Load(service.GetSelectList());

                Assert.Equal("baa01/getselectlist", server.Path);
                Assert.Equal("儿童", BaseDictionaryViewModel.GetTableByCode("D46").List.Single(d => d.DDCode == "2").DDName);
                Assert.Equal("已换牌", GlobalManager.HandCardStatus_company[16]);
                // A code the server did not list, such as 3, reads as an empty string instead of
                // throwing.
                Assert.Equal(string.Empty, GlobalManager.HandCardStatus_company[3]);
            }
        }

        [Fact]
        public void DepositReadsTheCardAndSumsItsPayments()
        {
            // With Amt negated where IsAplus is false, the two payments sum to 100 - 30 = 70.
            var card = new { id = "77", cardno = "A018", depositList = new[] { new { pmName = "现金", payAmount = 100.0 }, new { pmName = "退还", payAmount = -30.0 } } };
            using (var server = new TestServer().Returns(card))
            {
                var pays = service.GetDepositPayDetail("A018");

                Assert.Equal("baa01/gethardinfo", server.Path);
                Assert.Equal("A018", (string)server.Body["cardno"]);
                Assert.Equal(70, pays.Sum(d => d.IsAplus ? d.Amt : -d.Amt));
            }
        }

        [Fact]
        public void DepositPaymentIsSavedForTheCard()
        {
            // The reply's data is the new deposit id, and it is returned as is.
            using (var server = new TestServer().Returns("D001"))
            {
                // The amount is passed as a string and posted as the number 50.5 in payAmount, and
                // the pay method's name becomes pmName.
                string id = service.CreateDepositPay("A018", "50.5", new PayMethodModel { name = "微信" });

                Assert.Equal("baa01/savehardorderdeposit", server.Path);
                Assert.Equal("A018", (string)server.Body["hardCardNo"]);
                Assert.Equal(50.5, (double)server.Body["payAmount"]);
                Assert.Equal("微信", (string)server.Body["pmName"]);
                Assert.Equal("D001", id);
            }
        }

        [Fact]
        public async Task IssuingACardIsABatchOfOneAndItsFlag()
        {
            // IssueCard posts a one-element cardinfo batch with the card as id, plus remark and
            // childnum, and returns the reply's flg.
            using (var server = new TestServer().Returns(new { flg = true }))
            {
                Assert.True(await service.IssueCard("A018", "将资源卡A018换成B3", "2"));
                Assert.Equal("baa01/batchhandcards", server.Path);
                Assert.Equal("A018", (string)server.Body["cardinfo"][0]["id"]);
                Assert.Equal("将资源卡A018换成B3", (string)server.Body["cardinfo"][0]["remark"]);
                Assert.Equal("2", (string)server.Body["cardinfo"][0]["childnum"]);
            }
            using (var server = new TestServer())
            {
                // Without a queued flg true, issuing reports false.
                Assert.False(await service.IssueCard("A018"));
            }
        }

        [Fact]
        public async Task QuickEntryFindsTheCardAndPostsTheChosenGoods()
        {
            using (var server = new TestServer().Returns(new { id = "C9", cardno = "A018" }))
            {
                // Quick entry reads the card through gethardinfo, and the card's id comes back as
                // cardId.
                var card = await service.FaseEnter(new FaseEnterReq { cardNo = "A018", persionCode = "00001" });

                Assert.Equal("baa01/gethardinfo", server.Path);
                Assert.Equal("A018", (string)server.Body["cardno"]);
                Assert.Equal("C9", card.GetRestResponseData().cardId);
            }
            using (var server = new TestServer().Returns(new[] { new { id = "G1", name = "搓澡", num = 0 }, new { id = "G2", name = "茶", num = 0 } }))
            {
                var goods = (await service.GetGoodsList(new QueryGoodsListReq { invoiceNo = "A018" })).GetRestResponseData().goodsList;
                // Minus at 0 leaves the count at 0, since otherwise the two plus clicks would end
                // at 1 instead of 2.
                goods[0].OnClickSubCommand.Execute(null);
                goods[0].OnClickPlusCommand.Execute(null);
                goods[0].OnClickPlusCommand.Execute(null);

                Assert.Equal("baa01/getitemlist", server.Path);
                Assert.Equal("搓澡", goods[0].ItemName);
                Assert.Equal(2, goods[0].ItemCount);

                // The request log is cleared so that the checks below see only the save request.
                lock (server.Requests) server.Requests.Clear();
                var saved = await service.SaveInvoiceInfo(new SaveInvoiceInfoReq { invoiceNo = "A018", cardId = "C9", goodsList = new ObservableCollection<GoodsItemViewModel>(goods) });

                Assert.False(saved.HasError);
                Assert.Equal("baa01/fastenter", server.Path);
                Assert.Equal("C9", (string)server.Body["id"]);
                // Only goods with a count above zero are posted: G2 stays at 0 and is left out,
                // and G1 goes with num 2.
                Assert.Equal("G1", (string)Assert.Single(server.Body["items"])["id"]);
                Assert.Equal(2, (int)server.Body["items"][0]["num"]);
                // The card is identified by its id alone, and no cardNo field is posted.
                Assert.Null(server.Body["cardNo"]);
            }
        }

        [Fact]
        public async Task SpecialRemarkIsTheCardsLimitRemark()
        {
            using (var server = new TestServer())
            {
                var req = CommonService.GetSubmitRegModel<SpecialCardTypeModel_Request>(out string msg);
                req.method_type = "change_SpecialCardRemark";
                req.card_no = "A018";
                req.remark = "VIP";
                // With change_SpecialCardRemark the card and remark are posted to setlimitremark,
                // and result_code follows the reply's success.
                SpecialCardTypeModel_Response res = await service.ChangeSpecialCardTypeAsync(req);

                Assert.True(res.result_code);
                Assert.Equal("baa01/setlimitremark", server.Path);
                Assert.Equal("A018", (string)server.Body["cardno"]);
                Assert.Equal("VIP", (string)server.Body["remark"]);

                // A 4001 envelope gives result_code false with the message in error_msg, instead
                // of throwing.
                server.Answer = path => TestServer.Envelope(null, "4001", "手牌不存在");
                res = await service.ChangeSpecialCardTypeAsync(req);
                Assert.False(res.result_code);
                Assert.Equal("手牌不存在", res.error_msg);

                // get_giftCardNo posts to gethardinfo instead, and the same refusal maps the same
                // way.
                req.method_type = "get_giftCardNo";
                res = await service.ChangeSpecialCardTypeAsync(req);
                Assert.False(res.result_code);
                Assert.Equal("手牌不存在", res.error_msg);
                Assert.Equal("baa01/gethardinfo", server.Requests.Last().Key);
            }
        }

        [Fact]
        public void CardBillIsTheConsumptionOfTheCard()
        {
            // Each consume line's oldCardNo maps to CardNo.
            var bill = new { cardinfo = new { cardno = "A018", name = "张三" }, consumeList = new[] { new { name = "搓澡", num = 1.0, price = 30.0, amount = 30.0, oldCardNo = "A017" } } };
            using (var server = new TestServer().Returns(bill))
            {
                QueryCardBill res = service.GetCardConsumeInfo(new GetHandCardInfoReq { cardno = "A018" });

                Assert.Equal("baa01/getcardconsumeinfo", server.Path);
                Assert.Equal("A018", (string)server.Body["cardno"]);
                Assert.Equal("张三", res.cardinfo.name);
                Assert.Equal("A017", Assert.Single(res.consumeList).CardNo);
            }
        }

        [Fact]
        public void CancelAsReadingPostsTheCard()
        {
            using (var server = new TestServer())
            {
                // The call's result is not checked; only the posted cardId and cardUid are.
                service.CancelAsReadingAllMode("77", "0A1B2C3D");

                Assert.Equal("baa01/cancelasreadingallmode", server.Path);
                Assert.Equal("77", (string)server.Body["cardId"]);
                Assert.Equal("0A1B2C3D", (string)server.Body["cardUid"]);
            }
        }

        [Fact]
        public async Task StaffOfACardIsAskedAsync()
        {
            using (var server = new TestServer().Returns(new { StaffNo = "8001", Psg002 = "0" }))
            {
                // The awaited reply is mapped onto HandCardStaffModel field by field.
                HandCardStaffModel staff = await service.GetStaffByCardNo("A018");

                Assert.Equal("baa01/getstaffbycardno", server.Path);
                Assert.Equal("A018", (string)server.Body["cardNo"]);
                Assert.Equal("0", staff.Psg002);
            }
        }

        [Fact]
        public void AnotherCodeThrowsTheServersMessage()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "1001", "手牌不存在");

                // PageAsync returns synchronously, so the throw happens inside the lambda, and
                // code 1001 raises BnException carrying the server's message.
                var ex = Assert.Throws<BnException>(() => service.PageAsync<HandCardModel>(new PageInfo()));
                Assert.Equal("手牌不存在", ex.Message);
            }
        }
    }
}
