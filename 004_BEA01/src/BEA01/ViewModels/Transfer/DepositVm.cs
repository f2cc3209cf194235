/*
 * Wraps one deposit payment record for binding, exposing card number, room number, amount and
 * payment method as read-only properties that read through dto on every access, alongside a
 * selection flag stored in the view model.
 */
using BEA01.Models.DepositPay;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Windows;

namespace BEA01.ViewModels.Transfer
{
    public partial class DepositVm : BaseViewModel
    {
        private DepositModel _dto;

        /// <summary>
        /// 缴款记录
        /// </summary>
        public DepositModel dto
        {
            get { return _dto; }
            set { _dto = value; }
        }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo
        {
            // This reads dto directly, so dto must be assigned before binding or the access
            // throws.
            get { return dto.Cardno; }
        }

        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo
        {
            get { return dto.Roomno; }
        }

        /// <summary>
        /// 缴款金额
        /// </summary>
        public double PayAmount
        {
            get { return dto.Zfje; }
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string PayName
        {
            get { return dto.ZffsMc; }
        }

        /// <summary>
        /// Selection is tracked here, not on the deposit record, and defaults to false.
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// 是否被选定
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        public DepositVm(DepositModel dto)
        {
        }
    }
}
