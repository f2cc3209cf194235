/*
 * Holds the state for a QR-code payment screen: the bill-operation view model it was opened from
 * and the chosen payment method. Both values come from the constructor. The class has no commands
 * or logic, and its properties raise no change notification.
 */
using BEA01.ViewModels.BillOperator;
using BEA01.Models.BillOperatorModel;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.QRPay
{
    public class QRPayViewModel : BaseViewModel
    {
        #region 初始化
        public QRPayViewModel(BillOperatorViewModel mainViewModel, PayMethodModel payMode)
        {
            this.mainViewModel = mainViewModel;
            this.payMode = payMode;
        }
        #endregion

        #region 属性
        private BillOperatorViewModel _mainViewModel;
        public BillOperatorViewModel mainViewModel
        {
            get { return _mainViewModel; }
            set
            {
                _mainViewModel = value;
            }
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        private PayMethodModel _payMode;
        public PayMethodModel payMode
        {
            get { return _payMode; }
            set
            {
                _payMode = value;
            }
        }
        #endregion
    }
}
