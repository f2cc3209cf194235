/*
 * Request and response shapes for quick entry of goods onto a hand card: looking up the card id by
 * number, listing the goods that can be entered, saving counted goods and ending an entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DRAROTRA.ViewModels.QuickInsert;

namespace DRAROTRA.Dto.request
{
    /// <summary>
    /// 录入单 (手牌的物品): 单号 (卡号), 物品, 手牌ID
    /// </summary>
    public class SaveInvoiceInfoReq
    {
        public string invoiceNo { get; set; }
        /// <summary>
        /// SaveInvoiceInfo sends only the entries whose ItemCount is above zero.
        /// </summary>
        public ObservableCollection<GoodsItemViewModel> goodsList { get; set; }
        /// <summary>
        /// This is the card id that FaseEnter returns, not the card number; it becomes the id of
        /// the FastEnter request.
        /// </summary>
        public string cardId { get; set; }
    }

    /// <summary>
    /// 可录入的物品
    /// </summary>
    public class QueryGoodsListReq
    {
        public string invoiceNo { get; set; }
    }

    public class FaseEnterCancelReq
    {
        public string cardId { get; set; }
    }
}

namespace DRAROTRA.Dto.response
{
    /// <summary>
    /// 卡号的手牌ID
    /// </summary>
    public class FaseEnterRes
    {
        public string cardId { get; set; }
    }

    public class QueryGoodsListRes
    {
        public List<GoodsItemViewModel> goodsList { get; set; }
    }
}
