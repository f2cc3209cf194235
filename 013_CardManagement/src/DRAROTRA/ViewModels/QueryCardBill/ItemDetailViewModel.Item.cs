/*
 * View model for one bill line that wraps an ItemDetailModel, plus a check of whether a hand card
 * already appears among a bill's lines.
 */
namespace DRAROTRA.ViewModels.QueryCardBill
{
    using System.Collections.Generic;
    using System.Linq;
    using BN_Base.ViewModels;
    using DRAROTRA.Models;
    using Newtonsoft.Json;

    /// <summary>
    /// 账单的一行 (持卡人、手环押金、消费)
    /// </summary>
    public partial class ItemDetailViewModel : BaseViewModel
    {
        public ItemDetailViewModel()
        {
        }

        private ItemDetailModel _Item;
        public ItemDetailModel Item
        {
            get { return this._Item; }
            set { SetProperty(ref this._Item, value); }
        }
    }

    public static class ItemDetailListExtensions
    {
        /// <summary>
        /// 换上的手环还不在这张账单上 (不是持卡人的卡, 也不是已列出的手环)
        /// </summary>
        public static bool IsGroupOrChildParent(this IEnumerable<ItemDetailViewModel> items, ManualOpen.HandCardViewModel hand)
        {
            // Lines of type Bill and lines without an item are skipped. A match on ItemId, or on
            // the HandNo parsed from a line's SourceString JSON, counts as present. The method
            // returns true only when no line matches, and it parses SourceString again on every
            // call.
            return !items.Any(i => i.Item != null && i.Item.Type != CommonEnums.SourceType.Bill && (i.Item.ItemId == hand.HandNo
                || (i.Item.SourceString != null && JsonConvert.DeserializeObject<HandCardDetailModel>(i.Item.SourceString).HandNo == hand.HandNo)));
        }
    }
}
