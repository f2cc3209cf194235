/*
 * Holds a cashier summary as three lists of coupon, pay-total and per-payment-method records, each
 * in a private field behind a plain get/set property. The service's summary request returns this
 * type. Two read-only views return the coupon list or the payment-method list, or a new empty list
 * when the field is null.
 */
using System.Collections.Generic;
using BEA01.Models.CashierReport;

namespace BEA01.Dto
{
    public class CashierReport
    {
		#region Members

		private List<CouponRecordModel> couponRecordsValue;
		private List<PayTotalModel> payTotalRecordsValue;
		private List<PayInfoRecordModel> payInfoRecordsValue;
		#endregion

		#region Constructors

		#endregion

		#region Properties

		public List<CouponRecordModel> couponRecords
		{
			get { return this.couponRecordsValue; }
			set { this.couponRecordsValue = value; }
		}

		/// <summary>
		/// This list has no null-safe view, so readers must check it for null themselves.
		/// </summary>
		public List<PayTotalModel> payTotalRecords
		{
			get { return this.payTotalRecordsValue; }
			set { this.payTotalRecordsValue = value; }
		}

		public List<PayInfoRecordModel> payInfoRecords
		{
			get { return this.payInfoRecordsValue; }
			set { this.payInfoRecordsValue = value; }
		}
		#endregion


	    /// <summary>
	    /// 各支付方式的收款 (payInfoRecords)
	    /// </summary>
	    public List<PayInfoRecordModel> RecentOrderDataModel => this.payInfoRecords ?? new List<PayInfoRecordModel>();

	    /// <summary>
	    /// 优惠券的收款 (couponRecords)
	    /// </summary>
	    public List<CouponRecordModel> CouponDetailDataModel => this.couponRecords ?? new List<CouponRecordModel>();
	}
}
