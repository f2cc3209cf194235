/*
 * Tests the food control panels: pending orders and calls per room, the finish actions, the
 * delivered list and its hide button, and the room list. The view models call FoodCtrlService,
 * which posts to foodctrl paths on TestServer, and reply lists become nested room and item view
 * models. DealViewModel is created without running its constructor. The tests therefore set
 * foodCtrlService, Width and DefaultWidth by hand before using it.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using FoodCtrl.IServices;
using FoodCtrl.ViewModels.Deal;
using FoodCtrl.ViewModels.Room;
using FoodCtrl.ViewModels.UnDeal;
using Xunit;
using Service = FoodCtrl.IServices.FoodCtrlService.FoodCtrlService;

namespace BN_SAAS.Tests.P014
{
    public class FoodCtrlTests
    {
        [Fact]
        public void Pending_orders_are_listed_per_room()
        {
            var rooms = new[]
            {
                new { roomNo = "8801", orderList = new[] { new { id = "o1", roomNo = "8801", itemName = "宫保鸡丁", num = 2 }, new { id = "o2", roomNo = "8801", itemName = "米饭", num = 1 } } },
                new { roomNo = "8802", orderList = new[] { new { id = "o3", roomNo = "8802", itemName = "茶", num = 1 } } }
            };
            using (var server = new TestServer().Returns(new { roomList = rooms }))
            {
                // UnDealViewModel takes no service argument, yet its list call still reaches the
                // test server.
                var vm = new UnDealViewModel();
                vm.UpdateUnDealOrderList();

                Assert.Equal("foodctrl/getundealorderlist", server.Path);
                // Rooms keep the reply's order, and each room's Id is its room number.
                Assert.Equal(new[] { "8801", "8802" }, vm.SourceRoomOrderList.Select(r => r.RoomNo));
                Assert.Equal(new[] { "o1", "o2" }, vm.SourceRoomOrderList[0].SourceOrderList.Select(o => o.model.Id));
                Assert.Equal("8801", vm.SourceRoomOrderList[0].Id);
            }
        }

        [Fact]
        public void Pending_calls_are_listed_per_room_and_a_room_shows_only_its_calls()
        {
            var rooms = new[]
            {
                new { roomNo = "8801", orderList = new[] { new { callId = "c1", roomNo = "8801", contName = "加水" } } },
                new { roomNo = "8802", orderList = new[] { new { callId = "c2", roomNo = "8802", contName = "结账" }, new { callId = "c3", roomNo = "8802", contName = "毛巾" } } }
            };
            using (var server = new TestServer().Returns(new { roomList = rooms }))
            {
                var vm = new UnDealViewModel();
                vm.UpdateUnDealCallList();
                // The second room, 8802, is taken and its calls are cleared, so whatever the room
                // holds afterwards comes from OnClickRoom.
                RoomCallViewModel room = vm.SourceRoomCallList[1];
                room.SourceCallList.Clear();
                // After OnClickRoom the room holds only its own calls, c2 and c3, and c1 of room
                // 8801 is not added.
                room.OnClickRoom("8802");

                Assert.Equal("foodctrl/getundealcalllist", server.Path);
                Assert.Equal(new[] { "8801", "8802" }, vm.SourceRoomCallList.Select(r => r.RoomNo));
                Assert.Equal(new[] { "c2", "c3" }, room.SourceCallList.Select(c => c.model.Id));
            }
        }

        [Fact]
        public void A_refused_list_leaves_the_panel_empty()
        {
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "refused") })
            {
                var vm = new UnDealViewModel();
                // A refused reply leaves the room list empty instead of throwing.
                vm.UpdateUnDealOrderList();

                Assert.Empty(vm.SourceRoomOrderList);
                // On refusal the uncompleted-call query reports state "500", whereas a success
                // reports "200".
                Assert.Equal("500", vm.foodCtrlService.GetRoomCallListUnCompleted()["state"]);
            }
        }

        [Fact]
        public async Task Finishing_a_room_serves_its_orders_or_calls_on_the_server()
        {
            using (var server = new TestServer())
            {
                IFoodCtrlService service = new Service();
                // Finishing an order and finishing a call post to the same servedishes path and
                // are told apart by type: 1 for orders, 2 for calls.
                Assert.Equal("200", (await service.CompleteOrder("8801", "1", false))["state"]);
                await service.CompleteCall("8802", "0", false);

                Assert.Equal(new[] { "foodctrl/servedishes", "foodctrl/servedishes" }, server.Requests.Select(r => r.Key));
                // The room number is posted as id and the second argument as state.
                Assert.Equal(("8801", "1", 1), ((string)server.Requests[0].Value["id"], (string)server.Requests[0].Value["state"], (int)server.Requests[0].Value["type"]));
                Assert.Equal(("8802", 2), ((string)server.Requests[1].Value["id"], (int)server.Requests[1].Value["type"]));
            }
        }

        [Fact]
        public async Task Delivered_orders_are_grouped_by_room()
        {
            // Three delivered batches, two of them for room 8801, which are merged into one room
            // entry in the order they first appear.
            var list = new[]
            {
                new { roomNo = "8801", serveTime = "12:00", orderList = new[] { new { itemName = "A", num = 1 }, new { itemName = "B", num = 12 } } },
                new { roomNo = "8802", serveTime = "12:05", orderList = new[] { new { itemName = "C", num = 1 } } },
                new { roomNo = "8801", serveTime = "12:10", orderList = new[] { new { itemName = "D", num = 1 } } }
            };
            using (var server = new TestServer().Returns(new { list }))
            {
                // the constructor connects to the push server; the list needs only the service
                var vm = (DealViewModel)FormatterServices.GetUninitializedObject(typeof(DealViewModel));
                // Only the service is set, so the other fields keep their default values.
                vm.foodCtrlService = new Service();
                await vm.UpdateDealList();

                Assert.Equal("foodctrl/getcompletedlist", server.Path);
                // Room 8801's batches merge into A,B,D in reply order, and room 8802 follows.
                Assert.Equal(new[] { "8801 A,B,D", "8802 C" }, vm.SourceRoomDealList.Select(r => r.RoomNo + " " + string.Join(",", r.SourceOrderList.Select(o => o.model.itemName))));
                // Num is text, so 12 shows as "12".
                Assert.Equal("12", vm.SourceRoomDealList[0].SourceOrderList[1].Num);
                // TotalCount counts order lines, 2 + 1 + 1 = 4, not the sum of their nums, which
                // is 15.
                Assert.Equal("4", vm.TotalCount);
            }
        }

        [Fact]
        public void The_hide_button_shows_the_delivered_panel_again()
        {
            var vm = (DealViewModel)FormatterServices.GetUninitializedObject(typeof(DealViewModel));
            // DefaultWidth is the width the panel returns to when shown again.
            vm.Width = vm.DefaultWidth = 240;
            // The command toggles the width: the first run sets it to 0, the second restores
            // DefaultWidth, 240.
            vm.OnClickHiddingDealCommand.Execute(null);
            Assert.Equal(0, vm.Width);
            vm.OnClickHiddingDealCommand.Execute(null);
            Assert.Equal(240, vm.Width);
        }

        [Fact]
        public void The_room_panel_lists_the_rooms()
        {
            using (var server = new TestServer().Returns(new[] { new { roomNo = "8801", orderNum = 2 } }))
            {
                // RoomViewModel receives its service through the constructor.
                var vm = new RoomViewModel(new Service());
                vm.UpdateRoomList();

                Assert.Equal("foodctrl/getroomlist", server.Path);
                // The single room keeps orderNum as received.
                Assert.Equal(2, Assert.Single(vm.SourceRoomList).orderNum);
            }
        }
    }
}
