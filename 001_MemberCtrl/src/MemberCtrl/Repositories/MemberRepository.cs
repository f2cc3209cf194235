/*
 * Caches member cards in process, keyed by card number, and resolves a physical card uid to its
 * card number. The member service is asked only when no cached card has that uid, and a card it
 * returns is stored through InsertOrUpdate so later lookups stay local. Every dictionary access
 * locks on the dictionary itself.
 */
using System.Collections.Generic;
using System.Linq;
using MemberCtrl.IServices;
using MemberCtrl.Models;

namespace MemberCtrl.Repositories
{
    /// <summary>
    /// 本机读过的会员卡 (按卡号), 卡的物理号 (uid) 由会员服务查出
    /// </summary>
    public static class MemberRepository
    {
        private static readonly Dictionary<string, MemberCardModel> cards = new Dictionary<string, MemberCardModel>();

        /// <summary>
        /// 查卡用的服务
        /// </summary>
        public static IMemberService Service { get; set; } = new IServices.MemberService.MemberService();

        /// <summary>
        /// 卡的认证数据: "0" 物理号, "2" 卡号, "8" 卡密 (本机不存卡密)
        /// </summary>
        public static Dictionary<string, string> GetCardAuthByCardUid(string cardUid)
        {
            MemberCardModel card = GetMemberCardByMemberCardUid(cardUid);
            if (card == null)
            {
                // Only the first card of cardList is used; a null response or an empty list leaves
                // card null, caches nothing and yields an empty card number.
                card = Service.GetMemberInfo(new { cardUid })?.cardList?.FirstOrDefault();
                if (card != null)
                {
                    InsertOrUpdate(card);
                }
            }
            return new Dictionary<string, string>
            {
                { "0", cardUid },
                { "2", card?.cardNo ?? string.Empty },
                { "8", string.Empty },
            };
        }

        public static void InsertOrUpdate(MemberCardModel card)
        {
            lock (cards)
            {
                // Overwrites any card with the same number, and a null number is stored under the
                // empty string.
                cards[card.cardNo ?? string.Empty] = card;
            }
        }

        public static MemberCardModel GetByCardNo(string cardNo)
        {
            lock (cards)
            {
                // Null is rejected first because Dictionary.TryGetValue throws on a null key.
                return cardNo != null && cards.TryGetValue(cardNo, out MemberCardModel card) ? card : null;
            }
        }

        public static MemberCardModel GetMemberCardByMemberCardUid(string cardUid)
        {
            lock (cards)
            {
                // Linear scan of all cached cards; the uid is not a key.
                return cards.Values.FirstOrDefault(c => c.cardUid == cardUid);
            }
        }
    }
}
