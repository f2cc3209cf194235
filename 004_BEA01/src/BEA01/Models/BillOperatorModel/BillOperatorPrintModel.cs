/*
 * Holds the data for a pre-printed bill: guest counts, discount, item, deposit and payment lines
 * as string dictionaries, and cash totals.
 */
using System.Collections.Generic;

namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 预打账单的内容
    /// </summary>
    public class BillOperatorPrintModel
    {
        public string CardNo { get; set; }
        public string station { get; set; }
        public double cRate { get; set; }
        public int LeaveCount { get; set; }
        public int StayCount { get; set; }
        /// <summary>
        /// This is stored on its own and is not derived from ManPerson, WomanPerson or ChildPerson.
        /// </summary>
        public int TotalPerson { get; set; }
        public int ManPerson { get; set; }
        public int WomanPerson { get; set; }
        public int ChildPerson { get; set; }
        public List<Dictionary<string, string>> discList { get; set; }

        /// <summary>
        /// 项目: orderTm 下单时间, itemNo 项目, qty 数量
        /// </summary>
        public List<Dictionary<string, string>> orderList { get; set; }
        public List<Dictionary<string, string>> DepositList { get; set; }
        public double cashMoney { get; set; }
        public int isVip { get; set; }
        public double TotalDiscount { get; set; }
        public List<Dictionary<string, string>> PaymentList { get; set; }
    }
}
