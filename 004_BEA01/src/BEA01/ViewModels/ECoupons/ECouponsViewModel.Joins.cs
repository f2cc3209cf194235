/*
 * Handles electronic coupon selection. A scanned code goes through ScanCouponCode;
 * SelectECouponCode adds the matching loaded coupon to HashSelectedECoupons and republishes the
 * selection to view.payRes; ReTourn empties both.
 */
using System.Collections.Generic;
using System.Linq;

namespace BEA01.ViewModels.ECoupons
{
    public partial class ECouponsViewModel
    {
        /// <summary>
        /// 扫到券码: 当作输入的券码
        /// </summary>
        public void finishScan()
        {
            this.ScanCouponCode(this.view.ScannedCode);
        }

        /// <summary>
        /// 取消: 不选券
        /// </summary>
        public void ReTourn()
        {
            this.HashSelectedECoupons.Clear();
            this.view.payRes = null;
        }

        /// <summary>
        /// 选中一张券 (券码核对后)
        /// </summary>
        public void SelectECouponCode(string barCode)
        {
            // Only the first coupon with that barcode is used. A null SourceECoupons or no match
            // leaves everything unchanged.
            ECouponDetailViewModel coupon = this.SourceECoupons?.FirstOrDefault(c => c.modle.barCode == barCode);
            if (coupon != null)
            {
                // Keyed by barcode, so selecting the same code twice keeps a single entry.
                this.HashSelectedECoupons[barCode] = coupon;
                this.UpdateSelectedECoupons();
                // A fresh list is handed over each time, so the caller never holds the dictionary
                // itself.
                this.view.payRes = new List<ECouponDetailViewModel>(this.HashSelectedECoupons.Values);
            }
        }
    }
}
