/*
 * Describes one room-rate plan for a stay: its number and name, check-in and check-out as both
 * strings and DateTime values, an untyped hourly-price object, and a list of per-day prices, each
 * with its own id, date and amount.
 */
using System;
using System.Collections.Generic;

namespace BBA01.Models
{
    /// <summary>
    /// 客房房价方案: 入住期间每日房价
    /// </summary>
    public class KfRoomPlanModel
    {
        public string PlanNo { get; set; }
        public string PlanName { get; set; }
        public string InDate { get; set; }
        public string OutDate { get; set; }
        public DateTime InDateTime { get; set; }
        public DateTime OutDateTime { get; set; }
        /// <summary>
        /// 钟点房方案 (非钟点房为 null)
        /// </summary>
        public object hourPriceModel { get; set; }
        public List<DayPrice> DrPriceList { get; set; } = new List<DayPrice>();

        /// <summary>
        /// 一日的房价
        /// </summary>
        public class DayPrice
        {
            public string defId { get; set; }
            public DateTime priceDate { get; set; }
            public double price { get; set; }
        }
    }
}
