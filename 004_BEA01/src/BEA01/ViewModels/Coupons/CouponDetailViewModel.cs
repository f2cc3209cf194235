/*
 * Holds one coupon row in the coupon picker: the coupon's description and price, and a quantity
 * the user changes with the minus, plus and delete commands. Each quantity change is followed by a
 * call to the owning CouponsViewModel's UpdateSelectedCoupons, so the parent's selected list is
 * rebuilt after every edit.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BEA01.Models.BillOperatorModel;

namespace BEA01.ViewModels.Coupons
{
    public class CouponDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Must be assigned before CouponName or CouponAmount is read, since both getters read this
        /// model's fields.
        /// </summary>
        public BEA01.Models.BillOperatorModel.CouponModel couponModel { get; set;}
        public string CouponName { get { return couponModel.couponDesc; } }
        /// <summary>
        /// Appends the yuan sign to the price, so a couponPrice of 50 is shown as "50元".
        /// </summary>
        public string CouponAmount { get { return couponModel.couponPrice+"元"; } }
        private int _CouponNum;
        /// <summary>
        /// Quantity of this coupon chosen by the user; the parent treats any value above zero as
        /// selected, and nothing here sets an upper limit.
        /// </summary>
        public int CouponNum
        {
            get
            {
                return _CouponNum;
            }
            set
            {
                _CouponNum = value;
                NotifyPropertyChanged("CouponNum");
            }
        }

        private string _BackColor;
        public string BackColor
        {
            get
            {
                return _BackColor;
            }
            set
            {
                _BackColor = value;
                NotifyPropertyChanged("BackColor");
            }
        }

        public DelegateCommand OnClickSubCommand { get; set; }
        public DelegateCommand OnClickPlusCommand { get; set; }
        public DelegateCommand OnDeleteCommand { get; set; }
        public DelegateCommand OnTextChangedCommand { get; set; }
        public DelegateCommand OnListenEnterCommand { get; set; }
        public CouponsViewModel viewModel { get; set; }

        /// <summary>
        /// The parent is kept so that each quantity command can report back to it; the quantity
        /// commands call it, so it must be non-null by the time they run.
        /// </summary>
        public CouponDetailViewModel(CouponsViewModel viewModel)
        {
            OnClickSubCommand = new DelegateCommand(OnClickSubFunc);
            OnClickPlusCommand = new DelegateCommand(OnClickPlusFunc);
            OnDeleteCommand = new DelegateCommand(OnDeleteFunc);
            OnTextChangedCommand = new DelegateCommand(OnTextChangedFunc);
            OnListenEnterCommand = new DelegateCommand(OnListenEnterFunc);
            this.viewModel = viewModel;
        }
        /// <summary>
        /// Returns without notifying the parent when the quantity is already zero, so the quantity
        /// never drops below zero through this command.
        /// </summary>
        public void OnClickSubFunc(object obj)
        {
            if (this.CouponNum == 0)
            {
                return;
            }
            this.CouponNum--;
            viewModel.UpdateSelectedCoupons();
        }
        public void OnClickPlusFunc(object obj)
        {
            this.CouponNum++;
            viewModel.UpdateSelectedCoupons();
        }
        /// <summary>
        /// Setting zero makes the parent's next rebuild remove this coupon from its selection.
        /// </summary>
        public void OnDeleteFunc(object obj)
        {
            this.CouponNum = 0;
            viewModel.UpdateSelectedCoupons();
        }
        private void OnTextChangedFunc(object d)
        {

        }
        private  void OnListenEnterFunc(object d)
        {

        }
    }
}
