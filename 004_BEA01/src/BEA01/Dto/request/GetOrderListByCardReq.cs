namespace BEA01.Dto.request
{
    /// <summary>
    /// Keys for listing orders by card: table id, member card number, member uid.
    /// </summary>
    public class GetOrderListByCardReq
    {
        /// <summary>
        /// 卡片uid
        /// </summary>
        public string cardId { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardno { get; set; }
        /// <summary>
        /// 会员uid
        /// </summary>
        public string cardUid { get; set; }
    }
}
