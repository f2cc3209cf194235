/*
 * Drives each checkout job of IBEA01Service against a TestServer that records the requests it
 * receives and answers with a chosen envelope. Each test checks the route that was called, the
 * body fields that were sent, and how the service turns the reply into its result. A test opens a
 * server in a using block, sets its reply with Returns or with an Answer function, calls the
 * service, and asserts on Path, Body or Requests. An Answer set later inside the same block
 * changes the reply for the calls after it. Refusals are built with Envelope(null, code, message),
 * and the tests check that the message reaches the caller in each result shape.
 */
using System.Collections.Generic;
using System.Linq;
using BEA01.Dto;
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DealStaffAndRoom;
using BEA01.Models.GroupCards;
using BEA01.ViewModels.BillOperator;
using BEA01.ViewModels.ExceptPayTransaction;
using BN_Base.Models;
using Newtonsoft.Json.Linq;
using Xunit;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;

namespace BN_SAAS.Tests.P004
{
    /// <summary>
    /// The checkout's jobs, each through the call form its view model uses to IBEA01Service's declared member and the server.
    /// </summary>
    public class BEA01JobTests
    {
        /// <summary>
        /// Typed as the interface, so every call resolves to the member that IBEA01Service
        /// declares. xUnit builds a new class instance for each test, so each test gets its own
        /// service.
        /// </summary>
        private readonly IBEA01Service service = new BEA01Service();

        /// <summary>
        /// A property, so a fresh bill is built on each read. These numbers drive the totals traced
        /// below: 60×2 + 80×1 = 200 gross, a 20 discount on O1 only, and one deposit of 50.
        /// </summary>
        private static object Bill => new
        {
            cardinfo = new { cardno = "S001" },
            orderinfo = new[] { new { orderId = "O1", price = 60.0, num = 2.0, discAmount = 20.0 }, new { orderId = "O2", price = 80.0, num = 1.0, discAmount = 0.0 } },
            depositInfos = new[] { new { id = "D1", payAmount = 50.0 } }
        };

        [Fact]
        public void WristbandFindsItsBillAndTotals()
        {
            // Returns makes the server answer every request in this block with Bill as its data.
            using (var server = new TestServer().Returns(Bill))
            {
                OrderInfo info = service.GetOrderList("C1", "S001", "UID1");
                // The wristband lookup sends both the card number and the card UID on the same
                // route.
                Assert.Equal("bea01/getorderlistbycardnooruid", server.Path);
                Assert.Equal("S001", (string)server.Body["cardno"]);
                Assert.Equal("UID1", (string)server.Body["cardUid"]);
                // ToTotalInfo sums price × num over orderinfo: 120 + 80 = 200. The discounts add
                // up to 20 + 0 = 20, and the unpaid amount is 200 − 20 = 180.
                TotalInfoModel total = BEA01ServiceExtensions.ToTotalInfo(info);
                Assert.Equal(200, total.totalAmount);
                Assert.Equal(20, total.discAmount);
                Assert.Equal(180, total.noPayAmount);
                // 押金支付 (OpenDepositPay): the bill's deposit, at most what is unpaid, is a payment carrying its id; it counts once
                var deposit = new PayViewModel(null, new PayModel { payType = "05", payAmount = System.Math.Min(50, BillMoney.Unpaid(total, null, null)), hardOrderDepositId = "D1" });
                // The 50 deposit is below the 180 unpaid, so Min keeps 50. Unpaid with that one
                // payment then gives 180 − 50 = 130.
                Assert.Equal(130, BillMoney.Unpaid(total, null, new List<PayViewModel> { deposit }));
            }
        }

        [Fact]
        public void RoomFindsItsBill()
        {
            using (var server = new TestServer().Returns(Bill))
            {
                // The room lookup parses the same reply shape as the wristband lookup, so both
                // order lines come back.
                Assert.Equal(2, service.GetOrderRoomList("R-UID").orderinfo.Count);
                Assert.Equal("bea01/getorderlistbyroom", server.Path);
                Assert.Equal("R-UID", (string)server.Body["roomUid"]);
            }
        }

        [Fact]
        public void BillWithUnfinishedItemsIsNotReread()
        {
            // A false purOrderStatus in the reply becomes the method's false result, and the room
            // number is still sent.
            using (var server = new TestServer().Returns(new { purOrderStatus = false }))
            {
                Assert.False(service.UpdateBillList("S001", new Dictionary<string, object> { { "handCard", new[] { "S001" } } }, "A101"));
                Assert.Equal("A101", (string)server.Body["roomNo"]);
            }
        }

        [Fact]
        public void SettleSendsThePaymentsAndGivesTheRefusal()
        {
            // incomeData is a list of payment rows whose amounts are strings. The same request is
            // reused for the refused call further down.
            var req = new Dictionary<string, object> { { "incomeData", new[] { new Dictionary<string, string> { { "payType", "01" }, { "payAmount", "130" } } } } };
            using (var server = new TestServer().Returns(new { billNo = "B9" }))
            {
                Assert.True(service.DealPayInfo(req, out Dictionary<string, object> res));
                Assert.Equal("bea01/settleaccount", server.Path);
                Assert.Equal("130", (string)server.Body["incomeData"][0]["payAmount"]);
                // On success the reply data is handed back in res, so billNo is readable by key.
                Assert.Equal("B9", res["billNo"].ToString());
            }
            using (var server = new TestServer())
            {
                // A non-success code with null data makes DealPayInfo return false and put the
                // envelope message in res under the key Item2.
                server.Answer = path => TestServer.Envelope(null, "2001", "账单已结");
                Assert.False(service.DealPayInfo(req, out Dictionary<string, object> res));
                Assert.Equal("账单已结", res["Item2"]);
            }
        }

        [Fact]
        public void BillMovesToTheChosenRoom()
        {
            // The keys are the ones the transfer form sends, including toRomUid spelled as it
            // stands.
            var form = new Dictionary<string, object> { { "sourceOrderId", "O1" }, { "toCardNo", "S002" }, { "toCardId", "C2" }, { "toRomUid", "R2" } };
            using (var server = new TestServer())
            {
                Assert.True(service.UpdateBillList("S001", out OnBillUpdateFlagDto to, form));
                Assert.Equal("bea01/transferroomact", server.Path);
                Assert.Equal("O1", (string)server.Body["sourceOrderId"]);
                // The flags in 'to' echo the form's toCardNo and toRomUid values.
                Assert.Equal("S002", to.cardNo);
                Assert.Equal("R2", to.roomUid);
            }
        }

        [Fact]
        public void OneBillMergeMovesItToTheChosenRoomAsTransferDoes()
        {
            // A one-room merge is sent as a transfer. The source order id, card number and card id
            // travel as the target card fields, SourceRoomCode becomes toRomUid, and RoomNo and
            // FloorNo become toRomNo and toFloorNo.
            var room = new DealRoomModel { SourceOrderId = "O1", SourceCardNoShow = "S001", SourceCardId = "C1", SourceRoomUid = "R1", RoomNo = "A102", FloorNo = "1", SourceRoomCode = "R2" };
            using (var server = new TestServer())
            {
                Assert.True(service.RoomFilp(new List<DealRoomModel> { room }, out OnBillUpdateFlagDto to));
                Assert.Equal("bea01/transferroomact", server.Path);
                Assert.Equal("O1", (string)server.Body["sourceOrderId"]);
                Assert.Equal("S001", (string)server.Body["toCardNo"]);
                Assert.Equal("C1", (string)server.Body["toCardId"]);
                Assert.Equal("R2", (string)server.Body["toRomUid"]);
                Assert.Equal("A102", (string)server.Body["toRomNo"]);
                Assert.Equal("1", (string)server.Body["toFloorNo"]);
                // The returned flags name R2, the room the bill moved to.
                Assert.Equal("R2", to.roomUid);
            }
        }

        [Fact]
        public void AchievementStaffIsChanged()
        {
            using (var server = new TestServer())
            {
                // The card id, the new staff id and the order id are sent to editachiman; only the
                // staff id is asserted.
                Assert.True(service.ChgTpStaff("C1", "ST9", "O1"));
                Assert.Equal("bea01/editachiman", server.Path);
                Assert.Equal("ST9", (string)server.Body["staffId"]);
            }
        }

        [Fact]
        public void DepositsOfTheBillAreSummed()
        {
            using (var server = new TestServer().Returns(new[] { new { id = "D1", payAmount = 50.0 }, new { id = "D2", payAmount = 25.5 } }))
            {
                // The deposit reply is a bare array, and the result is the sum of payAmount: 50 +
                // 25.5 = 75.5.
                Assert.Equal(75.5, service.GetDepositList(new { cardId = "C1" }));
                Assert.Equal("bea01/getorderdepositlist", server.Path);
            }
        }

        [Fact]
        public void StaffAndRoomsBeforeLeavingAreListedAndHandled()
        {
            // Each onServer entry becomes a staff model, and the empty restRoom array becomes an
            // empty room list. The call still returns true with no rooms left.
            using (var server = new TestServer().Returns(new { onServer = new[] { new { staffNo = "J01" } }, restRoom = new object[0] }))
            {
                Assert.True(service.getOnServerList(new List<string> { "S001" }, new List<string>(), new List<string>(), out List<DealJSStaffModel> staff, out List<DealRoomModel> rooms));
                Assert.Equal("bea01/getonserverlistbyid", server.Path);
                Assert.Equal("S001", (string)server.Body["cardList"][0]);
                Assert.Single(staff);
                Assert.Empty(rooms);
            }
            var param = new List<KeyValueModel> { new KeyValueModel { Key = "cardNo", Value = "S001" } };
            using (var server = new TestServer())
            {
                // Post maps an action name to a route: PreSettlement goes to presett. The
                // KeyValueModel list is sent as a flat body of keys to values.
                JObject res = JObject.Parse(service.Post("bea01", "PreSettlement", param));
                Assert.Equal("bea01/presett", server.Path);
                Assert.Equal("S001", (string)server.Body["cardNo"]);
                // Post returns the whole envelope as JSON text, so a success shows code 0000.
                Assert.Equal("0000", (string)res["code"]);
                // From here on the server refuses. Post still returns the envelope, and its msg
                // field holds the refusal text.
                server.Answer = path => TestServer.Envelope(null, "3001", "已预结");
                Assert.Equal("已预结", (string)JObject.Parse(service.Post("bea01", "cancelRoom", param))["msg"]);
                // Requests keeps every call of this block in order, so its last entry is the
                // cancelRoom request, which routes to leaveroom.
                Assert.Equal("bea01/leaveroom", server.Requests.Last().Key);
            }
            // This runs after the server block has ended. An action name with no route gets code
            // 9999 from Post.
            Assert.Equal("9999", (string)JObject.Parse(service.Post("bea01", "Unknown", param))["code"]);
        }

        [Fact]
        public void GroupCardsOfAWristband()
        {
            using (var server = new TestServer().Returns(new { roomList = new[] { new { roomUid = "R1" }, new { roomUid = "R2" } } }))
            {
                // The two empty lookup values are still accepted, and each roomList entry becomes
                // one RoomModel.
                Assert.True(service.GetSameGroupCardListByReadCard("S001", "", "", out List<RoomModel> rooms));
                Assert.Equal("bea01/getgrouproomcard", server.Path);
                Assert.Equal(2, rooms.Count);
            }
        }

        [Fact]
        public void MemberCardListBecomesTheCardPaysAnswer()
        {
            // The reply uses the server's field names cardId and amount. The service renames them
            // into the card-pay answer shape checked below.
            var cards = new { cardlist = new[] { new { cardId = "M8", memberName = "王", phone = "138", amount = 300.0 } } };
            using (var server = new TestServer().Returns(cards))
            {
                var res = service.getVIPCardList(new Dictionary<string, object> { { "cardno", "M8" }, { "cardUid", "U8" } });
                Assert.Equal("bea01/getvipcardlist", server.Path);
                Assert.Equal("M8", (string)server.Body["cardno"]);
                // The answer is a dictionary: code 0 on success, with the card list serialized as
                // a JSON string under response.
                Assert.Equal("0", res["code"]);
                JObject card = (JObject)JObject.Parse((string)res["response"])["cardList"][0];
                Assert.Equal("M8", (string)card["cardNo"]);
                // cardUid is not in the server reply; it is copied from the request's U8. The
                // balance 300.0 is written without decimals, and isMain is 1.
                Assert.Equal("U8", (string)card["cardUid"]);
                Assert.Equal("300", (string)card["cardBalance"]);
                Assert.Equal("1", (string)card["isMain"]);
            }
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "4001", "卡已挂失");
                var res = service.getVIPCardList(new Dictionary<string, object>());
                // A refusal becomes code 1 with the envelope text under message, even for an empty
                // request.
                Assert.Equal("1", res["code"]);
                Assert.Equal("卡已挂失", res["message"]);
            }
        }

        [Fact]
        public void MemberCardDebtIsTheNegativeBalance()
        {
            using (var server = new TestServer().Returns(new { cardlist = new[] { new { cardId = "M8", amount = -45.5 } } }))
            {
                var res = service.VIPAccountingQuery(new Dictionary<string, object> { { "cardno", "M8" } });
                // The debt is the negated balance with two decimals: −45.5 becomes 45.50.
                Assert.Equal("45.50", (string)JArray.Parse((string)res["response"])[0]["totalAmt"]);
            }
        }

        [Fact]
        public void MemberSmsIsSentThenChecked()
        {
            using (var server = new TestServer().Returns(new { }))
            {
                // Flag 0 with an empty authcode sends an SMS code to the card's route, and RetCode
                // 00000 reports that it was sent.
                Assert.Equal("00000", service.authCard(new authCardRequest { cdno = "M8", authcode = "", flag = "0" }).RetCode);
                Assert.Equal("bea01/sendsmscardvcode", server.Path);
                Assert.Equal("M8", (string)server.Body["cardId"]);
            }
            // A data value of false from the check route means the code did not match, which gives
            // RetCode 00001.
            using (var server = new TestServer().Returns(false))
            {
                var res = service.authCard(new authCardRequest { cdno = "M8", authcode = "1234" });
                Assert.Equal("bea01/checkmembercardvcode", server.Path);
                Assert.Equal("1234", (string)server.Body["vcode"]);
                Assert.Equal("00001", res.RetCode);
            }
        }

        [Fact]
        public void MemberPasswordIsChecked()
        {
            using (var server = new TestServer())
            {
                // A success envelope gives ErrCode 200. A refusal gives 500 with the envelope
                // message as ErrMsg.
                Assert.Equal(200, service.VIPLookUpReservationAsync("M8", "888888", false).Result.ErrCode);
                Assert.Equal("bea01/checkmembercardpwd", server.Path);
                Assert.Equal("888888", (string)server.Body["password"]);
                server.Answer = path => TestServer.Envelope(null, "5001", "密码错误");
                var res = service.VIPLookUpReservationAsync("M8", "1", false).Result;
                Assert.Equal(500, res.ErrCode);
                Assert.Equal("密码错误", res.ErrMsg);
            }
        }

        [Fact]
        public void MemberCouponsMustStillBeUsable()
        {
            using (var server = new TestServer().Returns(new { couplist = new[] { new { coupId = "Q1", amount = "10" } } }))
            {
                // list is a JSON string of coupon ids and counts, and each id must appear in the
                // server's couplist. Q1 is there, so it matches.
                var ok = service.GetImpGoodsPayDiscount(new Dictionary<string, object> { { "list", "[{\"FCouponID\":\"Q1\",\"FCount\":2}]" } });
                Assert.Equal("bea01/getcouplist", server.Requests[0].Key);
                Assert.True(ok.IsMatch);
                var gone = service.GetImpGoodsPayDiscount(new Dictionary<string, object> { { "list", "[{\"FCouponID\":\"Q7\",\"FCount\":1}]" } });
                // Q7 is absent from couplist, so the check fails and the message names the missing
                // id.
                Assert.False(gone.IsMatch);
                Assert.Contains("Q7", gone.Message);
            }
        }

        [Fact]
        public void PaperCouponsAreListedAndSearched()
        {
            using (var server = new TestServer().Returns(new { couplist = new[] { new { coupId = "Q1", coupno = "A100", coupName = "洗浴券" }, new { coupId = "Q2", coupno = "B200", coupName = "茶券" } } }))
            {
                Assert.Equal(2, service.GetCoupons(new { cardNo = "S001" }).couponList.Count);
                Assert.Equal("bea01/getcouplist", server.Requests[0].Key);
                // The fuzzy search filters the same couplist by name. Only Q2's name contains the
                // keyword, so exactly one coupon comes back.
                Assert.Equal("Q2", Assert.Single(service.FuzzyQueryCouponByPluBarcode("茶", "", "", "").couponList).coupId);
                server.Answer = path => TestServer.Envelope(null, "6001", "券系统忙");
                var refused = service.GetCoupons(new { });
                // A refusal is folded into the result as code 500, with the envelope message as
                // detailMsg.
                Assert.Equal("500", refused.code);
                Assert.Equal("券系统忙", refused.detailMsg);
            }
        }

        [Fact]
        public void ECouponsAreTheTicketsOfThePayMethod()
        {
            using (var server = new TestServer().Returns(new { ticketlist = new[] { new { coupId = "E1", coupno = "8800", coupName = "代金券", amount = "30" } } }))
            {
                var res = service.GetLargessInfo(new BEA01.Models.ReqLargessInfo { paymethodIds = new List<string> { "PM9" } });
                Assert.Equal("bea01/getecouplist", server.Requests[0].Key);
                // Each ticketlist entry becomes one e-coupon. coupno becomes barCode, the text
                // amount "30" becomes amt 30, and paymethodId comes from the request's
                // paymethodIds.
                var coupon = Assert.Single(res.data.ecoupons);
                Assert.Equal("8800", coupon.barCode);
                Assert.Equal("PM9", coupon.paymethodId);
                Assert.Equal(30, coupon.amt);
                // The card number is looked up among the e-coupon codes. 8800 matches and yields
                // 30, while 9999 matches nothing and yields 0 instead of failing.
                Assert.Equal(30, service.GetPayModeAttribute(new Dictionary<string, object> { { "cardNo", "8800" } }).data.amount);
                Assert.Equal(0, service.GetPayModeAttribute(new Dictionary<string, object> { { "cardNo", "9999" } }).data.amount);
            }
        }

        [Fact]
        public void ECouponTakenOffCanBeChosenAgain()
        {
            // The view model is built straight from a dictionary, with no parent and no server.
            var coupon = new BEA01.ViewModels.ECoupons.ECouponDetailViewModel(null, new Dictionary<string, object> { { "barCode", "8800" }, { "name", "代金券" }, { "amt", 30.0 } });
            coupon.OnClickPlusCommand.Execute(null);
            Assert.Equal(1, coupon.CouponNum);
            // A second plus leaves the count at 1, so a coupon is chosen at most once.
            coupon.OnClickPlusCommand.Execute(null);
            Assert.Equal(1, coupon.CouponNum);
            coupon.OnClickSubCommand.Execute(null);
            Assert.Equal(0, coupon.CouponNum);
            // After removal the same coupon can be chosen again, which takes the count back to 1.
            coupon.OnClickPlusCommand.Execute(null);
            Assert.Equal(1, coupon.CouponNum);
        }

        [Fact]
        public void ScannedCodeIsPaidOnline()
        {
            using (var server = new TestServer().Returns("T2024"))
            {
                // The reply data, here a trade number string, is returned unchanged. The scanned
                // code and the amount are sent.
                Assert.Equal("T2024", service.IFTradeRequest(new Dictionary<string, object> { { "code", "2834" }, { "amount", 130.0 } }));
                Assert.Equal("bea01/getonlinepayinfo", server.Path);
                Assert.Equal("2834", (string)server.Body["code"]);
            }
        }

        [Fact]
        public void CreditPaysOnlyWithEnoughBalance()
        {
            using (var server = new TestServer().Returns(new { creditCustList = new[] { new { code = "K1", currAmount = 100.0 } } }))
            {
                // The balance of 100 minus 80 leaves 20 in curr_amount, and Result_Is_OK is true.
                var ok = service.SaleCredit(80, 0, 0, 80, "K1", "2024-01-01").Result;
                Assert.Equal("bea01/getcreditlist", server.Requests[0].Key);
                Assert.True((bool)ok[BEA01Service.Result_Is_OK]);
                Assert.Equal(20.0, ok["curr_amount"]);
                // 120 exceeds the balance of 100, so Result_Is_OK is false.
                var tooMuch = service.SaleCredit(120, 0, 0, 120, "K1", "2024-01-01").Result;
                Assert.False((bool)tooMuch[BEA01Service.Result_Is_OK]);
                Assert.Equal("购物金余额不足", tooMuch["rtn_msg"]);
                // K9 is not in creditCustList, so rtn_msg carries the not-found text.
                Assert.Equal("查无此购物金", service.SaleCredit(1, 0, 0, 1, "K9", "").Result["rtn_msg"]);
            }
        }

        [Fact]
        public void CashierReportOfAPeriod()
        {
            using (var server = new TestServer().Returns(new { payInfoRecords = new object[0] }))
            {
                // The period is sent as two date strings, and an empty payInfoRecords still yields
                // a report object.
                Assert.NotNull(service.GetCashierReport("2024-01-01", "2024-01-31"));
                Assert.Equal("bea01/getpayinforecords", server.Path);
                Assert.Equal("2024-01-31", (string)server.Body["endDate"]);
            }
        }

        [Fact]
        public void OnlinePaymentExceptionsAreListedAndRefunded()
        {
            using (var server = new TestServer().Returns(new { payTypeList = new[] { new { } } }))
            {
                // With no transactionOperation the call lists payments: StatuCode 0 and one entry
                // per payTypeList item.
                var list = service.ExceptPayTransactionInfo(new ExcpetPayTransactionReqDto { PayType = "WX" });
                Assert.Equal("bea01/getonlinepaymentlist", server.Path);
                Assert.Equal("0", list.StatuCode);
                Assert.Single(list.PayTypeList);
            }
            using (var server = new TestServer())
            {
                // transactionOperation "refund" switches the route to refundonlinepayment and
                // sends the id.
                service.ExceptPayTransactionInfo(new ExcpetPayTransactionReqDto { transactionOperation = "refund", id = "P1" });
                Assert.Equal("bea01/refundonlinepayment", server.Path);
                Assert.Equal("P1", (string)server.Body["id"]);
                server.Answer = path => TestServer.Envelope(null, "7001", "已退款");
                var refused = service.ExceptPayTransactionInfo(new ExcpetPayTransactionReqDto { transactionOperation = "refund" });
                // A refused refund gives StatuCode 1 with the envelope message.
                Assert.Equal("1", refused.StatuCode);
                Assert.Equal("已退款", refused.Message);
            }
        }

        [Fact]
        public void ParkingTicketsOfAnOrder()
        {
            using (var server = new TestServer().Returns(new { printModes = new[] { new { printModeId = "P1", modeName = "2小时", printNum = 1 } }, orderTotalPrintNum = 3 }))
            {
                // Each printModes entry becomes one mode. orderTotalPrintNum is in the reply but
                // is not checked.
                var modes = service.GetInvoiceDetailListByOrderNo("N1");
                Assert.Equal("bea01/getparkingticketmode", server.Path);
                Assert.Equal("N1", (string)server.Body["orderNo"]);
                Assert.Equal("2小时", Assert.Single(modes).modeName);
            }
        }

        [Fact]
        public void StaffAreSearched()
        {
            using (var server = new TestServer().Returns(new { stafflist = new[] { new { staffNo = "J01", staffName = "李" } } }))
            {
                // The search text is sent as keyword, and each stafflist row becomes a staff model
                // whose StaffNo comes from staffNo.
                Assert.Equal("J01", Assert.Single(service.SearchStaffList("李", "1", "")).StaffNo);
                Assert.Equal("bea01/getstafflist", server.Path);
                Assert.Equal("李", (string)server.Body["keyword"]);
            }
        }

        [Fact]
        public void TransfersAreListedByWristbandAndCancelled()
        {
            // Three transfer rows: two on S001 worth 30×1 + 10×2 = 50, and one on S002 worth 5.
            var items = new { itemlist = new[] { new { cardNo = "S001", cardId = "C1", price = 30.0, num = 1.0 }, new { cardNo = "S001", cardId = "C1", price = 10.0, num = 2.0 }, new { cardNo = "S002", cardId = "C2", price = 5.0, num = 1.0 } } };
            using (var server = new TestServer().Returns(items))
            {
                // Rows are grouped per card, so two bills come back even though S001 was asked
                // for. The first bill's SellAmount is S001's 50.
                JArray bills = JArray.Parse(service.GetReTransferInfo<string>("S001").Result);
                Assert.Equal("bea01/gettransorderlist", server.Path);
                Assert.Equal(2, bills.Count);
                Assert.Equal(50.0, (double)bills[0]["SellAmount"]);
            }
            using (var server = new TestServer())
            {
                // With no orderType, the item transfer is cancelled through canceltransact.
                Assert.NotNull(service.saveApply(new Dictionary<string, object> { { "orderId", "O1" } }).Result);
                Assert.Equal("bea01/canceltransact", server.Path);
                Assert.NotNull(service.saveApply(new Dictionary<string, object> { { "orderId", "O1" }, { "orderType", "1" } }).Result);
                // orderType 1 selects the room-transfer cancel, which is the second request of
                // this block.
                Assert.Equal("bea01/canceltransroomact", server.Requests[1].Key);
                server.Answer = path => TestServer.Envelope(null, "8001", "已结账");
                // A refusal makes saveApply yield null.
                Assert.Null(service.saveApply(new Dictionary<string, object>()).Result);
            }
        }
    }
}
