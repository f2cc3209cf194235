/*
 * Adds what the departure screen needs around its room list: a background worker, accessors for
 * itself and a card reader, the set of rooms with checked cards, the dialog result on close and a
 * card list rebuilt from reader data. SelectedRooms reads the check state of both the wrapped card
 * view models and the model's own card list, and OnCloseWindow turns a non-empty selection into a
 * true dialog result.
 */
using System.Collections.Generic;
using System.Linq;
using BEA01.Common;
using BEA01.Models.DealStaffAndRoom;
using BEA01.Views;

namespace BEA01.ViewModels.DealStaffAndRoom
{
    /// <summary>
    /// 离场处理: 后台执行、所选的房间、关闭
    /// </summary>
    public partial class DealStaffAndRoomViewModel
    {
        /// <summary>
        /// 后台执行各操作
        /// </summary>
        public BackGroundWorker _BackGroundWorker { get; } = new BackGroundWorker();

        /// <summary>
        /// 本界面的房间卡列表 (DealRoomViewModel 读取)
        /// </summary>
        public DealStaffAndRoomViewModel baseViewModel => this;

        /// <summary>
        /// 读取房间卡列表
        /// </summary>
        public DealRoomCardReader baseModel => new DealRoomCardReader(this.bea01Service);

        /// <summary>
        /// 选中了卡的房间
        /// </summary>
        public List<DealRoomModel> SelectedRooms => (this.SourceRoom ?? new System.Collections.ObjectModel.ObservableCollection<DealRoomViewModel>())
            .Where(r => r.SourceRoomCard.Any(c => c.IsChecked) || r.model.cardsList.Any(c => c.IsChecked))
            .Select(r => r.model).ToList();

        /// <summary>
        /// 关闭时: 有选中的房间为确定
        /// </summary>
        public void OnCloseWindow(DealStaffAndRoomView view)
        {
            try
            {
                // Setting DialogResult throws InvalidOperationException when the window was not
                // opened with ShowDialog; the catch lets a window opened with Show close quietly.
                view.DialogResult = this.SelectedRooms.Count > 0;
            }
            catch (System.InvalidOperationException)
            {
                // 不是以对话框打开
            }
        }

        /// <summary>
        /// 服务端的卡列表中没有的卡: 按读到的重建房间的卡 (路径参数为设定项, 不用)
        /// </summary>
        public void FreshASourceRoomCard(string isToGetReservePath, string createTimePath, string setStatePath, string authCodePath,
            out List<BEA01.Models.GroupCards.CardModel> cardList, out System.Collections.ObjectModel.ObservableCollection<DealCardViewModel> sourceRoomCard,
            BEA01.Models.GroupCards.CardModel item, List<BEA01.Models.BEA_GET_CARG_LIST_DataModel> data)
        {
            // Builds one card per data row, in data order, with cardNo from CARD_NO and
            // Rv_is_for_spot copied from item; empty data gives empty lists.
            cardList = data.Select(d => new BEA01.Models.GroupCards.CardModel { cardNo = d.CARD_NO, Rv_is_for_spot = item.Rv_is_for_spot }).ToList();
            sourceRoomCard = new System.Collections.ObjectModel.ObservableCollection<DealCardViewModel>(cardList.Select(c => new DealCardViewModel(null, c)));
        }
    }
}
