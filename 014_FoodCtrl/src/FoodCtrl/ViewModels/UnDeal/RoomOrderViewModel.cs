using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Collections.ObjectModel;

namespace FoodCtrl.ViewModels.UnDeal
{
    public class RoomOrderViewModel : BaseViewModel
    {
        private string roomNo;
        private ObservableCollection<OrderDetailViewModel> sourceOrderList;
        private DelegateCommand onClickRoomCmd;
        private UnDealViewModel parentViewModel;

        public string RoomNo { get => roomNo; set => roomNo = value; }
        public ObservableCollection<OrderDetailViewModel> SourceOrderList { get => sourceOrderList; set => sourceOrderList = value; }
        public DelegateCommand OnClickRoomCommand { get => onClickRoomCmd; set => onClickRoomCmd = value; }
        public UnDealViewModel viewModel { get => parentViewModel; set => parentViewModel = value; }

        public RoomOrderViewModel(UnDealViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public void OnClickRoom(object obj)
        {
        }
    }
}
