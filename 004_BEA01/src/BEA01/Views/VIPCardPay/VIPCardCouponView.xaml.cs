/*
 * Builds the coupon window and passes the window, the card's coupon list and the request
 * dictionary to its view model.
 */
using System.Collections.Generic;
using System.Windows;
using BEA01.Models.BillOperatorModel;
using BEA01.ViewModels.VIPCardPay;

namespace BEA01.Views
{
    /// <summary>
    /// 选用会员卡内的优惠券
    /// </summary>
    public partial class VIPCardCouponView : Window
    {
        public VIPCardCouponView(List<VIPCardCouponModel> list, Dictionary<string, object> req)
        {
            InitializeComponent();
            this.DataContext = new VIPCardCouponViewModel(this, list, req);
        }
    }
}
