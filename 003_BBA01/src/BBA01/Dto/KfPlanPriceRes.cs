using BBA01.Models;
using System;
using System.Collections.Generic;

namespace BBA01.Dto
{
    /// <summary>
    /// priceList is null unless the response sets it.
    /// </summary>
    public class KfPlanPriceRes
    {
        /// <summary>
        /// 方案每日房价
        /// </summary>
        public List<kfPlanPriceDetail> priceList
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One day of a plan's price. chgPrice lists the changed days separated by commas.
    /// </summary>
    public class kfPlanPriceDetail
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string defId { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string pricDay { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public Double price { get; set; }
        /// <summary>
        /// 改价的日 (逗号分隔)
        /// </summary>
        public string chgPrice { get; set; }
        public string year { get; set; }
        public string month { get; set; }

    }
}
