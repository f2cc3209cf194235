/*
 * Holds the three child views of the main screen: FoodMainView's constructor assigns a RoomView,
 * an UnDealView and a DealView to RoomCtrl, UnDealCtrl and DealCtrl. Each property is typed as
 * object. Each setter stores the value and then passes the property's name to
 * NotifyPropertyChanged, without comparing it to the old value.
 */
using BN_Base.ViewModels;
using FoodCtrl.ViewModels.Deal;
using FoodCtrl.ViewModels.Room;
using FoodCtrl.ViewModels.UnDeal;

namespace FoodCtrl.ViewModels
{
    /// <summary>
    /// FoodMain ViewModel
    /// 타입명.inc
    /// </summary>
    public class FoodMainViewModel : BaseViewModel
    {
        #region Property
        /// <summary>
        /// 좌석관리 컨트롤
        /// </summary>
        private object roomCtrl;
        public object RoomCtrl
        {
            get
            {
                return this.roomCtrl;
            }

            set
            {
                this.roomCtrl = value;
                // nameof keeps the notified name in step with the property if it is renamed.
                this.NotifyPropertyChanged(nameof(this.RoomCtrl));
            }
        }

        /// <summary>
        /// 미처리변경 컨트롤
        /// </summary>
        private object unDealCtrl;
        public object UnDealCtrl
        {
            get
            {
                return this.unDealCtrl;
            }

            set
            {
                this.unDealCtrl = value;
                // Any assignment notifies, including null or the same view again.
                this.NotifyPropertyChanged(nameof(this.UnDealCtrl));
            }
        }

        /// <summary>
        /// 진행중인 주문내역 컨트롤
        /// </summary>
        private object dealCtrl;
        public object DealCtrl
        {
            get
            {
                return this.dealCtrl;
            }

            set
            {
                this.dealCtrl = value;
                this.NotifyPropertyChanged(nameof(this.DealCtrl));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// 생성자
        /// </summary>
        public FoodMainViewModel()
        {
        }
        #endregion
    }
}
