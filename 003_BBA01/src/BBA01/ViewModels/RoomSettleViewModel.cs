/*
 * Holds the bill settlement screen shown in RoomSettleView as a BillOperatorView. It is created
 * either in the constructor or by InitRoomInfo from the room number, room uid, mode and the host's
 * close callback.
 */
using BBA01.Views;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    public class RoomSettleViewModel : BaseViewModel
    {
        /// <summary>
        /// 选中的View 
        /// </summary>
        private BillOperatorView _view = null;

        public BillOperatorView SelectedView
        {
            get { return _view; }
            set { _view = value; }
        }
        /// <summary>
        /// roomno不为空，则为指定结算，为空则为普通结算
        /// roomuid不为空，则为集体结算
        /// </summary>
        /// <param name="view"></param>
        /// <param name="roomNo"></param>
        /// <param name="roomUid"></param>
        /// <param name="mode">0：集体结，1：指定结</param>
        public RoomSettleViewModel(RoomSettleView view, string roomNo, string roomUid = null,int mode =0)
        {
            // Both branches pass identical arguments, so mode reaches BillOperatorView exactly as
            // given.
            if (mode == 0)
                this.SelectedView = new BillOperatorView(roomNo, view.OnCloseFunc, roomUid, mode);
            else
                this.SelectedView = new BillOperatorView(roomNo, view.OnCloseFunc, roomUid, mode);
        }

        public RoomSettleViewModel()
        {
        }

        /// <summary>
        /// 打开房间的结算界面; cardNo: 选定结算的手牌 (结算时提交该手牌)
        /// </summary>
        public void InitRoomInfo(RoomSettleView view, string roomNo, string roomUid = null, int mode = 0, string cardNo = null)
        {
            this.SelectedView = new BillOperatorView(roomNo, view.OnCloseFunc, roomUid, mode);
            // The card number is written into the new view's own view model after construction,
            // and only when one is given. A null cardNo leaves NewHandCard as BillOperatorView set
            // it.
            if (cardNo != null)
                this.SelectedView.viewModel.NewHandCard = cardNo;
            OnPropertyChanged(nameof(SelectedView));
        }
    }
}
