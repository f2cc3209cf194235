/*
 * Wraps a DiscModel for display and for the settlement request. It is built either from a ready
 * DiscModel, as the whole-order discount does, or from the discount already on an item. DiscAmt
 * feeds the unpaid sum in BillMoney, and ReqData builds a new string dictionary on each read, with
 * numbers formatted by ToString.
 */
using System.Collections.Generic;
using BEA01.Models.BillOperatorModel;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 账单上的一条优惠 (单项优惠或整单优惠)
    /// </summary>
    public class DiscViewModel : BaseViewModel
    {
        /// <summary>
        /// The item-based constructor copies the item's discAmount into both discAmt and discAmount
        /// and sets postion 0, which marks an item-level entry.
        /// </summary>
        public DiscModel model { get; set; }

        public DiscViewModel(DiscModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// 单项上已有的优惠
        /// </summary>
        public DiscViewModel(ItemDetailViewModel orderModel)
            : this(new DiscModel
            {
                orderId = orderModel.orderItemModel.orderId,
                itemId = orderModel.orderItemModel.itemId,
                itemName = orderModel.orderItemModel.itemName,
                cardNo = orderModel.orderItemModel.cardNo,
                cardId = orderModel.orderItemModel.cardId,
                amount = orderModel.orderItemModel.amount,
                discAmt = orderModel.orderItemModel.discAmount,
                discAmount = orderModel.orderItemModel.discAmount,
                discType = orderModel.orderItemModel.discType,
                inDiscType = orderModel.orderItemModel.inDiscType.ToString(),
                postion = 0
            })
        {
        }

        public string DiscName => this.model.discName;
        /// <summary>
        /// BillMoney.Unpaid sums this value over the discounts that have been added.
        /// </summary>
        public double DiscAmt => this.model.discAmt;
        public string CardId => this.model.cardId;

        /// <summary>
        /// 结算请求中的这条优惠 (DiscInfo 的字段)
        /// </summary>
        public Dictionary<string, string> ReqData => new Dictionary<string, string>
        {
            { "discId", this.model.discId.ToString() },
            { "discType", this.model.discType.ToString() },
            { "discAmount", this.model.discAmount.ToString() },
            { "selFlg", this.model.selFlg.ToString() },
            { "id", this.model.id },
            { "postion", this.model.postion.ToString() },
            { "discName", this.model.discName },
            { "orderId", this.model.orderId },
            { "itemId", this.model.itemId },
            { "amount", this.model.amount.ToString() },
            { "discNum", this.model.discNum.ToString() },
            { "discRate", this.model.discRate.ToString() },
            { "discAmt", this.model.discAmt.ToString() },
            { "inDiscType", this.model.inDiscType },
            { "cardNo", this.model.cardNo }
        };
    }
}
