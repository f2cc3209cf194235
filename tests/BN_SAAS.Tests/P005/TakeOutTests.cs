/*
 * Tests the takeaway screen's view model against TestServer, which answers each request path with
 * a canned envelope and records the paths and bodies sent. The constructor loads the dish list, so
 * each test must set the server's answer before it creates the view model. The Screen helper does
 * this and then clears the recorded requests. Selecting dishes, changing counts and setting a
 * per-line discount are checked to recompute the totals, and settling is checked to post the order
 * lines, then fetch pay methods, and to stop early on an empty order or a stock error. The last
 * case calls the confirm-order service directly.
 */
using System.Linq;
using BN_SAAS.Tests;
using TakeOutCtrl.Dto;
using TakeOutCtrl.IServices.WmCtrlService;
using TakeOutCtrl.ViewModels;
using Xunit;

namespace BN_SAAS.Tests.P005
{
    public class TakeOutTests
    {
        /// <summary>
        /// The item list the server returns when the dishes load: a 5.0 item and a 38.0 one, whose
        /// prices the totals tests work from.
        /// </summary>
        private static readonly object Dishes = new
        {
            itemList = new[]
            {
                new { id = "I1", name = "可乐", unit = "瓶", price = 5.0 },
                new { id = "I2", name = "果盘", unit = "份", price = 38.0 }
            }
        };

        /// <summary>The takeaway screen with the dishes of no chosen area (as TakeoutMainView creates it).</summary>
        private static TakeoutMainViewModel Screen(TestServer server)
        {
            // The constructor requests the item list at once, so its answer must be set before it
            // runs.
            server.Returns(Dishes);
            var vm = new TakeoutMainViewModel(null);
            // Clears the item-list request so later assertions see only the test's own calls.
            server.Requests.Clear();
            return vm;
        }

        [Fact]
        public void DishTilesAreTheItemsOfTheArea()
        {
            using (var server = new TestServer().Returns(Dishes))
            {
                var vm = new TakeoutMainViewModel(null);
                // Construction alone sends the item-list request.
                Assert.Equal("bca01/getitemlist", server.Path);
                Assert.Equal(new[] { "可乐", "果盘" }, vm.SourceDishes.Select(d => d.ItemName));
                Assert.Equal("瓶", vm.SourceDishes[0].ItemUnit);
                Assert.Equal(38.0, vm.SourceDishes[1].ItemPrice);
                // The image path is built from the item id.
                Assert.EndsWith("/I2.jpg", vm.SourceDishes[1].ItemImg);
            }
        }

        [Fact]
        public void ARefusedItemListIsShownAndLeavesNoDishes()
        {
            // Every path gets an envelope with no data, a non-success code and a message.
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "未授权") })
            {
                var vm = new TakeoutMainViewModel(null);
                // The server's message shows as ErrMessage and no dishes are loaded.
                Assert.Equal("未授权", vm.ErrMessage);
                Assert.Empty(vm.SourceDishes);
            }
        }

        [Fact]
        public void OrderTotalsFollowTheLinesAndTheSingleDiscount()
        {
            using (var server = new TestServer())
            {
                var vm = Screen(server);
                // Picking the same dish twice adds to its line instead of making a second line.
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[0]);
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[0]);
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[1]);
                Assert.Equal(2, vm.SourceItems.Count);
                Assert.Equal(2, vm.SourceItems[0].Num);
                // 2 × 5.0 + 38.0 = 48.0.
                Assert.Equal(48.0, vm.TotalAmount);

                // 8.5 折 on the fruit plate, then a second plate keeps the discount per plate
                Assert.True(vm.SetSingleDisc(vm.SourceItems[1], 85));
                // A rate of 85 keeps 85% of the 38.0 plate, so 5.7 comes off and 48.0 − 5.7 = 42.3
                // is left.
                Assert.Equal(5.7, vm.DiscAmount);
                Assert.Equal(42.3, vm.PayAmount);
                // Pressing the line's button adds a portion: 10.0 + 2 × 38.0 = 86.0.
                vm.SourceItems[1].OnClickButtonCommand.Execute(null);
                Assert.Equal(86.0, vm.TotalAmount);
                // The discount applies per portion, 2 × 5.7 = 11.4, which leaves 74.6 to pay.
                Assert.Equal(11.4, vm.DiscAmount);
                Assert.Equal(74.6, vm.PayAmount);
                // All of these totals are computed locally; no request reaches the server.
                Assert.Empty(server.Requests);
            }
        }

        [Fact]
        public void SubtractingTheLastPortionOrDeletingRemovesTheLine()
        {
            using (var server = new TestServer())
            {
                var vm = Screen(server);
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[0]);
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[1]);
                // In Sub mode the line button takes a portion away instead of adding one.
                vm.OnSetExcuteTypeCommand.Execute("Sub");
                // The cola line had one portion, so taking it away removes the whole line.
                vm.SourceItems[0].OnClickButtonCommand.Execute(null);
                Assert.Equal(new[] { "果盘" }, vm.SourceItems.Select(i => i.model.itemName));
                // Delete removes the remaining line, which leaves nothing to pay.
                vm.SourceItems[0].OnDeleteItemCommand.Execute(null);
                Assert.Empty(vm.SourceItems);
                Assert.Equal(0, vm.PayAmount);
            }
        }

        [Fact]
        public void ADiscountRateOutsideZeroToHundredIsRefused()
        {
            using (var server = new TestServer())
            {
                var vm = Screen(server);
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[1]);
                // 120 lies outside 0 to 100, so SetSingleDisc returns false and sets the message.
                Assert.False(vm.SetSingleDisc(vm.SourceItems[0], 120));
                Assert.Equal("折扣应在 0 到 100 之间", vm.ErrMessage);
                // After the refused rate the plate stays at full price.
                Assert.Equal(38.0, vm.PayAmount);
            }
        }

        [Fact]
        public void SettleSendsTheLinesAndOffersThePayMethods()
        {
            using (var server = new TestServer())
            {
                var vm = Screen(server);
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[1]);
                // A rate of 50 halves the 38.0 plate, so the line's discount is 19.
                vm.SetSingleDisc(vm.SourceItems[0], 50);
                // The server answers by path: the pay-method list for its own path and the settled
                // order for any other.
                server.Answer = path => path == "bea01/getpaymentmethods"
                    ? TestServer.Envelope(new[] { new { id = "1", name = "现金", payType = "1" } })
                    : TestServer.Envelope(new { totalInfo = new { totalAmount = 38, discAmount = 19, noPayAmount = 19 }, orderInfos = new[] { new { orderId = "O7", itemName = "果盘", num = 1, price = 38, payAmount = 19 } } });
                vm.OpenAccountCommand.Execute(null);

                // Settling posts the order first and only then asks for the pay methods.
                Assert.Equal(new[] { "takeout/settleaccount", "bea01/getpaymentmethods" }, server.Requests.Select(r => r.Key));
                var body = server.Requests[0].Value;
                Assert.Equal("I2", (string)body["orderInfos"][0]["itemId"]);
                // Each line is sent with its discount, here 19.
                Assert.Equal(19, (double)body["orderInfos"][0]["discAmount"]);
                Assert.True(vm.IsShowPayMethods);
                Assert.Equal("现金", vm.SourcePayMethods.Single().PayName);

                // the bill of the chosen pay method: the server's order and amounts
                var tab = vm.CreateTab(vm.SourcePayMethods[0]);
                // CreateTab takes the order id and amount from the server's settle answer and the
                // pay type from the chosen method.
                Assert.Equal("O7", tab.orderId);
                Assert.Equal(19, tab.payAmount);
                Assert.Equal("1", tab.payType);
            }
        }

        [Fact]
        public void SettleStopsAtAnEmptyOrderOrShortStock()
        {
            using (var server = new TestServer())
            {
                var vm = Screen(server);
                // An empty order stops with a message before any request is sent.
                vm.OpenAccountCommand.Execute(null);
                Assert.Equal("请先点单", vm.ErrMessage);
                Assert.Empty(server.Requests);

                vm.OnSelectDishCommand.Execute(vm.SourceDishes[0]);
                // The settle answer lists an item whose stock is 0.
                server.Returns(new { itemStoreNumErrors = new[] { new { itemId = "I1", storeNum = 0 } } });
                vm.OpenAccountCommand.Execute(null);
                // The message names the item by its dish name, followed by the stock left.
                Assert.Equal("库存不足: 可乐 余 0", vm.ErrMessage);
                // The settle request was the last one sent, so the pay methods were never fetched.
                Assert.Equal("takeout/settleaccount", server.Path);
                Assert.False(vm.IsShowPayMethods);
            }
        }

        [Fact]
        public void ConfirmOrderSendsTheOrderAndPayment()
        {
            using (var server = new TestServer().Returns("ok"))
            {
                string res = new WmCtrlService().ConfirmOrder(new WmConfirmOrderReq { orderId = "O1", payType = "2", payAmount = 42.3 });
                Assert.Equal("takeout/confirmorder", server.Path);
                Assert.Equal("O1", (string)server.Body["orderId"]);
                // Amounts go into the body as numbers.
                Assert.Equal(42.3, (double)server.Body["payAmount"]);
                // The call returns the data of the server's answer.
                Assert.Equal("ok", res);
            }
        }
    }
}
