/*
 * Builds the order for the confirm-checkout screen from the checkout screen's state. The
 * view-model constructor converts a BillOperatorViewModel with ToSendOrder and stores the result
 * in ShopContext.Instance.SelectSendOrder. OnCloseWindow records whether the user confirmed.
 */
using System.Collections.Generic;
using System.Linq;
using BEA01.Dto.request;
using BEA01.Models;
using BEA01.Views;

namespace BEA01.ViewModels.BillOperator
{
    public partial class ConfirmingOrderViewModel
    {
        /// <summary>
        /// 确认结账界面 viewModel 的单 (typeId: 单的类型)
        /// </summary>
        public ConfirmingOrderViewModel(ConfirmingOrderView view, object viewModel, object typeId) : this(view, typeId)
        {
            // Any other kind of view model leaves SelectSendOrder as it was.
            if (viewModel is BillOperatorViewModel bill)
            {
                ShopContext.Instance.SelectSendOrder = ToSendOrder(bill, typeId);
            }
        }

        /// <summary>
        /// 是否确认关单
        /// </summary>
        public bool IsConfirmed { get; private set; }

        public void OnCloseWindow(ConfirmingOrderView window, bool isTrue)
        {
            this.IsConfirmed = isTrue;
        }

        /// <summary>
        /// 结账界面的单: 手牌 (会员卡支付时为会员卡号), 项目, 优惠与支付
        /// </summary>
        public static SendOrder ToSendOrder(BillOperatorViewModel bill, object typeId)
        {
            // Missing hand bills or payments become empty lists, so the projections below give
            // empty results instead of throwing.
            var bills = bill.SourceHandBill?.ToList() ?? new List<HandCardBillDetaiViewModel>();
            var pays = bill.SourcePay?.Select(p => p.payModel).ToList() ?? new List<Models.BillOperatorModel.PayModel>();
            // itemUserAry has one card entry per hand bill, followed by one vip entry per payment
            // that carries a member card id. Two hand cards and one member-card payment give three
            // entries.
            var order = new SendOrder
            {
                resAry = new List<object> { new Dictionary<string, object> { { "typeId", typeId }, { "sourceIn", "BEA01" } } },
                itemUserAry = bills.Select(b => (object)new Dictionary<string, object> { { "tag", "card" }, { "accNo", b.CardNoShow } })
                    .Concat(pays.Where(p => !string.IsNullOrEmpty(p.cardId)).Select(p => (object)new Dictionary<string, object> { { "tag", "vip" }, { "accNo", p.cardId } })).ToList(),
                itemList = bills.SelectMany(b => b.UpdateItemModelList).ToList()
            };
            // discList stays null when SourceDisc is null, unlike payList. roomUids skips bills
            // without a room, while cardData keeps one entry for every bill.
            order.Request = new ConfirmOrderReq
            {
                discList = bill.SourceDisc?.Select(d => d.model).ToList(),
                payList = pays,
                cardIds = bills.Select(b => b.CardId).ToList(),
                roomUids = bills.Select(b => b.RoomUidShow).Where(u => !string.IsNullOrEmpty(u)).ToList(),
                totalInfo = bill.TotalInfo,
                cardData = bills.Select(b => new CardData { cardId = b.CardId, roomUid = b.RoomUidShow, items = b.UpdateItemModelList }).ToList(),
                orderPkgInfos = bill.orderPkgInfos
            };
            return order;
        }
    }
}
