/*
 * Lets the e-coupon window take scanned or typed codes and return the chosen coupons. Enter runs
 * the view model's submit command, pledge-control picks arrive through Receive, and OK gathers the
 * result into payRes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using System.Windows;
using BEA01.ViewModels.ECoupons;

namespace BEA01.Views
{
    public partial class ECouponsView : IPledgeReceiver
    {
        /// <summary>
        /// 取消时交回选择
        /// </summary>
        public new List<PayDialogTrigger> Triggers { get; } = PayDialogTrigger.CancelRelay();

        /// <summary>
        /// 扫到的券码
        /// </summary>
        public string ScannedCode => this.scanner?.codes;

        /// <summary>
        /// 券的选择交给本窗口
        /// </summary>
        public IPledgeReceiver pledgeInput => this;

        /// <summary>
        /// 券码输入框回车: 核对券码
        /// </summary>
        public void tbInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                (this.DataContext as ECouponsViewModel)?.OnSubmitInputCommand.Execute(null);
            }
        }

        /// <summary>
        /// 确定: 选中的券与加了张数的券
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var vm = (ECouponsViewModel)this.DataContext;
            // Union drops repeats under the item type's equality, so the same instance in both
            // sets appears once. A null SourceECoupons adds nothing.
            var chosen = vm.HashSelectedECoupons.Values.Union(vm.SourceECoupons?.Where(c => c.CouponNum > 0) ?? Enumerable.Empty<ECouponDetailViewModel>()).ToList();
            this.payRes = chosen;
            // An empty selection sets DialogResult to false, which also ends a dialog shown with
            // ShowDialog.
            this.DialogResult = chosen.Count > 0;
        }

        /// <summary>
        /// 选中一张券
        /// </summary>
        public void Receive(PledgeInputControl pledge)
        {
            (this.DataContext as ECouponsViewModel)?.SelectECouponCode(pledge.pledgeTitle);
        }
    }
}
