using BN_Base.Commands;
using BN_Base.ViewModels;
using DRAROTRA.Models;

namespace DRAROTRA.ViewModels.Deposit
{
    /// <summary>
    /// 押金页的支付方式按钮
    /// </summary>
    public class PaymethodViewModel : BaseViewModel
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public PayMethodModel PaymethodModel { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            // A button with no PaymethodModel shows a null name instead of throwing.
            get { return this.PaymethodModel?.name; }
        }

        /// <summary>
        /// 点击支付方式
        /// </summary>
        public DelegateCommand OnClickCommand { get; set; }
    }
}
