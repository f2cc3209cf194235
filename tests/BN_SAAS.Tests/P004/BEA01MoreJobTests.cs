using System.Collections.Generic;
using BEA01.Dto.request;
using BEA01.Iservices;
using BEA01.Models;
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
    }
}
