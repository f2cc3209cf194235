/*
 * Plain data carrier for six double amounts and a CouponInfo list; nothing here computes the
 * amounts or checks how they relate.
 */
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class AllTotal
    {
		public double totalAmount
		{
			get;
			set;
		}

		public double coupDiscAmount
		{
			get;
			set;
		}

		public double payAmount
		{
			get;
			set;
		}

		public double coupPayAmount
		{
			get;
			set;
		}

		public double discAmount
		{
			get;
			set;
		}

		public double noPayAmount
		{
			get;
			set;
		}

		/// <summary>
		/// Stays null unless a caller assigns it.
		/// </summary>
		public List<CouponInfo> couplist
		{
			get;
			set;
		}

	}
}
