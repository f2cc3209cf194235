/*
 * Shows one room's pending dishes. OrderSourceOrderList holds the dish models, and the click
 * command rebuilds SourceOrderList from them, with one OrderDetailViewModel per dish and this room
 * as its owner. The full room list is read through the UnDealViewModel passed to the constructor.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Collections.ObjectModel;
using FoodCtrl.Dto;
using FoodCtrl.Models;

namespace FoodCtrl.ViewModels.UnDeal
{
    public class RoomOrderViewModel : BaseViewModel
    {
        private string roomNo;
        /// <summary>
        /// These are the displayed detail rows, assigned from outside. They must be set before the
        /// click command runs, because OnClickRoom clears and refills this collection in place.
        /// </summary>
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
            this.OnClickRoomCommand = new DelegateCommand(this.OnClickRoom);
        }

        public void OnClickRoom(object obj)
        {
            //按包间当前的菜品重建明细行
            this.SourceOrderList.Clear();
            // Clearing first keeps the rows matching the current dishes: with three dishes, a
            // second click still gives three rows, not six.
            foreach (var order in this.OrderSourceOrderList)
            {
                this.SourceOrderList.Add(new OrderDetailViewModel(this, order));
            }
        }

        /// <summary>
        /// 包间的未出餐数据
        /// </summary>
        public UnDealOrderRoom ModelOrderInfo { get; set; }

        /// <summary>
        /// 包间的未出餐菜品
        /// </summary>
        public ObservableCollection<UnDealOrderModel> OrderSourceOrderList { get; set; } = new ObservableCollection<UnDealOrderModel>();

        /// <summary>
        /// 全部未出餐的包间
        /// </summary>
        public ObservableCollection<RoomOrderViewModel> SourceRoomOrderList => this.viewModel.SourceRoomOrderList;

        /// <summary>
        /// This is the same command instance as OnClickRoomCommand, so binding either one runs
        /// OnClickRoom.
        /// </summary>
        public DelegateCommand OnClickTableCommand => this.OnClickRoomCommand;

        /// <summary>
        /// 包间的标识 (包间号)
        /// </summary>
        public string Id => this.ModelOrderInfo?.Id;

        /// <summary>
        /// "0" 未出餐
        /// </summary>
        public string State { get; set; } = "0";

        /// <summary>
        /// 菜是否已备齐
        /// </summary>
        public bool IsAllReady { get; set; }
    }
}
