/*
 * Stateless arithmetic for checkout amounts. Unpaid takes discounts and payments off the bill's
 * unpaid total, Pay caps a payment at what is still owed, Change gives the overpayment, and Sum
 * adds two bills' totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BEA01.Models.BillOperatorModel;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 结账的金额: 未付、一笔支付的金额与找零
    /// </summary>
    public static class BillMoney
    {
        /// <summary>
        /// 未付: 账单未付减去加入的优惠与支付
        /// </summary>
        public static double Unpaid(TotalInfoModel total, IEnumerable<DiscViewModel> discs, IEnumerable<PayViewModel> pays)
        {
            // A null total or list counts as 0. For example, 300 owed with a 30 discount and 100
            // paid gives 170; the result is negative when discounts and payments exceed
            // noPayAmount.
            return Math.Round((total?.noPayAmount ?? 0) - (discs?.Sum(d => d.DiscAmt) ?? 0) - (pays?.Sum(p => p.Total) ?? 0), 2);
        }

        /// <summary>
        /// 收到 received 时的一笔支付: 支付金额不多于未付, 收款为收到的金额
        /// </summary>
        public static PayModel Pay(PayMethodModel m, double received, double unpaid, string cardId = null)
        {
            // Receiving 200 against 170 unpaid records payAmount 170, while amount keeps "200".
            return new PayModel
            {
                payType = m.payType,
                payName = m.name,
                typeName = m.type,
                payAmount = Math.Min(received, unpaid),
                amount = received.ToString(),
                cardId = cardId
            };
        }

        /// <summary>
        /// 两张账单的合计相加 (并入同组的账单时)
        /// </summary>
        public static TotalInfoModel Sum(TotalInfoModel a, TotalInfoModel b)
        {
            // A null a counts as zeros, but b is read directly. Only these four fields are added,
            // into a new object.
            a = a ?? new TotalInfoModel();
            return new TotalInfoModel
            {
                totalAmount = a.totalAmount + b.totalAmount,
                discAmount = a.discAmount + b.discAmount,
                payAmount = a.payAmount + b.payAmount,
                noPayAmount = a.noPayAmount + b.noPayAmount
            };
        }

        /// <summary>
        /// 找零: 收款多于支付金额的部分
        /// </summary>
        public static double Change(PayViewModel pay)
        {
            // Balance 200 and Total 170 give 30; a Balance below Total gives 0, never a negative
            // change.
            return Math.Round(Math.Max(pay.Balance - pay.Total, 0), 2);
        }
    }
}
