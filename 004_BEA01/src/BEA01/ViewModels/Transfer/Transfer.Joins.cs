/*
 * Turns the checkout screen's hand-card bills into rows for the transfer screen and marks which
 * item rows the user has chosen. The implicit conversion builds one row for each order item. It
 * then adds a synthetic housePlayCredit row holding the item total and a walletDeposit row holding
 * the deposit total. Only the item rows carry an orderItemModel, so ChosenItems, which skips rows
 * without a model, never picks up the two synthetic rows. The model and record classes here hold
 * the card's identifiers, balances and before/offset/after deposit figures.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DepositPay;
using BEA01.ViewModels.BillOperator;

namespace BEA01.ViewModels.Transfer
{
    public partial class TransferViewModel
    {
        /// <summary>
        /// 界面 (所在的页签)
        /// </summary>
        public FrameworkElement charge => this.View;

        /// <summary>
        /// A new window wrapper is created on every access, so no state persists between calls.
        /// </summary>
        public TransferWindows mainWin => new TransferWindows(this);

        /// <summary>
        /// 转入的手牌 (输入并可占用的手牌)
        /// </summary>
        public string TargetCardId => this.CardModel?.CARD_ID_LIST?.Split('\'').ElementAtOrDefault(1) ?? this.CardModel?.CARD_ID;

        /// <summary>
        /// 选中要转的项目 (所在手牌, 项目)
        /// </summary>
        public List<CardItemDetailViewModel> ChosenItems =>
            this.SourceHandBill.SelectMany(b => b.ItemList.Where(i => i.ItemChecked && i.orderItemModel != null)).ToList();
    }

    /// <summary>
    /// 结账界面的手牌账单 => 转账的手牌行: 项目各一行, 消费 (housePlayCredit) 与储值 (WalletDeposit) 各一行
    /// </summary>
    public partial class CardBillDetaiViewModel
    {
        public ObservableCollection<CardItemDetailViewModel> ItemList { get; set; } = new ObservableCollection<CardItemDetailViewModel>();
        public string CardId { get; set; }
        public string HandCardId { get; set; }
        public string HandCardNo { get; set; }
        /// <summary>
        /// The defaults for CardType, SystemCode, Behavior and Platform apply to every converted
        /// row, because the conversion does not set them.
        /// </summary>
        public string CardType { get; set; } = "1";
        public string SystemCode { get; set; } = "BEA01";
        public string HandCardUid { get; set; }
        public string AccountId { get; set; }
        public string AccountType { get; set; }
        public string Behavior { get; set; } = "transfer";
        public string Platform { get; set; } = string.Empty;

        /// <summary>
        /// Copies only the card id, the shown number and the UID from the bill. HandCardId reuses
        /// CardId.
        /// </summary>
        public static implicit operator CardBillDetaiViewModel(HandCardBillDetaiViewModel bill)
        {
            // The base parameter is passed as null. The conversion works without any owning bill
            // view.
            var row = new CardBillDetaiViewModel(null)
            {
                CardId = bill.CardId,
                HandCardId = bill.CardId,
                HandCardNo = bill.CardNoShow,
                HandCardUid = bill.HandUid
            };
            // Each updated item becomes a row keyed by its itemId, with its own amount as the
            // value.
            foreach (OrderItemModel item in bill.UpdateItemModelList)
            {
                row.ItemList.Add(new CardItemDetailViewModel { orderItemModel = item, CardItemId = item.itemId, CardRoomUid = bill.RoomUidShow, CardItemValue = item.amount });
            }
            // The total is the sum of the item amounts. For example, items of 30 and 20 give a
            // housePlayCredit row of 50. With no items the total is 0.
            row.ItemList.Add(new CardItemDetailViewModel { CardItemId = "housePlayCredit", CardRoomUid = bill.RoomUidShow, CardItemValue = bill.UpdateItemModelList.Sum(i => i.amount) });
            // A null deposit list counts as empty, so the deposit becomes 0 instead of throwing.
            double deposit = (bill.DepositInfos ?? new List<DepositModel>()).Sum(d => d.payAmount);
            // ParaKey "WalletDeposit" is what makes Caption show the deposit label. The deposit
            // total fills the value, the amount and the after-balance alike.
            row.ItemList.Add(new CardItemDetailViewModel { CardItemId = "walletDeposit", ParaKey = "WalletDeposit", CardRoomUid = bill.RoomUidShow, CardItemValue = deposit, CardDepositAmount = deposit, CardWalletDepositAF = deposit });
            return row;
        }
    }

    /// <summary>
    /// 转账的一行: 项目 (orderItemModel), 或手牌的消费 / 储值
    /// </summary>
    public partial class CardItemDetailViewModel
    {
        public CardItemDetailViewModel()
        {
        }

        /// <summary>
        /// 显示的名字
        /// </summary>
        public string Caption => this.orderItemModel != null ? this.orderItemModel.itemName : this.ParaKey == "WalletDeposit" ? "储值" : "消费";

        public string CardItemId { get; set; }
        public string ParaKey { get; set; }
        public double CardItemValue { get; set; }
        public string CardRoomUid { get; set; }
        public string CardCampaign { get; set; }
        public string CardDepositType { get; set; }
        public double CardDepositAmount { get; set; }
        public double CardHousePlayCreditBF { get; set; }
        public double CardHousePlayCreditOffset { get; set; }
        public double CardHousePlayCreditAF { get; set; }
        public double CardWalletDepositBF { get; set; }
        public double CardWalletDepositOffset { get; set; }
        public double CardWalletDepositAF { get; set; }
        public double CardWalletPointOffset { get; set; }
        public double CardRoomRebate { get; set; }
    }

    /// <summary>
    /// 储值记录的一行
    /// </summary>
    public partial class DepositVm
    {
        public DepositVm()
        {
        }

        public string DepLogUID { get; set; }
        public string DepositType { get; set; }
        public double DepositAmount { get; set; }
        public double HousePlayCreditBefore { get; set; }
        public double HousePlayCreditOffset { get; set; }
        public double HousePlayCreditAfter { get; set; }
        public double WalletDepositBefore { get; set; }
        public double WalletDepositOffset { get; set; }
        public double WalletDepositAfter { get; set; }
        public double WalletPointOffset { get; set; }
        public string DEP_INFO { get; set; }
    }
}

namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 转账读手牌的名字: 卡 id, 类型, 所在房间, 消费与储值
    /// </summary>
    public partial class HandCardDetailModel
    {
        public string CARD_ID { get; set; }
        public string CARD_ID_LIST { get; set; }
        public string CARD_TYPE { get; set; }
        public string SYSTEM_CODE { get; set; }
        public string HANDCARD_UID { get; set; }
        public string ACCOUNT_ID { get; set; }
        public string ACCOUNT_TYPE { get; set; }
        public string BEHAVIOR { get; set; }
        public string PLATFORM_TYPE { get; set; }
        public string PLAYER_ID { get; set; }
        public string PLAYER_ID_ABBR { get; set; }
        public string CAMPAIGN_PLAN_UID { get; set; }
        public string CAMPAIGN_ID { get; set; }
        public string HYBRID { get; set; }
        public string ROOM_UID { get; set; }
        public double HOUSE_PLAY_CREDIT { get; set; }
        public double WALLET_POINT_OS { get; set; }
        /// <summary>
        /// Left out of JSON, so the rows built on the client are never serialized with the card.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public List<ViewModels.Transfer.CardItemDetailViewModel> CardBillDetailList { get; set; } = new List<ViewModels.Transfer.CardItemDetailViewModel>();
    }
}
