/*
 * Runs each IBCA01Service call against TestServer and checks three things: the request path, the
 * fields put in the body, and how the server's answer maps onto the result model, often under
 * different field names. A successful call leaves an empty message, and a refused one carries the
 * server's text with no data. Each test sets the server's answer before the call, then reads Path
 * and Body for the last request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BCA01.Comm;
using BCA01.IService;
using BCA01.IService.BCA01Service;
using BCA01.Models;
using BCA01.ViewModels;
using Xunit;

namespace BN_SAAS.Tests.P007
{
    /// <summary>
    /// The consumption screen's calls, each through IBCA01Service's declared member to the server.
    /// </summary>
    public class BCA01ServiceTests
    {
        private readonly IBCA01Service service = new BCA01Service();

        [Fact]
        public void RoomNumberGivesTheRoomsStateAndWorkCard()
        {
            using (var server = new TestServer().Returns(new { code = "A101", status = "I", cardlist = new[] { new { cardno = "W0001" } } }))
            {
                // The request model's roomno goes into the body under the same name.
                var res = service.GetRoomStatus(new GetRoomStatusReq { roomno = "A101" });
                Assert.Equal("bca01/getroomdetailnew", server.Path);
                Assert.Equal("A101", (string)server.Body["roomno"]);
                // A successful call leaves the message empty, not null.
                Assert.Equal(string.Empty, res.message);
                // Answer fields are renamed: status becomes roomStatus, code becomes roomNo, and
                // each cardlist entry's cardno becomes a CardNo.
                Assert.Equal("I", res.data.roomStatus);
                Assert.Equal("A101", res.data.roomNo);
                Assert.Equal("W0001", res.data.cardInfo[0].CardNo);
            }
        }

        [Fact]
        public void RefusedCallGivesTheServersMessage()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "1001", "房间未入住");
                // The overload that takes a card number sends it as cardNo.
                var res = service.GetRoomStatus("W0001");
                Assert.Equal("W0001", (string)server.Body["cardNo"]);
                Assert.Equal("房间未入住", res.message);
                // On refusal the result carries the server's message and no data.
                Assert.Null(res.data);
            }
        }

        [Fact]
        public void MasterCardIsKnownByTheHandCardsType()
        {
            using (var server = new TestServer().Returns(new { cardInfo = new { cardno = "60012345", type = "Master" } }))
            {
                // The result is the type of the card in the answer's cardInfo.
                Assert.Equal("Master", service.GetCardAuthority("60012345"));
                Assert.Equal("bca01/getcardorderinfo", server.Path);
                Assert.Equal("60012345", (string)server.Body["cardNo"]);
            }
        }

        [Fact]
        public void RefundableItemsOfARoom()
        {
            // One order row in the server's field names; the assertions below show which result
            // field each one lands in.
            var row = new { item_id = "P1", itemname = "啤酒", num = 3, price = 20, id = "O1", ItemNo = "I1", CanRefundQty = 2, RefundQty = 1, CardNO = "W0001", RoomNo = "A101" };
            using (var server = new TestServer().Returns(new { orderList = new[] { row } }))
            {
                // The room number and the second argument are sent as roomNo and empNo.
                var res = service.GetRefundStatus("A101", "BCA01");
                Assert.Equal("bca01/getcardorderinfo", server.Path);
                Assert.Equal("A101", (string)server.Body["roomNo"]);
                Assert.Equal("BCA01", (string)server.Body["empNo"]);
                var line = Assert.Single(res.data);
                // item_id maps to ItemPriceid, id to OrderId1, num to Qty and price to SalePrice;
                // the refund counts, card and room keep their names.
                Assert.Equal("P1", line.ItemPriceid);
                Assert.Equal("O1", line.OrderId1);
                Assert.Equal(3, line.Qty);
                Assert.Equal(20, line.SalePrice);
                Assert.Equal(2, line.CanRefundQty);
                Assert.Equal(1, line.RefundQty);
                Assert.Equal("W0001", line.CardNO);
                Assert.Equal("A101", line.RoomNo);
            }
        }

        [Fact]
        public void ItemTypesOfAnArea()
        {
            using (var server = new TestServer().Returns(new { typeList = new[] { new { id = "T1", name = "酒水", Seq = 2 } } }))
            {
                var res = service.GetItemType("AREA1");
                Assert.Equal("bca01/getitemtypelist", server.Path);
                Assert.Equal("AREA1", (string)server.Body["areaId"]);
                var type = Assert.Single(res.data);
                // id and name become ItemId and ItemName; Seq keeps its value.
                Assert.Equal("T1", type.ItemId);
                Assert.Equal("酒水", type.ItemName);
                Assert.Equal(2, type.Seq);
            }
        }

        [Fact]
        public void ItemsOfATypeOrBarcode()
        {
            using (var server = new TestServer().Returns(new { itemList = new[] { new { id = "P1", name = "啤酒", price = 20, typeId = "T1" } } }))
            {
                // Area, type and barcode are sent; the empty third argument is not checked here.
                var res = service.GetItemList("AREA1", "T1", "", "6901234");
                Assert.Equal("bca01/getitemlist", server.Path);
                Assert.Equal("AREA1", (string)server.Body["areaId"]);
                Assert.Equal("T1", (string)server.Body["typeId"]);
                Assert.Equal("6901234", (string)server.Body["barCode"]);
                var item = Assert.Single(res.data);
                // The item id fills both ItemId and PluNo.
                Assert.Equal("P1", item.ItemId);
                Assert.Equal("P1", item.PluNo);
                Assert.Equal("啤酒", item.ItemName);
                Assert.Equal(20, item.SalePrice);
            }
        }

        [Fact]
        public void NewOrderIsCreatedForTheWorkCard()
        {
            using (var server = new TestServer().Returns(new { orderId = "O9" }))
            {
                // pNo is sent as roomNo and cardNo as workNo, and the new order id comes back as
                // data.
                var res = service.OrderInsert("AREA1", "大厅", "BCA01", mode: "RF", pNo: "A101", cardNo: "W0001", cardUid: "0");
                Assert.Equal("bca01/batchupdateorder", server.Path);
                Assert.Equal("AREA1", (string)server.Body["orderArea"]);
                Assert.Equal("A101", (string)server.Body["roomNo"]);
                Assert.Equal("W0001", (string)server.Body["workNo"]);
                Assert.Equal("RF", (string)server.Body["mode"]);
                Assert.Equal("O9", res.data);
            }
        }

        [Fact]
        public void ItemIsMergedIntoTheOrderWithItsLine()
        {
            // A line that sets every field the merge copies into the body.
            var line = new ItemViewModel { DeskNo = "T3", Remark = "少冰", TagIds = new List<long> { 31 }, Type = "2", StaffNo = "8001", PushNo = "P5" };
            using (var server = new TestServer())
            {
                // Item P1, two portions, for work card W0001, merged into order O9.
                var res = service.EvtMergeOrderII("O9", "P1", 2, "W0001", line);
                Assert.Equal("bca01/batchupdateroomorder", server.Path);
                Assert.Equal("O9", (string)server.Body["orderId"]);
                Assert.Equal("P1", (string)server.Body["itemId"]);
                // The quantity goes out as a number.
                Assert.Equal(2, (double)server.Body["num"]);
                Assert.Equal("W0001", (string)server.Body["workNo"]);
                Assert.Equal("T3", (string)server.Body["deskNo"]);
                Assert.Equal("少冰", (string)server.Body["remark"]);
                // Tag ids go out as a list of numbers.
                Assert.Equal(31, (long)server.Body["tagIds"][0]);
                Assert.Equal("2", (string)server.Body["type"]);
                Assert.Equal("8001", (string)server.Body["staffNo"]);
                Assert.Equal("P5", (string)server.Body["pushNo"]);
                // A success envelope with no data leaves an empty message.
                Assert.Equal(string.Empty, res.message);
            }
        }

        [Fact]
        public void BatchUpdateSendsTheProcedure()
        {
            // GetProc writes an exec of the procedure with each parameter as @name='value'.
            var req = new BatchUpdateOrderModel { sqlCmd = Tool.GetProc("[dbo].[Sp_BatchUpdateOrderCard]", new System.Data.SqlClient.SqlParameter("cardNo", "W'1")) };
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "1002", "订单已结");
                // Call runs the given service member, and the refusal ends up as the result's
                // message.
                var res = service.Call(s => s.BatchUpdateOrder(req));
                Assert.Equal("bca01/batchupdateorder", server.Path);
                // The quote inside W'1 is doubled, so the value stays a single SQL string literal.
                Assert.Equal("exec [dbo].[Sp_BatchUpdateOrderCard] @cardNo='W''1'", (string)server.Body["sqlCmd"]);
                Assert.Equal("订单已结", res.message);
            }
        }

        [Fact]
        public async Task BillInfoGivesTheServiceCharge()
        {
            using (var server = new TestServer().Returns(new { ServiceCharge = 0.1, ServiceChargeType = 0 }))
            {
                // The item text P1:2 is passed through unchanged as list.
                var res = await service.BillInfo("AREA1", "P1:2");
                Assert.Equal("bca01/getcardorderinfo", server.Path);
                Assert.Equal("P1:2", (string)server.Body["list"]);
                // ServiceCharge is read straight from the answer.
                Assert.Equal(0.1, res.data.ServiceCharge);
            }
        }

        [Fact]
        public async Task SumListIsFlattenedWithItsArea()
        {
            // One area that holds one order line.
            var sum = new[] { new { areaName = "大厅", orderlist = new[] { new { name = "啤酒", num = 2, amount = 40, RECEPT_TYPE = 0 } } } };
            using (var server = new TestServer().Returns(sum))
            {
                var rows = await service.GetBillSumList(new Dictionary<string, object> { { "AreaCode", "大厅" } });
                Assert.Equal("bca01/getsumlist", server.Path);
                var row = Assert.Single(rows);
                // Each order line becomes one row that carries its area's name in m_area_name.
                Assert.Equal("大厅", row.m_area_name);
                Assert.Equal(40, row.AMOUNT);
                // The line's amount becomes AMOUNT and its num becomes BUSSINESS_NO.
                Assert.Equal(2, row.BUSSINESS_NO);
            }
        }

        [Fact]
        public async Task ReprintAsksForTheOrdersPrintRecords()
        {
            using (var server = new TestServer().Returns(new[] { new { BillNo = "B1", BillPrintNum = 2 } }))
            {
                // The server's array of one record comes back as that single record.
                var rec = await service.BillSumPrintByNum(new Dictionary<string, object> { { "AreaCode", "大厅" } });
                Assert.Equal("bca01/getreprintorderlist", server.Path);
                Assert.Equal("B1", rec.BillNo);
                Assert.Equal(2, rec.BillPrintNum);
            }
        }

        [Fact]
        public void TastesOfATagForAnItem()
        {
            // Tag 3, with one choice under sels.
            var tags = new { tagList = new[] { new { id = 3, name = "辣度", mulFlg = 0, sels = new[] { new { id = 31, name = "微辣" } } } } };
            using (var server = new TestServer().Returns(tags))
            {
                var sels = service.GetSels(3, "P1");
                Assert.Equal("bca01/gettaglist", server.Path);
                // The tag id goes out as a number and the item id as text.
                Assert.Equal(3, (long)server.Body["tagId"]);
                Assert.Equal("P1", (string)server.Body["itemId"]);
                // The result is the tag's sels, each with its name in SelName.
                Assert.Equal("微辣", Assert.Single(sels).SelName);
            }
        }
    }
}
