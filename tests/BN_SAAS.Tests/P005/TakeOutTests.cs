using System.Collections.Generic;
using System.Linq;
using BN_SAAS.Tests;
using TakeOutCtrl.Dto;
using TakeOutCtrl.IServices.WmCtrlService;
using TakeOutCtrl.Models;
using TakeOutCtrl.ViewModels;
using Xunit;

namespace BN_SAAS.Tests.P005
{
    public class TakeOutTests
    {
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
            server.Returns(Dishes);
            var vm = new TakeoutMainViewModel(null);
            server.Requests.Clear();
            return vm;
        }

        [Fact]
        public void DishTilesAreTheItemsOfTheArea()
        {
            using (var server = new TestServer().Returns(Dishes))
            {
                var vm = new TakeoutMainViewModel(null);
                Assert.Equal("bca01/getitemlist", server.Path);
                Assert.Equal(new[] { "可乐", "果盘" }, vm.SourceDishes.Select(d => d.ItemName));
                Assert.Equal("瓶", vm.SourceDishes[0].ItemUnit);
                Assert.Equal(38.0, vm.SourceDishes[1].ItemPrice);
                Assert.EndsWith("/I2.jpg", vm.SourceDishes[1].ItemImg);
            }
        }

        [Fact]
        public void ARefusedItemListIsShownAndLeavesNoDishes()
        {
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "未授权") })
            {
                var vm = new TakeoutMainViewModel(null);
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
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[0]);
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[0]);
                vm.OnSelectDishCommand.Execute(vm.SourceDishes[1]);
                Assert.Equal(2, vm.SourceItems.Count);
                Assert.Equal(2, vm.SourceItems[0].Num);
                Assert.Equal(48.0, vm.TotalAmount);

                // 8.5 折 on the fruit plate, then a second plate keeps the discount per plate
                Assert.True(vm.SetSingleDisc(vm.SourceItems[1], 85));
                Assert.Equal(5.7, vm.DiscAmount);
                Assert.Equal(42.3, vm.PayAmount);
                vm.SourceItems[1].OnClickButtonCommand.Execute(null);
                Assert.Equal(86.0, vm.TotalAmount);
                Assert.Equal(11.4, vm.DiscAmount);
                Assert.Equal(74.6, vm.PayAmount);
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
                vm.OnSetExcuteTypeCommand.Execute("Sub");
                vm.SourceItems[0].OnClickButtonCommand.Execute(null);
                Assert.Equal(new[] { "果盘" }, vm.SourceItems.Select(i => i.model.itemName));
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
                Assert.False(vm.SetSingleDisc(vm.SourceItems[0], 120));
                Assert.Equal("折扣应在 0 到 100 之间", vm.ErrMessage);
                Assert.Equal(38.0, vm.PayAmount);
            }
        }

        [Fact]
        public void SettleSendsTheCallersRequest()
        {
            var req = new WmSettleAccountReq { areaId = "A1", orderInfos = new List<WmItemModel> { new WmItemModel { itemId = "I1", num = 2, price = 5, payAmount = 10 } } };
            using (var server = new TestServer().Returns(new { totalInfo = new { totalAmount = 10 } }))
            {
                var res = new WmCtrlService().SettleAccount(req);
                Assert.Equal("takeout/settleaccount", server.Path);
                Assert.Equal("A1", (string)server.Body["areaId"]);
                Assert.Equal("I1", (string)server.Body["orderInfos"][0]["itemId"]);
                Assert.Equal(2, (double)server.Body["orderInfos"][0]["num"]);
                Assert.NotNull(res);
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
                Assert.Equal(42.3, (double)server.Body["payAmount"]);
                Assert.Equal("ok", res);
            }
        }
    }
}
