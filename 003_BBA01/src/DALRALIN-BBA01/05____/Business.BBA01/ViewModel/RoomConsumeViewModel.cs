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
            this.SelectedView = new BCA01MainView(cardNo, view.OnCloseFunc, kfRoomNo);
        }

        public RoomConsumeViewModel()
        {
        }

        /// <summary>
        /// 按卡号打开消费界面
        /// </summary>
        public void InitRoomInfo(string cardNo, RoomConsumeView view)
        {
            this.InitRoomInfo(cardNo, null, view);
        }

        /// <summary>
        /// 按卡号 (客房: 房号) 打开消费界面
        /// </summary>
        public void InitRoomInfo(string cardNo, string kfRoomNo, RoomConsumeView view)
        {
            this.SelectedView = new BCA01MainView(cardNo, view.OnCloseFunc, kfRoomNo);
            OnPropertyChanged(nameof(SelectedView));
        }
    }
}
