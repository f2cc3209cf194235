/*
 * Wraps one order line of a split bill for display and lets the user toggle whether that line
 * counts toward the parent bill's receive totals. The read-only properties pass text fields
 * straight through from the wrapped order item, or parse its amount strings into doubles.
 * OnCheckedItemCommand updates shared state on the parent CardBillDetaiViewModel: the dish and
 * receive sums, the master receive amount, and the order number the selection is locked to. It
 * also updates the static DataCollectHelper.Actual. Checking a line adds its amounts to the
 * parent's sums and unchecking subtracts them, so every line in a selection must carry the same
 * OrderId.
 */
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using BN_Utils.Helpers;
using System;
using System.Windows;

namespace BEA01.ViewModels.ReTransfer
{
    public partial class CardItemDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// 分单单品详情
        /// </summary>
        #region binding property
        BEA01.Models.BillOperatorModel.OrderItemModel _orderItemModel;
        /// <summary>
        /// Setting this raises a change notification. The derived properties read through it on
        /// every get, so they fail if it is null.
        /// </summary>
        public BEA01.Models.BillOperatorModel.OrderItemModel orderItemModel
        {
            get { return _orderItemModel; }
            set
            {
                _orderItemModel = value;
                WhenPropertyChanged();
            }
        }
        public string ItemName
        {
            get { return orderItemModel.GoodsName; }
        }
        public string Icon
        {
            get { return orderItemModel.ImgUrl; }
        }
        public double ItemCount
        {
            get
            {
                // Null or empty text counts as 0. Any other text that Double.Parse cannot read
                // throws, so the model must hold plain numbers.
                if (string.IsNullOrEmpty(this.orderItemModel.GoodsQuantity))
                    return 0;
                else
                    return Double.Parse(this.orderItemModel.GoodsQuantity);
            }
            set
            {
                value = Double.Parse(this.orderItemModel.GoodsQuantity);
                WhenPropertyChanged();
            }
        }
        public double ItemPrice
        {
            get
            {
                if (string.IsNullOrEmpty(this.orderItemModel.Price))
                    return 0;
                else
                    return Double.Parse(this.orderItemModel.Price);
            }
        }

        /// <summary>
        /// 未折金额，即销售金额
        /// </summary>
        public double ItemAmount
        {
            get
            {
                if (string.IsNullOrEmpty(this.orderItemModel.FavourablePrice))
                    return 0;
                else
                    return Double.Parse(this.orderItemModel.FavourablePrice);
            }
        }

        //折扣金额
        public double ItemDisc
        {
            get
            {
                if (string.IsNullOrEmpty(this.orderItemModel.DisCountAmount))
                    return 0;
                else
                    return Double.Parse(this.orderItemModel.DisCountAmount);
            }

        }

        /// <summary>
        /// 优惠后金额
        /// </summary>
        public double ItemRealAmount
        {
            get
            {
                if (string.IsNullOrEmpty(this.orderItemModel.GoodsTotalAmt))
                    return 0;
                else
                    return Double.Parse(this.orderItemModel.GoodsTotalAmt);
            }
        }
        public string ItemTime
        {
            get { return orderItemModel.CurrTime; }
        }
        public string ItemStaff 
        {
            get { return orderItemModel.Operator; }
        }
        public string ItemWorker
        {
            get { return orderItemModel.Waiter; }
        }
        public string ItemArea
        {
            get { return orderItemModel.TableName; }
        }
        public string ItemServiceType
        {
            get { return orderItemModel.SaleType; }
        }
        /// <summary>
        /// Starts as true, so a new line counts as already selected.
        /// </summary>
        bool _itemChecked = true;
        public bool ItemChecked
        {
            get { return _itemChecked; }
            set
            {
                _itemChecked = value;
                WhenPropertyChanged();
            }
        }
        public DelegateCommand OnCheckedItemCommand { get; set; }

        #endregion
        /// <summary>
        /// The parent whose totals and selected order number this item's command reads and writes.
        /// </summary>
        public CardBillDetaiViewModel viewModel { get; set; }

        public CardItemDetailViewModel(CardBillDetaiViewModel viewModel, BEA01.Models.BillOperatorModel.OrderItemModel model)
        {

            this.viewModel = viewModel;
            this.orderItemModel = model;

            // The branch follows ItemChecked as it stands when the command runs. The command then
            // sets the new value itself, except on the early returns.
            OnCheckedItemCommand = new DelegateCommand(async (d) =>
            {
                if (string.IsNullOrEmpty(model.OrderId))
                {
                    ToastHelper.Toast("发生未知错误");
                    return;
                }

                // This is the checking path: the line's amounts are added to the parent's sums.
                if (!ItemChecked)
                {
                    // Once the parent has a selected order number, only lines from that same order
                    // can be added.
                    if (!string.IsNullOrEmpty(viewModel.selectedOrderNo) && viewModel.selectedOrderNo != this.orderItemModel.OrderId)
                    {
                        ToastHelper.Toast("订单号不一致");
                        return;
                    }

                    bool IsChecked = false;
                    double amount = viewModel.sumReceiveDishAmount + ItemAmount;

                    // A negative ItemAmount is a refund line. For example, with
                    // sumReceiveDishAmount 50, ItemAmount -20 and masterReceiveAmount 10, amount
                    // is 30 and 10 + 30 is not below zero, so the code goes on to the Actual
                    // check.
                    if (ItemAmount < 0)
                    {
                        // If the master amount plus the new dish sum would go negative, the line
                        // is marked checked and the command returns without changing any totals.
                        if (viewModel.masterReceiveAmount + amount < 0)
                        {
                            ItemChecked = true;
                            return;
                        }
                        // Confirmation and the adjustment of Actual and the master amount happen
                        // only when Actual exceeds the size of the refund. Otherwise the sums
                        // below are still updated, but IsChecked stays false and no refund toast
                        // is shown.
                        if (DataCollectHelper.Actual > Math.Abs(ItemAmount))
                        {
                            bool cancelled;
                            {
                                var response = await BEA01.Services.UIServices.MessageBoxService.ShowMessage("是否确认退单，将执行调整到账，并从排队叫号取消该菜品制作状态？");
                                cancelled = response != MessageBoxResult.Yes;
                            }
                            if (cancelled)
                            {
                                ItemChecked = false;
                                return;
                            }

                            // Adds ItemRealAmount to Actual. That value is normally negative for a
                            // refund line, so this lowers Actual.
                            DataCollectHelper.Actual = DataCollectHelper.Actual + ItemRealAmount;

                            viewModel.masterReceiveAmount = viewModel.masterReceiveAmount + ItemAmount;

                            IsChecked = true;
                        }
                    }

                    viewModel.sumReceiveDishAmount = amount;

                    // The receive sum is rounded to two decimals after each change, so repeated
                    // toggles do not build up floating-point drift.
                    viewModel.sumReceiveAmount = PrintHelper.Round(viewModel.sumReceiveAmount + ItemRealAmount, 2);

                    viewModel.SumReceive();

                    ItemChecked = true;

                    // The first line checked fixes the parent's order number and marks its order
                    // item as selected.
                    if (string.IsNullOrEmpty(viewModel.selectedOrderNo))
                    {
                        viewModel.selectedOrderNo = this.orderItemModel.OrderId;

                        this.orderItemModel.IsSelected = true;
                    }

                    if (viewModel.selectedOrderNo != this.orderItemModel.OrderId)
                    {
                        ToastHelper.Toast("订单号不一致");
                        return;
                    }

                    if (IsChecked)
                    {
                        // Shows the new dish sum, amount, not the line's own refund value.
                        ToastHelper.Toast(string.Format("退款调整金额:{0}", amount));
                    }
                }
                else
                {
                    // Unchecking only reverses the two sums. Actual, masterReceiveAmount and
                    // selectedOrderNo keep whatever values the checking path gave them.
                    viewModel.sumReceiveDishAmount = viewModel.sumReceiveDishAmount - ItemAmount;

                    viewModel.sumReceiveAmount = PrintHelper.Round(viewModel.sumReceiveAmount - ItemRealAmount, 2);

                    viewModel.SumReceive();

                    ItemChecked = false;
                }
            });
        }

    }
}
