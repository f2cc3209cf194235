/*
 * Totals for one business area together with the order lines that belong to it.
 */
using System.Collections.Generic;

namespace BCA01.Models
{
    public class SumListModel
    {
        public string areaName
        {
            get; set;
        }
        /// <summary>
        /// Declared as double, like totalAmount, so fractional quantities survive.
        /// </summary>
        public double totalNum
        {
            get; set;
        }
        public double totalAmount
        {
            get; set;
        }
        public List<SumOrderItemModel> orderlist
        {
            get; set;
        }
    }
}
