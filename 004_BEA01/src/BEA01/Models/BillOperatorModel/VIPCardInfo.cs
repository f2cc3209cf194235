using System.Collections.Generic;
using MemberCtrl.Models;

namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 会员卡信息
    /// </summary>
    public class VIPCardInfo
    {
        /// <summary>
        /// 储值金额
        /// </summary>
        public double amount { get; set; }

        /// <summary>
        /// 卡id
        /// </summary>
        public string cardId { get; set; }

        /// <summary>
        /// 卡类型id
        /// </summary>
        public string typeId { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string memberName { get; set; }

        /// <summary>
        /// 会员电话
        /// </summary>
        public string phone { get; set; }

        /// <summary>
        /// 会员卡名称
        /// </summary>
        public string cardName { get; set; }

        /// <summary>
        /// 会员卡状态
        /// </summary>
        public int cardStatus { get; set; }

        /// <summary>
        /// 有效期开始时间
        /// </summary>
        public string startDate { get; set; }

        /// <summary>
        /// 有效期结束时间
        /// </summary>
        public string endDate { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 0 折扣卡，1充次卡，2储值卡，3次卡，4限次卡，
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 实际充值
        /// </summary>
        public double realAmt { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        public double giveAmt { get; set; }

        /// <summary>
        /// 金额相关信息
        /// </summary>
        public List<VIPItemCountModel> items { get; set; }

        /// <summary>
        /// 卡内优惠券信息
        /// </summary>
        public List<VIPCardCouponModel> couponInfos { get; set; }


        // 会员卡界面读取的名字
        public string MEMBERCARDNO => this.cardId;
        /// <summary>
        /// MEMBERCARDNO and MemberRecId both return cardId, so the card number and the record id
        /// are the same value.
        /// </summary>
        public string MemberRecId => this.cardId;
        /// <summary>
        /// A null name reads as empty text. Phone, card name and remark pass null through
        /// unchanged.
        /// </summary>
        public string MEMBERFIRSTNAME => this.memberName ?? string.Empty;
        public string MEMBERTEL => this.phone;
        public string MEMBERTYPE => this.cardName;
        public string MEMBERCARDREMARK => this.remark;
        /// <summary>
        /// The "00" format pads to at least two digits: 1 gives "01", 12 gives "12" and -1 gives
        /// "-01".
        /// </summary>
        public string MEMBERCARDSTATUS => this.cardStatus.ToString("00");
        /// <summary>
        /// The type is nullable, but amount is a double, so this is never null.
        /// </summary>
        public double? MEMBERBALANCE => this.amount;
        /// <summary>
        /// When items is null, each read returns a new empty list. Adding to that list does not set
        /// items.
        /// </summary>
        public List<VIPItemCountModel> ItemCounts => this.items ?? new List<VIPItemCountModel>();

        /// <summary>
        /// 所属门店
        /// </summary>
        public string STORENAME { get; set; }

        /// <summary>
        /// 消费次数
        /// </summary>
        public string MEMBERFREQNUM { get; set; }
    }
}
