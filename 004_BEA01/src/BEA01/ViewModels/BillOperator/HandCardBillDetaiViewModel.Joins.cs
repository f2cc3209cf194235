/*
 * Builds one hand card's bill from a server OrderInfo and exposes it under the names other screens
 * use. The constructor fills in card, room, deposit and item data, works out the sale, discount
 * and unpaid sums, and creates the item view models. Many other members are aliases over those
 * same fields, so writing CardNoShow or CardId changes HandNo or HandId. OrderForSettleModel turns
 * one order item into string fields for the settlement request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BEA01.Dto;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DepositPay;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 结账界面读取的手牌账单成员 (对应本类已有的手牌、房间、押金、项目)
    /// </summary>
    public partial class HandCardBillDetaiViewModel
    {
        /// <summary>
        /// 由一张手牌的账单 (GetOrderListByCardNoOrUid / GetOrderListByRoom) 建立
        /// </summary>
        public HandCardBillDetaiViewModel(BillOperatorViewModel viewModel, OrderInfo info) : this(viewModel)
        {
            // Missing card or room info becomes an empty object, so the reads below do not hit
            // null.
            this.model = info.cardinfo ?? new HandCardInfo();
            this.kfModel = info.roominfo ?? new KfRoomInfo();
            this.HandNo = this.model.cardno;
            this.HandId = this.model.id;
            this.HandUid = this.model.card_uid;
            this.Child = this.model.child;
            this.Sex = this.model.sex;
            // The card's open time is used first; the room's entry time is used only when the card
            // has none.
            this.OpenTime = this.model.openCardTime ?? this.kfModel.entryTime;
            this.RoomUid = this.kfModel.roomUid;
            this.RoomId = this.kfModel.roomId;
            this.DepositInfos = info.depositInfos ?? new List<DepositModel>();
            // DepositAmount totals the deposits' payAmount. It is not taken out of UnpaidMoney
            // below.
            this.DepositAmount = this.DepositInfos.Sum(d => d.payAmount);
            this.UpdateItemModelList = info.orderinfo ?? new List<OrderItemModel>();
            // Each item view model gets this bill and the order's package info. SourceBillItem
            // below holds the same instances in an observable collection.
            this.OrderList = this.UpdateItemModelList.Select(o => new ItemDetailViewModel(viewModel, this, o, info.pkgInfo)).ToList();
            this.OrderForSettleList = this.UpdateItemModelList.Select(o => new OrderForSettleModel(o)).ToList();
            this.SourceBillItem = new System.Collections.ObjectModel.ObservableCollection<ItemDetailViewModel>(this.OrderList);
            this.SellAmount = this.UpdateItemModelList.Sum(o => o.amount);
            this.DiscAmt = this.UpdateItemModelList.Sum(o => o.discAmount);
            // Unpaid is sale minus discount. For example, items of 80 and 40 with a 20 discount
            // give 120 − 20 = 100.
            this.UnpaidMoney = this.SellAmount - this.DiscAmt;
            DateTime begin;
            // A null or unparsable open time falls back to now, and the leave time is now as well.
            this.BeginTime = DateTime.TryParse(this.OpenTime, out begin) ? begin : DateTime.Now;
            this.LeaveTime = DateTime.Now;
        }

        public string CardNoShow { get => this.HandNo; set => this.HandNo = value; }
        public string CardId { get => this.HandId; set => this.HandId = value; }
        public string CardNo => this.model?.cardno;
        public string RoomNoShow => this.kfModel?.code;
        public string RoomUidShow { get => this.RoomUid; set => this.RoomUid = value; }
        /// <summary>
        /// Both read the first item, so they are null when the bill has no items.
        /// </summary>
        public string OrderId => this.UpdateItemModelList?.Select(o => o.orderId).FirstOrDefault();
        public string StaffName => this.UpdateItemModelList?.Select(o => o.staffName).FirstOrDefault();
        public int ChildCount { get => this.Child; set => this.Child = value; }
        public List<DepositModel> DepositList { get => this.DepositInfos; set => this.DepositInfos = value; }
        public HandCardBillDetaiViewModel HandCard => this;

        // 转账界面列出的手牌: 手牌号, 房间, 消费
        public string kind => "手牌";
        public string bankType => this.HandNo;
        public string serialNo => this.RoomNoShow;
        /// <summary>
        /// quantity shows the gross sale, before discounts.
        /// </summary>
        public double quantity => this.SellAmount;

        /// <summary>
        /// 手牌的订单项 (服务端给的原样)
        /// </summary>
        public List<OrderItemModel> UpdateItemModelList { get; set; } = new List<OrderItemModel>();
        public List<ItemDetailViewModel> OrderList { get; set; } = new List<ItemDetailViewModel>();
        public List<OrderForSettleModel> OrderForSettleList { get; set; } = new List<OrderForSettleModel>();
        public List<List<ItemDetailViewModel>> SourceOrderList { get; set; }
        public List<DiscViewModel> DiscInfoList { get; set; }
        public double DiscAmt { get; set; }
        public double UnpaidMoney { get; set; }
        public bool IsAllowDelDisc { get; set; } = true;
        public bool IsLockDiscFlag { get; set; }
        public bool IsHandCard2Flg { get; set; }
        public bool IsNeedSetFirstExecute { get; set; }
        public bool IsComboShow { get; set; }
        public bool IsMeal { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime LeaveTime { get; set; }
        public string BeginTimeShow { get; set; }
        public string LeaveTimeShow { get; set; }
        public string TimeStart { get; set; }
        public string TimeEnd { get; set; }
        public string StayTimeLong { get; set; }
        public string StayType { get; set; }
        public string RealRoomType { get; set; }
        public string Pax { get; set; }
        public int AdultCount { get; set; }
    }

    /// <summary>
    /// 结算请求中的一条订单 (orderData)
    /// </summary>
    public class OrderForSettleModel
    {
        public OrderForSettleModel(OrderItemModel item)
        {
            // OrderUid and OrderNo both carry the item's orderId.
            this.OrderUid = item.orderId;
            this.Price = item.price.ToString();
            // This is the percentage still paid: amount 50 with discount 10 gives "80". An amount
            // of 0 gives "100" rather than dividing by zero.
            this.DiscRate = item.amount == 0 ? "100" : Math.Round((item.amount - item.discAmount) * 100 / item.amount, 2).ToString();
            this.Money = item.amount.ToString();
            this.DiscAmt = item.discAmount.ToString();
            this.OrderQty = item.Quantity.ToString();
            this.MenuItemId = item.itemId;
            this.OrderNo = item.orderId;
            this.CardNoShow = item.cardNo;
            // Any positive is_pack_ticket marks the item as a coupon, matching IsMeal on the item
            // view model.
            this.IsCoupon = item.is_pack_ticket > 0;
            this.DramOrderLogType = item.serverType;
            this.MenuItemTypeCode = item.typename;
        }

        public string OrderUid { get; set; }
        public string Price { get; set; }
        public string DiscRate { get; set; }
        public string Money { get; set; }
        public string DiscAmt { get; set; }
        public string OrderQty { get; set; }
        public string MenuItemId { get; set; }
        public string OrderNo { get; set; }
        public string CardNoShow { get; set; }
        public bool IsCoupon { get; set; }
        /// <summary>
        /// The constructor does not set IsIncluded, so it starts false.
        /// </summary>
        public bool IsIncluded { get; set; }
        public string DramOrderLogType { get; set; }
        public string MenuItemTypeCode { get; set; }
    }
}
