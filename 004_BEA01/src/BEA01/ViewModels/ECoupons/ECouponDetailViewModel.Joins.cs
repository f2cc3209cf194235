/*
 * Builds an electronic coupon row from a raw detail dictionary. The dictionary is round-tripped
 * through JSON into ECouponModel, and its barcode, name, amount and payment method are copied into
 * the base couponModel with a count of one.
 */
using System.Collections.Generic;
using BEA01.Common;
using BEA01.Models;
using BEA01.Models.BillOperatorModel;

namespace BEA01.ViewModels.ECoupons
{
    public partial class ECouponDetailViewModel
    {
        /// <summary>
        /// 查询到的一张电子券 (各字段)
        /// </summary>
        public ECouponDetailViewModel(ECouponsViewModel viewModel, Dictionary<string, object> detail)
            : this(viewModel, new CouponModel())
        {
            // this(viewModel, new CouponModel()) has already run. The JSON round trip maps
            // dictionary keys to fields by JSON name, and a null result becomes an empty model.
            this.modle = JSONHelper.DeserializeObject<ECouponModel>(JSONHelper.SerializeObject(detail)) ?? new ECouponModel();
            this.couponModel.coupno = this.modle.barCode;
            this.couponModel.coupName = this.modle.name;
            // amt is formatted with the current culture.
            this.couponModel.amount = this.modle.amt.ToString();
            this.couponModel.paymethodId = this.modle.paymethodId;
            this.couponModel.CouponNum = 1;
            // The usable count matches the single coupon this row represents.
            this._couponEnableNum = this.couponModel.CouponNum;
        }

        /// <summary>
        /// 电子券
        /// </summary>
        public ECouponModel modle { get; set; } = new ECouponModel();

        /// <summary>
        /// 选中
        /// </summary>
        public bool IsChecked { get; set; }

        private void PropertyChange(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }
    }
}
