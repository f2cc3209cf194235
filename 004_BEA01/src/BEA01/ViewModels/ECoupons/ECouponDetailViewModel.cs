/*
 * Backs one coupon row in an e-coupon list. It shows the coupon's name and amount and lets the
 * user pick how many to use, from 0 up to the count the coupon model held when the row was built.
 * The constructor records that available count once, while CouponNum, the picked count, starts at
 * 0. The minus, plus, delete and text-changed commands each adjust or clamp CouponNum, copy it
 * back into the coupon model's CouponNum, and raise a change notification for CoupnEnableNum.
 */
using System.Windows;
using BEA01.Models.BillOperatorModel;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.ECoupons
{
    public partial class ECouponDetailViewModel : BaseViewModel
    {
        #region 内部变量

        private CouponModel _couponModel;

        public CouponModel couponModel
        {
            get { return _couponModel; }
            set { _couponModel = value; }
        }

        /// <summary>
        /// CouponName and CouponAmount read the model directly, raise no change notification, and
        /// need a non-null model.
        /// </summary>
        public string CouponName => _couponModel.CouponName;

        private int _tempCouponNum;

        /// <summary>
        /// For example, an amount of 10 shows as "- 10".
        /// </summary>
        public string CouponAmount => "- " + _couponModel.CouponAmount;

        /// <summary>
        /// The available count, set once in the constructor and used by the plus command as its
        /// upper bound.
        /// </summary>
        private int _couponEnableNum;

        public int CoupnEnableNum => _couponEnableNum;

        public int CouponNum
        {
            get => _tempCouponNum;
            set
            {
                _tempCouponNum = value;
                PropertyChange("CouponNum");
            }
        }

        // 自身颜色
        private string m_BackColor;

        public string BackColor
        {
            get { return m_BackColor; }
            set
            {
                m_BackColor = value;
                PropertyChange("BackColor");
            }
        }

        private DelegateCommand m_OnClickSubCommand;

        public DelegateCommand OnClickSubCommand
        {
            get { return m_OnClickSubCommand; }
            set { m_OnClickSubCommand = value; }
        }

        private DelegateCommand m_OnClickPlusCommand;

        public DelegateCommand OnClickPlusCommand
        {
            get { return m_OnClickPlusCommand; }
            set { m_OnClickPlusCommand = value; }
        }


        private DelegateCommand m_OnDeleteCommand;

        public DelegateCommand OnDeleteCommand
        {
            get { return m_OnDeleteCommand; }
            set { m_OnDeleteCommand = value; }
        }

        private DelegateCommand m_OnTextChangedCommand;

        public DelegateCommand OnTextChangedCommand
        {
            get { return m_OnTextChangedCommand; }
            set { m_OnTextChangedCommand = value; }
        }

        public ECouponsViewModel viewModel;

        #endregion

        #region 构造函数

        public ECouponDetailViewModel(ECouponsViewModel viewModel, CouponModel couponModel)
        {
            this.OnClickSubCommand = new DelegateCommand(this.OnClickSubFunc, (d) => true);
            this.OnClickPlusCommand = new DelegateCommand(this.OnClickPlusFunc, (d) => true);
            this.OnDeleteCommand = new DelegateCommand(this.OnDeleteFunc, (d) => true);
            this.OnTextChangedCommand = new DelegateCommand(this.OnTextChangedFunc, (d) => true);
            this.viewModel = viewModel;
            this.couponModel = couponModel;
            // Read before any command runs, because every command later overwrites
            // couponModel.CouponNum with the picked count.
            this._couponEnableNum = (int) couponModel.CouponNum;
        }

        #endregion

        #region 一般函数

        public void OnClickSubFunc(object obj)
        {
            if ((this.CouponNum - 1) >= 0)
            {
                this.CouponNum--;
                this.couponModel.CouponNum = this.CouponNum;
                this.ClickEvent();
            }
        }

        public void OnClickPlusFunc(object obj)
        {
            // This is the same test as CouponNum < CoupnEnableNum: with 3 available and 3 picked,
            // 4 < 4 fails and nothing changes.
            if ((this.CouponNum + 1) < (this.CoupnEnableNum + 1))
            {
                this.CouponNum++;
                this.couponModel.CouponNum = this.CouponNum;
                this.ClickEvent();
            }
        }

        public void OnDeleteFunc(object obj)
        {
            // Same guard as the minus command, so the count never drops below 0.
            if ((this.CouponNum) >= 1)
            {
                this.CouponNum--;
                this.couponModel.CouponNum = this.CouponNum;
                this.ClickEvent();
            }
        }

        private void OnTextChangedFunc(object d)
        {
            // Only the lower bound is enforced here; the typed value is then copied to the model
            // as it stands.
            if (this.CouponNum < 0)
            {
                this.CouponNum = 0;
            }
            this.couponModel.CouponNum = this.CouponNum;
            this.ClickEvent();
        }

        private void ClickEvent()
        {
            // Notifies bindings of CoupnEnableNum by name, so views re-read it after each change.
            PropertyChange("CoupnEnableNum");
        }

        #endregion
    }
}
