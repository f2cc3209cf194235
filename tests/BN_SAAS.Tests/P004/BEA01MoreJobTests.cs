using System.Collections.Generic;
using BEA01.Dto.request;
using BEA01.Iservices;
using BEA01.Models;
using BEA01.Models.BillOperatorModel;
using BEA01.ViewModels.ChangeItem;
using BEA01.ViewModels.CreditReturn;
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
            var order = new SendOrder { Request = new ConfirmOrderReq { cardIds = new List<string> { "C1" }, roomUids = new List<string>() } };
            ShopContext.Instance.SelectSendOrder = order;
            using (var server = new TestServer().Returns("NO88"))
            {
                Assert.Equal("success", service.Cashier_CheckValidOrder(new Enums.CheckValidOrderType { OrderId = "0" }).Result);
                Assert.Equal("bea01/confirmorder", server.Path);
                Assert.Equal("C1", (string)server.Body["cardIds"][0]);
                Assert.Equal("NO88", order.SettleId);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "单已结") })
            {
                Assert.Equal("单已结", service.Cashier_CheckValidOrder(new Enums.CheckValidOrderType { OrderId = "0" }).Result);
            }
            ShopContext.Instance.SelectSendOrder = null;
        }
    
        [Fact]
        public void ChangedItemTakesThePriceTheStaffHasForIt()
        {
            var item = new OrderItemModel { orderId = "O1", itemId = "I1", Quantity = 2, price = 60 };
            BIllModel.Inst = new BIllModel { 订单商品 = new List<OrderItemModel> { item } };
            using (var server = new TestServer { Answer = path => TestServer.Envelope(path == "bea01/getstaffinfobystaffnoorstaffuid" ? new { serverItem = new[] { new { item_id = "I2", price = 88.0 } } } : null) })
            {
                var res = service.PushDataToCentreServer<string>(JLY_Parameter.OrderUpdateFoodInfoApiUrl,
                    new Dictionary<string, object> { { "masterNumber", "C1" }, { "foodNum", "O1" }, { "foodPLU", "I2" }, { "staffID", "0007" } });
                Assert.True(res.OperationIsSuccess);
                Assert.Equal("bea01/changeitem", server.Requests[0].Key);
                Assert.Equal("I2", (string)server.Requests[0].Value["foodPLU"]);
                Assert.Equal("0007", (string)server.Requests[1].Value["staffNo"]);
                double price = (double)JObject.Parse(res.Data)["foodPrice"];
                Assert.Equal(88, price);
                Assert.True(service.UpData_ItemID("I2", price, "O1", "", "C1", OperationType.换菜));
                Assert.Equal(176, item.amount);
            }
        }
    
        [Fact]
        public void CreditIsFoundThenRepaidWithThePayMethod()
        {
            using (var server = new TestServer().Returns(new { creditCustList = new[] { new { code = "K01", coupId = "P1", payAmount = 300.0 } } }))
            {
                CreditListResult list = service.GetCreditListByCode("K01");
                Assert.Equal("bea01/getcreditlist", server.Path);
                Assert.Equal(StatusCode.Success, list.Code);
                Assert.Equal(300, list.CreditDatas[0].payAmount);
            }
            using (var server = new TestServer().Returns("R77"))
            {
                var record = service.RepayCredit(new BEA01.Models.CreditPay.CreditModel { code = "K01", coupId = "P1" }, 120, new PayMethodModel { id = "PM2", payType = "0001" }, "BD", "0001");
                Assert.Equal("bea01/creditrepayment", server.Path);
                Assert.Equal("K01", (string)server.Body["code"]);
                Assert.Equal(120, (double)server.Body["amount"]);
                Assert.Equal("PM2", (string)server.Body["paymethodId"]);
                Assert.Equal("R77", record["orderNo"]);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "无权限") })
            {
                CreditListResult list = service.GetCreditListByCode();
                Assert.Equal(StatusCode.Fail, list.Code);
                Assert.Equal("无权限", list.Message);
            }
        }
    }
}
