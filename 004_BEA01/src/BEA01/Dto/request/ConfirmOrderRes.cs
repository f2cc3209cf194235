/*
 * Describes a confirmed order as plain data: header strings for order number, operator, first card
 * and two times, a list of line items, an order-level total, and further total and member-card
 * parts. Each value sits in a private field behind a get/set property with no checks, so every
 * field stays null or zero until it is assigned. OrderItem carries one line's name, card number,
 * count, amount and discount amount. OrderTotal carries the matching sums, but nothing here
 * computes them or checks them against the lines.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class ConfirmOrderRes
    {
        #region Members
        private string orderNoValue;
        private string operatorCodeValue;
        private string operatorNameValue;
        private string firstCardNoValue;
        /// <summary>
        /// Both times are kept as strings, so their format is whatever the setter was given, and
        /// nothing here parses or validates them.
        /// </summary>
        private string enterTimeValue;
        private string createTimeValue;
        /// <summary>
        /// No empty list is created, so this stays null until assigned, and code that iterates it
        /// must check for null first.
        /// </summary>
        private List<OrderItem> orderListValue;
        private OrderTotal orderTotalValue;
        private AllTotal allTotalValue;
        private List<MemberPay> memberCardValue;
        #endregion

        #region Constructors

        #endregion

        #region Properties

        public string orderno
        {
            get => orderNoValue;
            set => orderNoValue = value;
        } 
        
        public string operatorCode
        {
            get => operatorCodeValue;
            set => operatorCodeValue = value;
        }
        
        public string operatorName
        {
            get => operatorNameValue;
            set => operatorNameValue = value;
        }
        
        public string firstCardNo
        {
            get => firstCardNoValue;
            set => firstCardNoValue = value;
        }
        
        public string enterTime
        {
            get => enterTimeValue;
            set => enterTimeValue = value;
        }
        
        public string createTime
        {
            get => createTimeValue;
            set => createTimeValue = value;
        }

        public List<OrderItem> orderlist
        {
            get => orderListValue;
            set => orderListValue = value;
        }

        public OrderTotal ordertotal
        {
            get => orderTotalValue;
            set => orderTotalValue = value;
        }

        public AllTotal allTotal
        {
            get => allTotalValue;
            set => allTotalValue = value;
        }

        public List<MemberPay> membercard
        {
            get => memberCardValue;
            set => memberCardValue = value;
        }
        #endregion
    }

    public class OrderItem
    {
        #region Members
        private string itemNameValue;
        private string cardNoValue;
        /// <summary>
        /// The count is a double, so fractional quantities pass through unchanged.
        /// </summary>
        private double numValue;
        private double amountValue;
        private double discAmountValue;
        #endregion

        #region Constructors

        #endregion

        #region Properties

        public string itemName
        {
            get => itemNameValue;
            set => itemNameValue = value;
        }  
        
        public string cardno
        {
            get => cardNoValue;
            set => cardNoValue = value;
        }

        public double num
        {
            get => numValue;
            set => numValue = value;
        }
        
        public double amount
        {
            get => amountValue;
            set => amountValue = value;
        }
        
        public double discAmount
        {
            get => discAmountValue;
            set => discAmountValue = value;
        }
        #endregion
    }

    public class OrderTotal
    {
        #region Members
        /// <summary>
        /// These sums are stored values, not derived ones, so editing an OrderItem leaves them
        /// unchanged. As doubles they carry binary rounding, for example 0.1 + 0.2 gives
        /// 0.30000000000000004.
        /// </summary>
        private double allNumValue;
        private double allAmountValue;
        private double allDiscAmountValue;
        #endregion

        #region Constructors

        #endregion

        #region Properties

        public double allNum
        {
            get => allNumValue;
            set => allNumValue = value;
        }  
        
        public double allAmount
        {
            get => allAmountValue;
            set => allAmountValue = value;
        }

        public double allDiscAmount
        {
            get => allDiscAmountValue;
            set => allDiscAmountValue = value;
        }
        #endregion
    }
}
