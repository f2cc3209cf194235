/*
 * Runs the remaining checkout jobs of IBEA01Service against a TestServer that records requests and
 * answers with a chosen envelope, checking routes, sent fields and the shape of each result. Some
 * jobs read shared state that the test must set before the call:
 * ShopContext.Instance.SelectSendOrder for order confirmation and BIllModel.Inst for an item
 * change. When a job makes several requests, the Requests list shows their order and bodies. An
 * Answer function can reply differently per path, which lets one block serve a change and the
 * staff lookup that prices it. Refusals come from Envelope with null data and a non-success code.
 */
using System.Collections.Generic;
using System.Linq;
using BEA01.Dto;
using BEA01.Dto.request;
using BEA01.Iservices;
using BEA01.Models;
using BEA01.Models.BillOperatorModel;
using BEA01.ViewModels.ChangeItem;
using BEA01.ViewModels.CreditReturn;
using BEA01.ViewModels.QueryBillOrder;
using Newtonsoft.Json.Linq;
using Xunit;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;

namespace BN_SAAS.Tests.P004
{
    /// <summary>
    /// Confirm order, bill queries, credit repayment, transfers and item change: each through the call form its view model uses.
    /// </summary>
    public class BEA01MoreJobTests
    {
        private readonly IBEA01Service service = new BEA01Service();

        [Fact]
        public void ConfirmingTheOrderSendsItAndKeepsItsNumber()
        {
            // The service takes the order to confirm from ShopContext.Instance.SelectSendOrder, so
            // it is set before the call.
            var order = new SendOrder { Request = new ConfirmOrderReq { cardIds = new List<string> { "C1" }, roomUids = new List<string>() } };
            ShopContext.Instance.SelectSendOrder = order;
            using (var server = new TestServer().Returns("NO88"))
            {
                // On success the result is the text "success", and the reply data NO88 is written
                // back to the order's SettleId.
                Assert.Equal("success", service.Cashier_CheckValidOrder(new Enums.CheckValidOrderType { OrderId = "0" }).Result);
                Assert.Equal("bea01/confirmorder", server.Path);
                Assert.Equal("C1", (string)server.Body["cardIds"][0]);
                Assert.Equal("NO88", order.SettleId);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "单已结") })
            {
                // A refusal returns the envelope message in place of "success".
                Assert.Equal("单已结", service.Cashier_CheckValidOrder(new Enums.CheckValidOrderType { OrderId = "0" }).Result);
            }
            // ShopContext is a shared singleton, so the order is cleared to keep it out of other
            // tests.
            ShopContext.Instance.SelectSendOrder = null;
        }
    
        [Fact]
        public void VoidingABillVoidsItsQrCodeAndReportsARefusal()
        {
            // Returns(null) gives a success envelope with no data. The void reports true and sends
            // the order number.
            using (var server = new TestServer().Returns(null))
            {
                Assert.True(service.TerminateBillOrderWithBarCodePayMode("P7"));
                Assert.Equal("bea01/terminatebillorderwithbarcodepaymode", server.Path);
                Assert.Equal("P7", (string)server.Body["orderNo"]);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "二维码已过期") })
            {
                // A refusal makes the void report false.
                Assert.False(service.TerminateBillOrderWithBarCodePayMode("P7"));
            }
        }

        [Fact]
        public void ChangedItemTakesThePriceTheStaffHasForIt()
        {
            // BIllModel.Inst is the shared bill that UpData_ItemID edits. Its line starts at
            // quantity 2 and price 60.
            var item = new OrderItemModel { orderId = "O1", itemId = "I1", Quantity = 2, price = 60 };
            BIllModel.Inst = new BIllModel { 订单商品 = new List<OrderItemModel> { item } };
            // The staff lookup route answers with a serverItem list that prices I2 at 88. Every
            // other route succeeds with no data.
            using (var server = new TestServer { Answer = path => TestServer.Envelope(path == "bea01/getstaffinfobystaffnoorstaffuid" ? new { serverItem = new[] { new { item_id = "I2", price = 88.0 } } } : null) })
            {
                var res = service.PushDataToCentreServer<string>(JLY_Parameter.OrderUpdateFoodInfoApiUrl,
                    new Dictionary<string, object> { { "masterNumber", "C1" }, { "foodNum", "O1" }, { "foodPLU", "I2" }, { "staffID", "0007" } });
                Assert.True(res.OperationIsSuccess);
                // The change is sent first, then the staff is looked up by staffNo 0007 as the
                // second request.
                Assert.Equal("bea01/changeitem", server.Requests[0].Key);
                Assert.Equal("I2", (string)server.Requests[0].Value["foodPLU"]);
                Assert.Equal("0007", (string)server.Requests[1].Value["staffNo"]);
                // foodPrice comes from the staff's serverItem entry whose item_id matches foodPLU
                // I2, so it is 88.
                double price = (double)JObject.Parse(res.Data)["foodPrice"];
                Assert.Equal(88, price);
                Assert.True(service.UpData_ItemID("I2", price, "O1", "", "C1", OperationType.换菜));
                // The line in BIllModel.Inst is rewritten: the new price 88 times quantity 2 gives
                // an amount of 176.
                Assert.Equal(176, item.amount);
            }
        }
    
        [Fact]
        public void CreditIsFoundThenRepaidWithThePayMethod()
        {
            using (var server = new TestServer().Returns(new { creditCustList = new[] { new { code = "K01", coupId = "P1", payAmount = 300.0 } } }))
            {
                // A success envelope maps to StatusCode.Success, and each creditCustList row
                // becomes a credit entry.
                CreditListResult list = service.GetCreditListByCode("K01");
                Assert.Equal("bea01/getcreditlist", server.Path);
                Assert.Equal(StatusCode.Success, list.Code);
                Assert.Equal(300, list.CreditDatas[0].payAmount);
            }
            using (var server = new TestServer().Returns("R77"))
            {
                // The credit's code, the amount 120 and the pay method id are sent. The reply data
                // R77 comes back as orderNo.
                var record = service.RepayCredit(new BEA01.Models.CreditPay.CreditModel { code = "K01", coupId = "P1" }, 120, new PayMethodModel { id = "PM2", payType = "0001" }, "BD", "0001");
                Assert.Equal("bea01/creditrepayment", server.Path);
                Assert.Equal("K01", (string)server.Body["code"]);
                Assert.Equal(120, (double)server.Body["amount"]);
                Assert.Equal("PM2", (string)server.Body["paymethodId"]);
                Assert.Equal("R77", record["orderNo"]);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "无权限") })
            {
                // The code argument can be left out. A refusal maps to StatusCode.Fail with the
                // envelope message.
                CreditListResult list = service.GetCreditListByCode();
                Assert.Equal(StatusCode.Fail, list.Code);
                Assert.Equal("无权限", list.Message);
            }
        }
    
        [Fact]
        public void SettledBillsOfThePeriodAreListed()
        {
            using (var server = new TestServer().Returns(new { orderinfo = new[] { new { orderNo = "N1", cardNo = "S001", amount = 130.0, staffName = "王", createTime = "2024-05-01 10:00" } } }))
            {
                // The dates and the card number go in the body, and the null filters are accepted.
                var res = service.QueryCashiers("2024-05-01", "2024-05-02", 0, "S001", null, null, null, null, null).Result;
                Assert.Equal("bea01/getpayorderlist", server.Path);
                Assert.Equal("2024-05-01", (string)server.Body["startDate"]);
                Assert.Equal("S001", (string)server.Body["cardNo"]);
                Assert.True(res.IsExcuteSuccess);
                // orderNo is surfaced as subOrder and amount as amt.
                Assert.Equal("N1", res.data[0].subOrder);
                Assert.Equal(130, res.data[0].amt);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "日期有误") })
            {
                var res = service.QueryCashiers("2024-05-01", "2024-05-02", 0, null, null, null, null, null, null).Result;
                // A refusal sets IsExcuteSuccess to false and ErrorMessage to the envelope text.
                Assert.False(res.IsExcuteSuccess);
                Assert.Equal("日期有误", res.ErrorMessage);
            }
        }

        [Fact]
        public void BillDetailItemsKeepTheirOwnSerialNumber()
        {
            var detail = new
            {
                orderInfo = new { orderno = "N1", status = 1 },
                detailList = new[] { new { orderId = "N1", taxNo = "T1", itemName = "足浴", amount = 98.0 }, new { orderId = "N1", taxNo = (string)null, itemName = "茶", amount = 10.0 } }
            };
            using (var server = new TestServer().Returns(detail))
            {
                // Each detail row keeps its own taxNo. A row whose taxNo is null takes its orderId
                // instead, so the second row gets N1.
                var items = service.GetBigRowAmtData("N1", "N1").Result.data.BigItemData;
                Assert.Equal("bea01/getorderdetail", server.Path);
                Assert.Equal("T1", items[0].taxNo);
                Assert.Equal("N1", items[1].taxNo);
            }
        }

        [Fact]
        public void BillDetailIsReadReprintedVoidedAndItsOnlinePayRefunded()
        {
            var detail = new
            {
                orderInfo = new { orderno = "N1", status = 1 },
                detailList = new[] { new { itemName = "足浴", amount = 98.0 } },
                coupList = new[] { new { coupName = "代金券" } },
                onlinePaymentList = new[] { new { id = "L1", payType = "ZFB", amount = 50.0, status = 1 } }
            };
            using (var server = new TestServer().Returns(detail))
            {
                // PostWithResult picks the route from the UrlHelper constant and parses the reply
                // into a typed Model for that route.
                var res = service.PostWithResult(UrlHelper.BEA01UrlProvider.ORDERDETAIL, new { orderSn = "N1" }).Result;
                Assert.Equal("bea01/getorderdetail", server.Path);
                Assert.Equal("N1", (string)server.Body["orderSn"]);
                var rows = ((OrderDetailListRes)res.Model).OrderDetailData;
                // Rows are flattened in order: detail lines as type 1, coupons as type 2 and
                // online payments as type 3.
                Assert.Equal(new[] { 1, 2, 3 }, rows.Select(r => r.ServiceType).ToArray());
                // Status 1 on the online payment reads as paid.
                Assert.True(((BEA01.Models.QueryBillOrder.OnLinePayModel)rows[2].Item).IsPay);
            }
            using (var server = new TestServer().Returns(null))
            {
                // Reprinting sends two requests in order: the receipt, then its QR code.
                service.ReprintReceipt("N1");
                Assert.Equal(new[] { "bea01/reprintorder", "bea01/reprintqrcode" }, server.Requests.Select(r => r.Key).ToArray());
            }
            using (var server = new TestServer().Returns("OK"))
            {
                // CANCELORDER maps to cancelbill, and a success reply gives IsSuccess true.
                Assert.True(service.PostWithResult(UrlHelper.BEA01UrlProvider.CANCELORDER, new { outParkingId = "N1", noFaPiao = 1 }).Result.IsSuccess);
                Assert.Equal("bea01/cancelbill", server.Path);
                Assert.Equal("N1", (string)server.Body["outParkingId"]);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "已退款") })
            {
                // The online payment id is sent as logId. A refusal sets IsExcuteSuccess to false
                // with the message.
                var refund = service.RefundMoney("L1", "N1", "007").Result;
                Assert.Equal("bea01/refundonlinepayment", server.Path);
                Assert.Equal("L1", (string)server.Body["logId"]);
                Assert.False(refund.IsExcuteSuccess);
                Assert.Equal("已退款", refund.ErrorMessage);
            }
        }
    
        [Fact]
        public void TransferMovesTheDepositAndTheChosenItems()
        {
            var bill = new
            {
                roominfo = new { roomUid = "R-UID" },
                orderinfo = new[] { new { orderId = "O1", price = 60.0, num = 2.0 } },
                depositInfos = new[] { new { id = "D1", pmName = "现金", payAmount = 200.0 } }
            };
            using (var server = new TestServer().Returns(bill))
            {
                JObject data = null;
                // The source card comes from CARD_ID, and the built transfer data reaches the
                // callback as its second argument.
                service.GetTransferData(new Dictionary<string, object> { { "CARD_ID", "C1" } }, (info, e) => data = e);
                Assert.Equal("bea01/getorderlistbycardnooruid", server.Path);
                Assert.Equal("C1", (string)server.Body["cardId"]);
                // HOUSE_PLAY_CREDIT is the bill's item total, 60×2 = 120. WALLET_DEPOSIT_AF is the
                // 200 deposit.
                Assert.Equal(120, (double)data["roomList"][0]["HOUSE_PLAY_CREDIT"]);
                Assert.Equal(200, (double)data["roomList"][0]["WALLET_DEPOSIT_AF"]);
            }
            using (var server = new TestServer().Returns(bill))
            {
                BEA01.Models.BillOperatorModel.HandCardDetailModel moved = null;
                // The source bill is read first. transferroomdeposit is then sent as the second
                // request with that bill's roomUid, and the callback receives the target card
                // model.
                service.GetTransfer(new Dictionary<string, object> { { "SRC_CARD_ID", "C1" }, { "DST_CARD_ID_LIST", "C2" } }, (k, i) => moved = i);
                Assert.Equal("bea01/transferroomdeposit", server.Requests[1].Key);
                Assert.Equal("R-UID", (string)server.Requests[1].Value["roomUid"]);
                Assert.Equal("C2", moved.CARD_ID);
                // The target card carries the whole 200 deposit as its HOUSE_PLAY_CREDIT.
                Assert.Equal(200, moved.HOUSE_PLAY_CREDIT);
            }
            using (var server = new TestServer())
            {
                // Items are moved to the target card id by their order ids.
                service.TransferItems("C2", new List<OrderItemModel> { new OrderItemModel { orderId = "O1", cardId = "C1" } });
                Assert.Equal("bea01/transferact", server.Path);
                Assert.Equal("C2", (string)server.Body["toCardId"]);
                Assert.Equal("O1", (string)server.Body["orderIds"][0]);
            }
        }
    
        [Fact]
        public void DepositIsRefundedAfterTheCardsBalanceIsRead()
        {
            using (var server = new TestServer().Returns(new { cardinfo = new { card_no = "V01", amount = 88.5 } }))
            {
                // The request text's Option routes it to mc/getcardinfo, with CrdNo sent as
                // cardNo. The reply comes back with code 0 and the card data.
                dynamic res = MemberCtrl.MemberCtrl_.RequestCRM.requestAsync("{\"Account\":{\"CrdNo\":\"V01\"},\"Option\":\"request/debitActPresentQuery\"}").Result;
                Assert.Equal("mc/getcardinfo", server.Path);
                Assert.Equal("V01", (string)server.Body["cardNo"]);
                Assert.Equal("0", (string)res["code"]);
                Assert.Equal(88.5, (double)res["data"]["amount"]);
            }
            using (var server = new TestServer())
            {
                var deposit = new BEA01.Models.DepositPay.DepositModel { id = "D1", hardCardId = "C1", hardCardNo = "S001", pmName = "储值卡", payAmount = 100 };
                // With this pmName the deposit reports DepositType.Account.
                Assert.Equal(BEA01.Models.DepositPay.DepositType.Account, deposit.depositType);
                // The amount refunded is the balance read above, 88.5. The receipt names the pay
                // method with the amount to two decimals, 88.50.
                var receipt = service.RefundDeposit(deposit, "V01", 88.5);
                Assert.Equal("bea01/clearhardorderdeposit", server.Path);
                Assert.Equal("D1", (string)server.Body["depositId"]);
                Assert.Equal(88.5, (double)server.Body["amount"]);
                Assert.Contains("储值卡: 88.50", receipt);
            }
        }
    }
}
