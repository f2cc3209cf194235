/*
 * Lets code call NavigationService.Navigate(next) on this dialog: the call closes it with
 * DialogResult true.
 */
using MemberCtrl.Models;

namespace MemberCtrl.Views
{
    public partial class InputPayAmountView
    {
        /// <summary>
        /// 下一步 (Navigate): 本对话框带着金额关闭
        /// </summary>
        public InputPayAmountView NavigationService => this;

        public bool Navigate(object next)
        {
            if (next is PayMethodModel paymethodModel)
            {
                // Only a PayMethodModel changes the amount; any other object closes the dialog
                // with the amount unchanged.
                this._inputAmount = paymethodModel.payMoney;
            }
            // WPF only accepts DialogResult on a window opened with ShowDialog.
            this.DialogResult = true;
            return true;
        }
    }
}
