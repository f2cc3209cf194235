using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto.request
{
    /// <summary>
    /// One table's data within ConfirmOrderReq.cardData; items holds that table's consumption
    /// lines.
    /// </summary>
    public class CardData
    {
        /// <summary>
        /// 台号
        /// </summary>
        public string cardId { get; set; }
        /// <summary>
        /// 开台uid
        /// </summary>
        public string roomUid { get; set; }
        /// <summary>
        /// 过夜flg
        /// </summary>
        public string stayFlg { get; set; }
        /// <summary>
        /// 过夜二维码
        /// </summary>
        public string stayGateQrCode { get; set; }
        /// <summary>
        /// 消费内容
        /// </summary>
        public List<OrderItemModel> items { get; set; }
    }
}
