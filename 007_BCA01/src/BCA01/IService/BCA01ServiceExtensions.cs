/*
 * Extension methods that wrap IBCA01Service requests. Many go through Call, which turns a
 * BnException into a ServiceResult that carries the message instead of throwing. Missing response
 * lists are replaced with empty lists. Some results are taken from nested response fields, such as
 * the card type or the new order id. The bill and reprint queries run on the thread pool, and
 * PrintRePrintOrderList both prints the fetched rows and returns them. Methods that do not use
 * Call let BnException reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BCA01.Comm;
using BCA01.Dto;
using BCA01.Models;
using BCA01.ViewModels;
using BN_Base.Comm;
using BN_Utils.Services;
using static BN_Base.Services.ApiResponseOutput;

namespace BCA01.IService
{
    /// <summary>
    /// 调用方的写法 => IBCA01Service 已声明的成员
    /// </summary>
    public static class BCA01ServiceExtensions
    {
        /// <summary>
        /// 一次调用的结果: 服务端拒绝或无应答时 message 为其原因
        /// </summary>
        public static ServiceResult<T> Call<T>(this IBCA01Service service, Func<IBCA01Service, T> call)
        {
            // Only BnException is turned into a result; any other exception from the request
            // reaches the caller. On success only data is set, and on failure only message.
            try
            {
                return new ServiceResult<T> { data = call(service) };
            }
            catch (BnException ex)
            {
                // A null exception message is replaced by the generic server-error text.
                return new ServiceResult<T> { message = ex.Message ?? "服务器错误" };
            }
        }

        /// <summary>
        /// 房间状态 (GetRoomDetailNew)
        /// </summary>
        public static ServiceResult<RoomInfoModel> GetRoomStatus(this IBCA01Service service, GetRoomStatusReq req)
        {
            return service.Call(s => s.GetRoomDetailNew(req));
        }

        /// <summary>
        /// 工作卡所在房间的状态 (GetRoomDetailNew)
        /// </summary>
        public static ServiceResult<RoomInfoModel> GetRoomStatus(this IBCA01Service service, string cardNo)
        {
            // Only cardNo is filled in; the request carries no room number.
            return service.GetRoomStatus(new GetRoomStatusReq { cardNo = cardNo });
        }

        /// <summary>
        /// 手牌的身份 (GetCardOrderInfo 应答中手牌的类型, 母手牌为 "Master"); 查询不到时为 null
        /// </summary>
        public static string GetCardAuthority(this IBCA01Service service, string cardNo)
        {
            // Only data is read, so a null response, a missing cardInfo and a BnException all give
            // null.
            return service.Call(s => s.GetCardOrderInfo(new { cardNo })?.cardInfo?.type).data;
        }

        /// <summary>
        /// 房间可认退的已订商品 (GetCardOrderInfo)
        /// </summary>
        public static ServiceResult<List<OrderItemModel>> GetRefundStatus(this IBCA01Service service, string roomNo, string empNo)
        {
            // A null response or orderList becomes an empty list, so on success data is not null.
            return service.Call(s => s.GetCardOrderInfo(new { roomNo, empNo })?.orderList ?? new List<OrderItemModel>());
        }

        /// <summary>
        /// 营业区域的商品分类 (GetItemTypeList)
        /// </summary>
        public static ServiceResult<List<ItemTypeModel>> GetItemType(this IBCA01Service service, string areaId)
        {
            return service.Call(s => s.GetItemTypeList(new { areaId })?.typeList ?? new List<ItemTypeModel>());
        }

        /// <summary>
        /// 商品列表: 营业区域, 分类, 首字母, 条码 (GetItemList)
        /// </summary>
        public static ServiceResult<List<ItemDetailViewModel>> GetItemList(this IBCA01Service service, string areaId, string typeId, string firstCode, string barCode)
        {
            // Each item becomes an ItemDetailViewModel built with null as its first argument and
            // with PluNo copied from the item id.
            return service.Call(s => (s.GetItemList(new { areaId, typeId, firstCode, barCode })?.itemList ?? new List<ItemModel>())
                .Select(m => new ItemDetailViewModel(null, m) { PluNo = m.id })
                .ToList());
        }

        /// <summary>
        /// 建立订单, data 为订单号 (BatchUpdateOrder)
        /// </summary>
        public static ServiceResult<string> OrderInsert(this IBCA01Service service, string areaId, string areaName, string empNo, string mode = null, string pNo = null, string cardNo = null, string cardUid = null)
        {
            // Renames fields for the request: areaId is sent as orderArea, pNo as roomNo and
            // cardNo as workNo. data is the response's orderId, or null when the response is null.
            return service.Call(s => s.BatchUpdateOrder(new { orderArea = areaId, areaName, empNo, mode, roomNo = pNo, workNo = cardNo, cardUid })?.orderId);
        }

        /// <summary>
        /// 把商品并入订单 (BatchUpdateRoomOrder); line: 新单的这一笔 (桌号, 备注, 口味, 服务类型)
        /// </summary>
        public static ServiceResult<BatchUpdateOrderModel> EvtMergeOrder(this IBCA01Service service, string orderId, string itemId, double num, ItemViewModel line = null)
        {
            // Same request as EvtMergeOrderII with no work number.
            return service.EvtMergeOrderII(orderId, itemId, num, null, line);
        }

        /// <summary>
        /// 把商品并入订单, 记在工作卡下 (BatchUpdateRoomOrder); line: 新单的这一笔 (桌号, 备注, 口味, 服务类型)
        /// </summary>
        public static ServiceResult<BatchUpdateOrderModel> EvtMergeOrderII(this IBCA01Service service, string orderId, string itemId, double num, string workNo, ItemViewModel line = null)
        {
            // Without line, deskNo, remark, tagIds, type, staffNo, pushNo and overFlg are all null
            // in the request object.
            return service.Call(s => s.BatchUpdateRoomOrder(new
            {
                orderId,
                itemId,
                num,
                workNo,
                deskNo = line?.DeskNo,
                remark = line?.Remark,
                tagIds = line?.TagIds,
                type = line?.Type,
                staffNo = line?.StaffNo,
                pushNo = line?.PushNo,
                overFlg = line?.OverFlg
            }));
        }

        /// <summary>
        /// 帐务资讯: 服务费 (GetCardOrderInfo)
        /// </summary>
        public static Task<ServiceResult<GetOrderDetailRes>> BillInfo(this IBCA01Service service, string areaId, string list)
        {
            // The synchronous request runs on the thread pool; a BnException still comes back as a
            // message rather than a faulted task.
            return Task.Run(() => service.Call(s => s.GetCardOrderInfo(new { areaId, list })));
        }

        /// <summary>
        /// 汇总对账的明细, 每笔带所属营业区域 (GetSumList)
        /// </summary>
        public static Task<List<SumOrderItemModel>> GetBillSumList(this IBCA01Service service, Dictionary<string, object> req)
        {
            // Flattens every area's orderlist into one list and writes the area name into each
            // item. Example: area A with 2 items and area B with 1 give 3 items. Exceptions fault
            // the task.
            return Task.Run(() => (service.GetSumList(req) ?? new List<SumListModel>())
                .SelectMany(a => (a.orderlist ?? new List<SumOrderItemModel>()).Select(i => { i.m_area_name = a.areaName; return i; }))
                .ToList());
        }

        /// <summary>
        /// 汇总单的单号与打印次数 (GetRePrintOrderList)
        /// </summary>
        public static Task<ReprintModel> BillSumPrintByNum(this IBCA01Service service, Dictionary<string, object> req)
        {
            // The first reprint row, or an empty ReprintModel when the list is null or empty.
            return Task.Run(() => service.GetRePrintOrderList(req)?.FirstOrDefault() ?? new ReprintModel());
        }

        /// <summary>
        /// 打印汇总单 (GetRePrintOrderList)
        /// </summary>
        public static List<ReprintModel> PrintBySumAccount(this IBCA01Service service, Dictionary<string, object> req)
        {
            // req must contain BillNo; without it the indexer throws KeyNotFoundException before
            // any request is made.
            return service.PrintRePrintOrderList("汇总单 " + req["BillNo"], req);
        }

        /// <summary>
        /// 单据 (GetRePrintOrderList) 的每一笔打印到默认打印机
        /// </summary>
        public static List<ReprintModel> PrintRePrintOrderList(this IBCA01Service service, string title, object req)
        {
            var rows = service.GetRePrintOrderList(req) ?? new List<ReprintModel>();
            // The title is printed first, then one line per row; total uses two decimals, so 12.5
            // prints as 12.50.
            BN_PrintService.Print(title, new[] { title }.Concat(rows.Select(r => r.createtime + "  " + r.areaName + "  " + r.cardno + "  " + r.itemName + " x " + r.num + "  " + r.total.ToString("0.00"))));
            return rows;
        }

        /// <summary>
        /// 门店的口味分类 (GetTagList)
        /// </summary>
        public static List<TagModel> GetTasteType(this IBCA01Service service, string storeId)
        {
            // A null response or tagList gives an empty list; BnException is not caught here.
            return service.GetTagList(new { storeId })?.tagList ?? new List<TagModel>();
        }

        /// <summary>
        /// 商品在该口味分类下可选的口味 (GetTagList)
        /// </summary>
        public static List<SelModel> GetSels(this IBCA01Service service, long tagNum, string itemId)
        {
            // Returns the sels of the returned tag whose id equals tagNum; no such tag gives an
            // empty list.
            return service.GetTagList(new { tagId = tagNum, itemId })?.tagList?.FirstOrDefault(t => t.id == tagNum)?.sels ?? new List<SelModel>();
        }
    }
}
