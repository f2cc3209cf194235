/*
 * A room's hand cards: Order holds one entry per card, each with only its code.
 */
using System.Collections.Generic;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 房间的手牌
    /// </summary>
    public class RoomHandCardList
    {
        public List<RoomHandCard> Order { get; set; }
    }

    public class RoomHandCard
    {
        /// <summary>
        /// 手牌号
        /// </summary>
        public string HandCardCode { get; set; }
    }
}
