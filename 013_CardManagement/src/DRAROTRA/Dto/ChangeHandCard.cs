namespace DRAROTRA.Dto
{
    /// <summary>
    /// Pairs the card being replaced with its replacement, both as long ids.
    /// </summary>
    public class ChangeHandCard
    {
        /// <summary>
        /// 原卡片Id
        /// </summary>
        public long oldCardId { get; set; }
        /// <summary>
        /// 新卡片Id
        /// </summary>
        public long newCardId { get; set; }
    }
}
