using BN_Base.Model.ChgTpItem;
using System;
using System.Collections.Generic;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 套票信息
    /// </summary>
    public class TpDetailModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public String id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public String name { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public Double price { get; set; }

        /// <summary>
        /// 是否打印小票
        /// </summary>
        public Int32 isPackTicket { get; set; }

        /// <summary>
        /// 套票价格
        /// </summary>
        public String TpPrice
        {
            get
            {
                // Double is formatted with the current culture and no fixed decimals. For example,
                // 30 gives "30元" and 25.5 gives "25.5元", or "25,5元" under a comma-decimal culture.
                return this.price + "元";
            }
        }

        /// <summary>
        /// 套票内容
        /// </summary>
        public List<TpCont> contList { get; set; }
    }
}
