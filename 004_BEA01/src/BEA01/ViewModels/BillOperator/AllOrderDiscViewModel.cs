/*
 * Builds a one-entry whole-order discount list. The user picks Mode and fills in the matching
 * text. Submit checks that text against TotalMoney, works out the discount amount, stores the list
 * in DiscList and passes it to the onSubmitted callback. On bad input it sets ErrMsg and returns
 * false, leaving DiscList alone and not calling back.
 */
using System;
using System.Collections.Generic;
using BEA01.Models.BillOperatorModel;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 整单优惠: 按折让金额、折扣率 (如 8.5 折) 或实收金额算出整单的优惠
    /// </summary>
    public class AllOrderDiscViewModel : BaseViewModel
    {
        /// <summary>
        /// 0 折让金额, 1 折扣率, 2 实收金额
        /// </summary>
        public int Mode { get; set; }

        public string DiscAmountText { get; set; }
        public string DiscRateText { get; set; }
        public string RealAmountText { get; set; }

        /// <summary>
        /// 整单应收 (结账界面的未付金额)
        /// </summary>
        public double TotalMoney { get; set; }

        public string ErrMsg { get; set; }

        /// <summary>
        /// 确定的优惠
        /// </summary>
        public List<DiscViewModel> DiscList { get; private set; }

        public DelegateCommand OnClickSubmitCommand { get; }

        /// <summary>
        /// 算出优惠后 (参数为优惠列表)
        /// </summary>
        private readonly Action<List<DiscViewModel>> onSubmitted;

        /// <summary>
        /// The amount owed comes from the parent's UnpaidAmount, or 0 when the parent is not a
        /// BillOperatorViewModel. The callback forwards to the view's OnSubmitted and does nothing
        /// when the view is not an AllOrderDiscView.
        /// </summary>
        public AllOrderDiscViewModel(object view, object parentViewModel) : this((parentViewModel as BillOperatorViewModel)?.UnpaidAmount ?? 0,
            list => (view as Views.AllOrderDiscView)?.OnSubmitted(list))
        {
        }

        public AllOrderDiscViewModel(double totalMoney, Action<List<DiscViewModel>> onSubmitted)
        {
            this.TotalMoney = totalMoney;
            this.onSubmitted = onSubmitted;
            this.OnClickSubmitCommand = new DelegateCommand(o => this.Submit());
        }

        /// <summary>
        /// 算出优惠; 输入有误时 ErrMsg 为原因
        /// </summary>
        public bool Submit()
        {
            double disc;
            double value;
            switch (this.Mode)
            {
                case 1:
                    // The rate is in tenths with both ends excluded. TotalMoney 200 at 8.5 gives a
                    // discount of round(200 × 1.5 / 10, 2) = 30.
                    if (!double.TryParse(this.DiscRateText, out value) || value <= 0 || value >= 10)
                    {
                        this.ErrMsg = "请输入 0 到 10 之间的折扣";
                        return false;
                    }
                    disc = Math.Round(this.TotalMoney * (10 - value) / 10, 2);
                    break;
                case 2:
                    // The amount received may equal TotalMoney, which gives a discount of 0.
                    // Receiving 150 of 200 gives 50.
                    if (!double.TryParse(this.RealAmountText, out value) || value < 0 || value > this.TotalMoney)
                    {
                        this.ErrMsg = "实收金额不能大于应收金额";
                        return false;
                    }
                    disc = Math.Round(this.TotalMoney - value, 2);
                    break;
                default:
                    // The typed amount is used unrounded and must be above 0, so with TotalMoney 0
                    // this mode always fails.
                    if (!double.TryParse(this.DiscAmountText, out value) || value <= 0 || value > this.TotalMoney)
                    {
                        this.ErrMsg = "折让金额须大于 0 且不大于应收金额";
                        return false;
                    }
                    disc = value;
                    break;
            }
            this.ErrMsg = null;
            // postion 1 marks a whole-order entry, against 0 for item discounts. discRate is the
            // percentage still paid, so 200 with 30 off gives 85. When TotalMoney is 0 it is set
            // to 100 so nothing is divided by zero.
            this.DiscList = new List<DiscViewModel>
            {
                new DiscViewModel(new DiscModel
                {
                    discType = 1,
                    discName = "整单优惠",
                    postion = 1,
                    amount = this.TotalMoney,
                    discAmt = disc,
                    discAmount = disc,
                    discRate = this.TotalMoney == 0 ? 100 : Math.Round((this.TotalMoney - disc) * 100 / this.TotalMoney, 2)
                })
            };
            this.onSubmitted?.Invoke(this.DiscList);
            return true;
        }
    }
}
