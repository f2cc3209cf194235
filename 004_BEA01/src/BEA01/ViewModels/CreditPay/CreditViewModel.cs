/*
 * Wraps a store-credit CreditModel as a list row, exposing its fields as pass-through properties
 * plus row colors. Apart from CurrAmount, the pass-through properties only read _Model, so they
 * throw if the row was built with a null model. Only model, BackColor and ForeColor raise change
 * notification. The CurrAmount setter writes straight into the model.
 */
using BN_Base.ViewModels;

namespace BEA01.ViewModels.CreditPay
{
    /// <summary>
    /// 被使用的購物金到付款view中被呼叫
    /// </summary>
    public class CreditViewModel : BaseViewModel
    {
        #region field

        private Models.CreditPay.CreditModel _Model;
        private string _ForeColor;
        /// <summary>
        /// The background starts from the RowCreditBackColor resource, while ForeColor starts null.
        /// </summary>
        private string _BackColor = Resource.RowCreditBackColor;

        #endregion field

        #region property

        /// <summary>
        /// Replacing the model does not raise notifications for the pass-through properties that
        /// read from it.
        /// </summary>
        public Models.CreditPay.CreditModel model { get => _Model; set => SetProperty(ref _Model, value); }

        /// <summary>
        /// 購物金帳號名稱
        /// </summary>
        public string CreditName { get => _Model.CreditName; }

        /// <summary>
        /// 購物金帳號編號
        /// </summary>
        public string CreditCode { get => _Model.CreditCode; }

        /// <summary>
        /// 購物金類別名稱
        /// </summary>
        public string CreditType { get => _Model.CreditType; }

        /// <summary>
        /// 購物金帳戶可使用額度
        /// </summary>
        public double UsableAmount { get => _Model.UsableAmount; }

        /// <summary>
        /// 方案名稱
        /// </summary>
        public string PlanName { get => _Model.PlanName; }

        /// <summary>
        /// 期別名稱
        /// </summary>
        public string PeriodName { get => _Model.PeriodName; }

        /// <summary>
        /// 本期餘額
        /// </summary>
        public double CurrAmount { get => _Model.CurrAmount; set => _Model.CurrAmount = value; }

        /// <summary>
        /// 購物金帳戶效期(出現此項代表沒有庫存)
        /// </summary>
        public string ExpiryDate { get => _Model.ExpiryDate; }

        /// <summary>
        /// 背景顏色
        /// </summary>
        public string BackColor { get => _BackColor; set => SetProperty(ref _BackColor, value); }

        /// <summary>
        /// 前景顏色
        /// </summary>
        public string ForeColor { get => _ForeColor; set => SetProperty(ref _ForeColor, value); }

        #endregion property

        /// <summary>
        /// The model is assigned through the property setter, so it goes through SetProperty.
        /// </summary>
        public CreditViewModel(Models.CreditPay.CreditModel model)
        {
            this.model = model;
        }
    }
}
