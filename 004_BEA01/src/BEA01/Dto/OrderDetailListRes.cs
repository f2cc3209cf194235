#region using

using System.Collections.Generic;
using System.Windows;
using Utility.Tool;

#endregion

namespace BEA01.Dto
{
    public partial class OrderDetailListRes
    {
        /// <summary>
        /// 订单信息
        /// </summary>
        public Models.QueryBillOrder.OrderInfoDetail orderInfo { get; set; }

        /// <summary>
        /// 商品信息
        /// </summary>
        public List<Models.QueryBillOrder.OrderItemModel> detailList { get; set; }
            
        /// <summary>
        /// 优惠券信息
        /// </summary>
        public List<Models.QueryBillOrder.CouponModel> coupList { get; set; }

        /// <summary>
        /// 支付信息
        /// </summary>
        public List<Models.QueryBillOrder.OnLinePayModel> onlinePaymentList { get; set; }
        
    }
}
