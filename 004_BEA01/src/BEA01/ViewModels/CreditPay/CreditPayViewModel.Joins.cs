
/*
 * Closing the credit-pay window passes SelectCredit to the view as payRes.
 */
namespace BEA01.ViewModels.CreditPay
{
    public partial class CreditPayViewModel
    {
        /// <summary>
        /// 关闭挂账窗口: 结果为选中的购物金
        /// </summary>
        public void OnCloseWindow()
        {
            this.view.payRes = this.SelectCredit;
        }
    }
}
