/*
 * Holds the result of bca01/getcardorderinfo: the hand card, the room, a total amount, the order
 * lines, package info and the service-charge settings. The order detail is built by combining
 * these parts rather than by one flat list.
 */
using System.Collections.Generic;

namespace BCA01.Dto
{
    public class GetOrderDetailRes
    {
        public BCA01.Models.HandCardModel cardInfo
        {
            get; set;
        }

        public BCA01.Models.RoomInfoModel roomInfo
        {
            get; set;
        }

        public double amount
        {
            get; set;
        }

        public System.Collections.Generic.List<Models.OrderItemModel> orderList
        {
            get; set;
        }

        public BN_Base.Model.ChgTpItem.TpItemInfoModel pkgInfo
        {
            get; set;
        }

        /// <summary>
        /// 服务费 (大于 0 时用它, 否则用系统服务费)
        /// </summary>
        public double ServiceCharge { get; set; }

        /// <summary>
        /// Fallback charge for when ServiceCharge is not above 0; for example, ServiceCharge 0 with
        /// SysServiceCharge 10 means 10 is used.
        /// </summary>
        public double SysServiceCharge { get; set; }

        /// <summary>
        /// 服务费类型: 0 比例, 其他 金额
        /// </summary>
        public int ServiceChargeType { get; set; }
    }
}
