namespace DRAROTRA.Models
{
    /// <summary>
    /// 账单的一行: 持卡人、手环押金或消费
    /// </summary>
    public class ItemDetailModel
    {
        public string ItemId { get; set; }

        public string ItemName { get; set; }

        public double ItemMoney { get; set; }

        /// <summary>
        /// The row kind. For wristband rows, SourceString holds the card's JSON.
        /// </summary>
        public CommonEnums.SourceType Type { get; set; }

        /// <summary>
        /// 手环行: 手环的 JSON (HandCardDetailModel)
        /// </summary>
        public string SourceString { get; set; }
    }
}
