using MemberCtrl.Models;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 售卡的支付方式 (由服务的支付方式列表生成)
    /// </summary>
    public partial class PaymethodSaleViewModel
    {
        /// <summary>
        /// Leaves the parent view model unset. IsEnable and Operation both read the parent.
        /// </summary>
        public PaymethodSaleViewModel()
        {
            _paymethodModel = new PayMethodModel();
        }

        public string PayId
        {
            get { return _paymethodModel.id; }
            set { _paymethodModel.id = value; }
        }

        /// <summary>
        /// 支付类型 (1 现金, 2 银行卡, 3 微信, 4 支付宝, 5 会员卡, 7 银联, 8 付款码, 9 券, 10 线上)
        /// </summary>
        public int PayMethod
        {
            // payType is stored as text. A value that does not parse reads as 0, which matches
            // none of the listed types.
            get { return int.TryParse(_paymethodModel.payType, out int type) ? type : 0; }
            set { _paymethodModel.payType = value.ToString(); }
        }

        /// <summary>
        /// 须录入账号
        /// </summary>
        public string IsAccountNo { get; set; }

        public string Remark { get; set; }

        public string State { get; set; }

        public string IsShowName { get; set; }
    }
}
