/*
 * Holds counters of abnormal hand cards, one integer per category; each is 0 until set.
 */
namespace DRAROTRA.Models
{
    /// <summary>
    /// 异常手牌计数
    /// </summary>
    public class HandCardUnusualCountModel
    {
        /// <summary>
        /// Set by whoever fills the model; nothing here checks it against the other counts.
        /// </summary>
        public int UnusualAllCount { get; set; }

        public int NoWorkTimeCount { get; set; }

        /// <summary>
        /// 未补（额度溢出的手牌）
        /// </summary>
        public int OweTimeCount { get; set; }

        public int OwePeriodCount { get; set; }

        public int WasteCardCount { get; set; }

        /// <summary>
        /// 超周期（超时的手牌）
        /// </summary>
        public int CardPeriodOverflowCount { get; set; }
    }
}
