/*
 * Holds one order's detail as plain auto-properties with no logic: identifiers, card and member
 * fields, payment type, and three amounts as double.
 */
using System;

namespace BEA01.Models.QueryBillOrder
{
    public partial class OrderInfoDetail
    {
        public String orderno { get; set; }
        public String orderSerialNo { get; set; }
        public String handcards { get; set; }

        public String rooms { get; set; }

        public String cardType { get; set; }

        public String memberName { get; set; }


        public String operatorCode { get; set; }
        public String cardName { get; set; }

        public String cardNo { get; set; }

        public String payTypeName { get; set; }
        public double totalAmount { get; set; }
        public double payAmount { get; set; }
        public double discAmount { get; set; }


        /// <summary>
        /// statusVal is a separate string from the int status, and nothing here keeps the two in
        /// step.
        /// </summary>
        public String statusVal { get; set; }
        public String createTime { get; set; }
        public int status { get; set; }
    }
}
