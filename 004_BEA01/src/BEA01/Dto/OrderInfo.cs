#region using

using System.Collections.Generic;
using System.Windows;
using Utility.Tool;

#endregion

namespace BEA01.Dto
{
    /// <summary>
    /// Input bundle for order edits. Any part may be null when unused. purOrderStatus starts true,
    /// so the purchase-order lookup stays on unless cleared.
    /// </summary>
    public class OrderInfo
    {
        /// <summary>
        /// 输入修改套餐信息Dto
        /// </summary>
        public BN_Base.Model.ChgTpItem.TpItemInfoModel pkgInfo { get; set; }

        /// <summary>
        /// 输入绑卡修改Dto
        /// </summary>
        public HandCardInfo cardinfo { get; set; }

        /// <summary>
        /// 输入房间信息
        /// </summary>
        public KfRoomInfo roominfo { get; set; }

        /// <summary>
        /// 购买订单查询状态
        /// </summary>
        public bool purOrderStatus { get; set; } = true;

        /// <summary>
        /// 订单商品信息
        /// </summary>
        public List<Models.BillOperatorModel.OrderItemModel> orderinfo { get; set; }

        /// <summary>
        /// 订单定金信息
        /// </summary>
        public List<Models.DepositPay.DepositModel> depositInfos { get; set; }

        /// <summary>
        /// 打印提示信息
        /// </summary>
        public HandCardAreaDto printHardCard { get; set; }
    }
}
