/*
 * One card's number, name, type and status together with its in-card code _Id, as returned by
 * GetCardUids.
 */
namespace BAA00.Models
{
    /// <summary>
    /// 卡号与卡内码 (UID)
    /// </summary>
    public class CardUidModel
    {
        /// <summary>
        /// 卡内码
        /// </summary>
        public string _Id { get; set; }

        public string CardNo { get; set; }

        public string CardName { get; set; }

        public int CardType { get; set; }

        public int CardStatus { get; set; }
    }
}
