using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto
{
    /// <summary>
    /// Every member starts null. orderPkgInfos holds untyped object values, so readers must check
    /// and cast each value.
    /// </summary>
    public class SettleAccountRes
    {
        /// <summary>
        /// 总计信息
        /// </summary>

        public TotalInfoModel totalInfo { set; get; }
        /// <summary>
        /// 账单折扣列表
        /// </summary>
        public List<DiscModel> discList { set; get; }
        /// <summary>
        /// 账单付款列表
        /// </summary>
        public List<PayModel> payList { set; get; }
        /// <summary>
        /// 所有订单详情
        /// </summary>
        public List<OrderItemModel> orderInfos { set; get; }
        /// <summary>
        /// 算法信息
        /// </summary>
        public Dictionary<string,object> orderPkgInfos { set; get; }
    }
}
