/*
 * Holds the data for one table's bill: the order number, its item lines and the amounts with the
 * payment method. TabBillPrintService turns it into printed lines.
 */
using System.Collections.Generic;

namespace BN_Utils.Utils.Printer
{
    /// <summary>
    /// 台位的账单: 单号, 明细, 金额与支付方式
    /// </summary>
    public class TabModel
    {
        public string orderId { get; set; }

        /// <summary>
        /// Starts as an empty list, so a bill with no items prints only its header and total lines.
        /// </summary>
        public List<TabItemModel> items { get; set; } = new List<TabItemModel>();

        public double totalAmount { get; set; }

        public double discAmount { get; set; }

        public double payAmount { get; set; }

        public string payType { get; set; }

        public string payName { get; set; }
    }

    /// <summary>
    /// 账单的一行
    /// </summary>
    public class TabItemModel
    {
        public string itemName { get; set; }

        public double num { get; set; }

        public double price { get; set; }

        public double amount { get; set; }
    }
}
