namespace DRAROTRA.Models
{
    /// <summary>
    /// 一览按钮的手牌数
    /// </summary>
    public class HandCardCountModel
    {
        /// <summary>
        /// 状态按钮的编码（手牌状态）
        /// </summary>
        public string HandCardType { get; set; }

        /// <summary>
        /// 类型按钮的编码（手牌类型）
        /// </summary>
        public string HandCardStatus { get; set; }

        /// <summary>
        /// Number of hand cards for this type and status pair.
        /// </summary>
        public int CardCount { get; set; }
    }
}
