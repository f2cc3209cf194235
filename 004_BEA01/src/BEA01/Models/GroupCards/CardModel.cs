using System;
using System.Collections.Generic;

namespace BEA01.Models.GroupCards
{
    /// <summary>
    /// 挂失卡及查询记录卡modle
    /// </summary>
    public class CardModel
    {
        /// <summary>
        /// 卡Id
        /// </summary>
        public String cardId { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public String cardNo { get; set; }
        /// <summary>
        /// 卡UID
        /// </summary>
        public String cardUid { get; set; }
        /// <summary>
        /// 卡持有人名称
        /// </summary>
        public String cardName { get; set; }
        /// <summary>
        /// 卡备注说明
        /// </summary>
        public String remark { get; set; }
        /// <summary>
        /// 卡内余额
        /// </summary>
        public String amount { get; set; }
        /// <summary>
        /// 是否读到卡
        /// </summary>
        public Boolean isReadCard { get; set; } = true;
        /// <summary>
        /// 卡完整信息(设备返回)
        /// </summary>
        public Dictionary<String, Object> cardInfoMap { get; set; }

        /// <summary>
        /// CardNo and cardNoShow both return cardNo unchanged, so the displayed number is never
        /// masked or reformatted here.
        /// </summary>
        public String CardNo => this.cardNo;
        public String cardNoShow => this.cardNo;
        /// <summary>
        /// Remark reads remark, so setting remark changes it.
        /// </summary>
        public String Remark => this.remark;

        /// <summary>
        /// 手牌的使用状态 (0 未使用)
        /// </summary>
        public int CardUseStatus { get; set; }

        /// <summary>
        /// 离场退卡状态 (3 已退卡)
        /// </summary>
        public String leaveCardStatus { get; set; }


        /// <summary>
        /// 是否预留 (离场处理刷新房间卡时)
        /// </summary>
        public String Rv_is_for_spot { get; set; }


        /// <summary>
        /// 手牌类型 (写卡时)
        /// </summary>
        public int CardType { get; set; }
    }
}
