/*
 * Holds one order record together with the coupon records of the same sale, so a report row and
 * its nested coupon list can be bound as a unit. The cashier report search creates these objects
 * and sets both properties.
 */
using BEA01.Models.CashierReport;
using BN_Base.ViewModels;
using System.Collections.ObjectModel;

namespace BEA01.ViewModels.CashierReport
{
   public class PayInfoRecordViewModel:BaseViewModel
    {
        #region 定义变量
        private PayInfoRecordModel payInfoRecordModel;

        /// <summary>
        /// Filled only with coupons whose SaleBillID matches the order's; empty when the order has
        /// none.
        /// </summary>
        private ObservableCollection<CouponRecordModel> sourceCouponDetail;
        #endregion

        #region 定义属性
        public PayInfoRecordModel PayInfoModel
        {
            get
            {
                return payInfoRecordModel;
            }
            set
            {
                payInfoRecordModel = value;
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public ObservableCollection<CouponRecordModel> SourceCouponDetail
        {
            get
            {
                return sourceCouponDetail;
            }
            set
            {
                sourceCouponDetail = value;
            }
        }
        #endregion
    }
}
