/*
 * Holds one room's group of pending orders: its room number, a serve time and the per-order view
 * models, all filled in by DealViewModel after construction.
 */
using System.Collections.ObjectModel;
using BN_Base.ViewModels;
using FoodCtrl.Models;

namespace FoodCtrl.ViewModels.Deal
{
    public class RoomDealOrderViewModel : BaseViewModel
    {
        private string roomNo;

        public string RoomNo
        {
            get { return roomNo; }
            set { roomNo = value; RaisePropertyChanged(); }
        }

        private string _serveTime;

        public string ServeTime
        {
            get { return _serveTime; }
            set { _serveTime = value; RaisePropertyChanged(); }
        }
        private ObservableCollection<OrderDetailViewModel> _sourceOrderList;

        public ObservableCollection<OrderDetailViewModel> SourceOrderList
        {
            get { return _sourceOrderList; }
            set { _sourceOrderList = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// Leaves SourceOrderList null; the caller assigns a collection before adding orders.
        /// </summary>
        public RoomDealOrderViewModel()
        {
        }
    }
}
