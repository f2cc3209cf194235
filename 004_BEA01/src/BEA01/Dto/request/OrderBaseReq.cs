/*
 * Shared base for order requests, whose lists start empty and whose type starts as an empty
 * string, so a new instance has no null collections.
 */
using BEA01.Models.BillOperatorModel;
using BEA01.ViewModels.BillOperator;
using System.Collections.Generic;

namespace BEA01.Dto.request
{
    public class OrderBaseReq
    {
        public List<OrderItemModel> orderInfos { get; set; } = new List<OrderItemModel>();

        public List<DiscModel> discList { get; set; } = new List<DiscModel>();
        public List<PayModel> payList { get; set; } = new List<PayModel>();
        /// <summary>
        /// Card ids are longs here, while other request types carry them as strings.
        /// </summary>
        public List<long> cardIds { get; set; } = new List<long>();

        public string type { get; set; } = string.Empty;

        /// <summary>
        /// 精算共通处理
        /// </summary>
        public void SettleAccountCommonReq(List<HandCardBillDetaiViewModel> billList, List<DiscViewModel> payDiscList, List<PayViewModel> payWayList)
        {

        }
    }
}
