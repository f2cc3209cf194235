/*
 * Groups one card's current details, its bill records in consumeList and its package information
 * in pkgInfo into a single object.
 */
using DRAROTRA.Models;
using System.Collections.Generic;
using BN_Base.Model.ChgTpItem;

namespace DRAROTRA.Dto
{
    public class QueryCardBill
    {
        /// <summary>
        /// 当前卡片信息
        /// </summary>
        public HandCardModel cardinfo { get; set; }
        /// <summary>
        /// 账单列表
        /// </summary>
        public List<QueryCardBillModel> consumeList { get; set; }
        /// <summary>
        /// 套餐信息
        /// </summary>
        public TpItemInfoModel pkgInfo { get; set; }
    }
}
