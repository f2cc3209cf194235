/*
 * Transfer helpers: confirming delegates to the common submit, a modal window picks a card type,
 * and logging runs off the UI thread. A transfer amount is split into principal and gift parts in
 * proportion to the source card's balance, and the running totals and summary texts are updated.
 */
using System;
using System.Threading.Tasks;
using BN_Utils;
using MemberCtrl.Dto;
using MemberCtrl.Models;
using MemberCtrl.Views;

namespace MemberCtrl.ViewModels
{
    public partial class MemberTransferViewModel
    {
        /// <summary>
        /// 转账规则: 转出卡的卡种
        /// </summary>
        public CardTypeInfo memberLevelRule => MemberTypeModel;

        /// <summary>
        /// 确认转账
        /// </summary>
        public void OnBtnConfirmMemberTransfer(object obj)
        {
            OnClickSubmit(obj);
        }

        public Task WriteLogInfo(string method, string template, string message)
        {
            // Writes the log entry on a thread-pool task, so callers can continue without waiting
            // for the write.
            return Task.Run(() => LogHelper.Info(GetType(), method + " " + message));
        }

        /// <summary>
        /// 选择卡种 (SelectTypeView)
        /// </summary>
        public Task<MemberTypeModel> ShowMemberTypeWindow()
        {
            var typeView = new SelectTypeView();
            // ShowDialog blocks until the window closes, so the Task is already complete when
            // returned. Cancelling, or a DataContext that is not a SelectTypeViewModel, yields
            // null.
            MemberTypeModel result = typeView.ShowDialog() == true ? (typeView.DataContext as SelectTypeViewModel)?.SelectType : null;
            return Task.FromResult(result);
        }

        /// <summary>
        /// 转出金额按转出卡的本金/赠送比例分成本金和赠送
        /// </summary>
        private void RealTransferAmount(string amount)
        {
            double value = Convert.ToDouble(amount);
            // The principal share is amount × principal ÷ balance. Example: amount 100, Money 60,
            // Balance 200 gives 30 principal and 70 gift. A balance of 0 or less makes the whole
            // amount principal.
            double real = Balance <= 0 ? value : Math.Round(value * CardDetailModel.Money / Balance, 2);
            // The totals are added to, not replaced, so each call adds another amount on top of
            // the earlier ones.
            TransferRealAmt += real;
            TransferGiveAmt += Math.Round(value - real, 2);
            TransferDetail = $"本金{TransferRealAmt:F2}元 + 赠送{TransferGiveAmt:F2}元 = {TransferAmount:F2}元";
            LeftDetail = $"剩余{LeftAmount:F2}元";
        }
    }
}
