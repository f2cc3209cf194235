/*
 * Holds the undealt calls for one room number. OnClickRoom rebuilds SourceCallList from the owning
 * UnDealViewModel's model.UnDealCallList, wrapping each matching call in a CallDetailViewModel
 * that points back to this room. Because the wrappers reuse the same model objects, ticks made
 * before a rebuild carry over.
 */
using FoodCtrl.Classes;
using BN_Base.Commands;
using BN_Base.ViewModels;
using FoodCtrl.ViewModels;
using System.Collections.ObjectModel;
using FoodCtrl.Models;

namespace FoodCtrl.ViewModels.UnDeal
{
    public class RoomCallViewModel : BaseViewModel
    {
        #region ----------------<全局变量>----------------

        private string roomNo;
        public string RoomNo
        {
            get { return roomNo; }
            set { roomNo = value; }
        }

        /// <summary>
        /// Must be assigned from outside before OnClickRoom runs, since OnClickRoom clears it but
        /// never creates it; CallDetailViewModel.OnClickFinish also removes finished calls from it.
        /// </summary>
        private ObservableCollection<CallDetailViewModel> callSourceCallList;
        public ObservableCollection<CallDetailViewModel> SourceCallList
        {
            get { return callSourceCallList; }
            set { callSourceCallList = value; }
        }

        public DelegateCommand OnClickRoomCommand
        {
            get;
            set;
        }

        public UnDealViewModel viewModel
        {
            get;
            set;
        }

        /// <summary>
        /// 包间的标识 (包间号)
        /// </summary>
        public string Id => this.RoomNo;

        #endregion

        #region ----------------<构造>----------------

        public RoomCallViewModel(UnDealViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.OnClickRoomCommand = new DelegateCommand(this.OnClickRoom);
        }


        #endregion
        #region ----------------<函数>----------------
        #region[选择桌号]
        /// <summary>
        /// With a null parameter nothing happens. Otherwise the list is cleared first so repeated
        /// clicks do not add duplicates, then refilled in UnDealCallList order with calls whose
        /// RoomNumber equals RoomNo.
        /// </summary>
        public void OnClickRoom(object obj)
        {
            if (obj == null)
                return;
            this.SourceCallList.Clear();

            this.viewModel.model.UnDealCallList.ForEach(lp =>
            {
                if (lp.RoomNumber == this.RoomNo)
                {
                    this.SourceCallList.Add(new CallDetailViewModel(this, lp));
                }
            });
        }
        #endregion
        #endregion

    }
}
