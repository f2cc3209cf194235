/*
 * Holds the consumption screen shown inside RoomConsumeView: a BCA01MainView built from the hand
 * card and guest room numbers, which is handed the host view's close callback.
 */
using BBA01.Views;
using BCA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    public class RoomConsumeViewModel : BaseViewModel
    {
        /// <summary>
        /// 选中的View 
        /// </summary>
        private BCA01MainView _view = null ;

        public BCA01MainView SelectedView
        {
            get { return _view; }
            set { _view = value; }
        }
        public RoomConsumeViewModel(RoomConsumeView view, string cardNo, string kfRoomNo) {
            // Passes null for the room number; InitRoomInfo is the path that supplies one.
            this.SelectedView = new BCA01MainView(null, view.OnCloseFunc, kfRoomNo, cardNo);
        }

        public RoomConsumeViewModel()
        {
        }

        /// <summary>
        /// 打开房间 (roomNo) 的消费界面: 手牌 cardNo, 客房 kfRoomNo
        /// </summary>
        public void InitRoomInfo(string cardNo, string kfRoomNo, string roomNo, RoomConsumeView view)
        {
            this.SelectedView = new BCA01MainView(roomNo, view.OnCloseFunc, kfRoomNo, cardNo);
            // Raised so that a bound host swaps in the newly built view.
            OnPropertyChanged(nameof(SelectedView));
        }
    }
}
