/*
 * Carries one order's summary as plain properties: staff, identifiers, amounts, status and card
 * number, with no logic.
 */
using System;

namespace BEA01.Models.QueryBillOrder
{
    public class OrderInfoModel
    {
        public String createTime { get; set; }
        public String staffNo { get; set; }
        public String staffName { get; set; }
        public String orderId { get; set; }
        public String orderNo { get; set; }
        public String orderSerialNo { get; set; }
        public double amount { get; set; }    //实际支付(优惠后)

        public double discAmt { get; set; }    //折扣金额

        public double realAmt { get; set; }

        /// <summary>
        /// payAmount is a String while the other amounts are double, so it cannot be summed with
        /// them without parsing.
        /// </summary>
        public String payAmount { get; set; }

        public int status { get; set; }    //订单状态

        public String cardNo { get; set; }    //会员卡号
    }
}
