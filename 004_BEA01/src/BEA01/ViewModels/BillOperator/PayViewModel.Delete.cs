/*
 * Exposes one payment line's data to the checkout. Deleting hands a one-element list holding this
 * payment to the owning BillOperatorViewModel. The read-only members project payModel into the
 * shapes that the payment list and the settlement request read. Several of them build a new object
 * on each read.
 */
using System.Collections.Generic;
using BEA01.Models.BillOperatorModel;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 一笔支付: 删除, 及结算请求 (incomeData) 读取的成员
    /// </summary>
    public partial class PayViewModel
    {
        /// <summary>
        /// 删除这笔支付
        /// </summary>
        private void OnDeletePay(object obj)
        {
            (this.viewModel as BillOperatorViewModel)?.DeletePayFunc(new List<PayViewModel> { this });
        }

        /// <summary>
        /// 会员卡支付的卡
        /// </summary>
        public string CardId => this.payModel.cardId;

        /// <summary>
        /// 收款 (收到的金额, 未填时为支付金额)
        /// </summary>
        public double Balance
        {
            get
            {
                // Parsing uses the current culture, so "12.5" parses only where '.' is the decimal
                // separator.
                double received;
                // A numeric amount wins; a null, empty or non-numeric amount falls back to
                // payAmount. For example, amount "100" with payAmount 88 gives 100, and amount
                // null gives 88.
                return double.TryParse(this.payModel.amount, out received) ? received : this.payModel.payAmount;
            }
        }

        /// <summary>
        /// 支付金额
        /// </summary>
        public double Total => this.payModel.payAmount;

        /// <summary>
        /// 支付方式: pmCode 代码, pmName 名称
        /// </summary>
        public Dictionary<string, object> PmName => new Dictionary<string, object>
        {
            { "pmCode", this.payModel.payType },
            { "pmName", this.payModel.payName }
        };

        /// <summary>
        /// 结算请求中的这笔支付 (PayInfo 的字段, 及押金支付的押金 hardOrderDepositId、挂账的购物金代号 custId)
        /// </summary>
        public Dictionary<string, string> ReqData
        {
            get
            {
                // A new dictionary is built on every read, so edits to a returned dictionary never
                // reach payModel.
                PayModel m = this.payModel;
                // payAmount is formatted with the current culture and is the only entry that can
                // never be null.
                var req = new Dictionary<string, string>
                {
                    { "payType", m.payType },
                    { "payName", m.payName },
                    { "typeName", m.typeName },
                    { "payAmount", m.payAmount.ToString() },
                    { "coupId", m.coupId },
                    { "num", m.num },
                    { "amount", m.amount },
                    { "terminalTime", m.terminalTime },
                    { "outTradeNo", m.outTradeNo },
                    { "terminalTrace", m.terminalTrace },
                    { "cardId", m.cardId },
                    { "cardType", m.cardType },
                    { "AvailableBalance", m.AvailableBalance },
                    { "NoMemberCardPay", m.NoMemberCardPay },
                    { "hardOrderDepositId", m.hardOrderDepositId },
                    { "custId", m.custId }
                };
                // The keys are copied into a list first, because removing from a Dictionary while
                // enumerating its own Keys throws InvalidOperationException.
                foreach (var key in new List<string>(req.Keys))
                {
                    // Only null values are dropped, so absent fields are left out of the request;
                    // empty strings are kept.
                    if (req[key] == null)
                    {
                        req.Remove(key);
                    }
                }
                return req;
            }
        }
    }
}
