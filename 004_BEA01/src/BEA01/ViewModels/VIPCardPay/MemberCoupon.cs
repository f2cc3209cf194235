/*
 * Wraps one coupon model with a count the user adjusts through two commands; the submit logic in
 * the coupon view model reads this count. Decrementing stops at zero, so the count never goes
 * negative through the commands; incrementing has no upper limit.
 */
using BEA01.Models.BillOperatorModel;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.VIPCardPay
{
    public class MemberCoupon : BaseViewModel
    {
        public VIPCardCouponModel model { get; set; }
        public int UseCount { get; set; } = 0;
        public DelegateCommand OnClickSubCommand { get; set; }
        public DelegateCommand OnClickPlusCommand { get; set; }

        public MemberCoupon(VIPCardCouponModel model)
        {
            this.model = model;
            OnClickSubCommand = new DelegateCommand(OnClickSubFunc, (object o) => true);
            OnClickPlusCommand = new DelegateCommand(OnClickPlusFunc, (object o) => true);
        }

        public void OnClickSubFunc(object obj)
        {
            // Guard keeps a zero count from turning into -1.
            if (UseCount > 0)
            {
                --UseCount;
            }
        }

        public void OnClickPlusFunc(object obj)
        {
            ++UseCount;
        }
    }
}
