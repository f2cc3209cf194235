/*
 * Adds a card read by the card reader to the transfer list and then recomputes the people total.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BN_Base.Model.ChgTpItem;
using DRAROTRA.Models;

namespace DRAROTRA.ViewModels.TP
{
    public partial class TpViewModel
    {
        private string staffNo;
        private int totalCount;
        private ObservableCollection<TpDetailModel> sourceTp;
        private TpDetailModel selectTp;

        /// <summary>
        /// 读卡器读到的卡加入转派列表
        /// </summary>
        private void AddReadCard(Dictionary<string, object> parameters)
        {
            object card;
            // Needs a non-null handCard entry. A card number already in SourceHandCard is skipped,
            // so repeated reads of one card add it only once.
            if (parameters != null && parameters.TryGetValue("handCard", out card) && card != null
                && SourceHandCard.All(h => h.CardNo != card.ToString()))
            {
                // pkgTktId is null when no package is selected.
                SourceHandCard.Add(new TpHandViewModel(this, new TpCardModel { cardno = card.ToString(), pkgTktId = SelectTp?.id }));
                UpdatePeopleSum();
            }
        }
    }
}
