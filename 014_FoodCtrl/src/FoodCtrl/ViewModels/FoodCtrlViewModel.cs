/*
 * Holds the two child views that FoodCtrlView places in its layout: FoodCtrlView's constructor
 * fills DealCtrl with a DealView and LeftCtrl with a LeftView, and each setter reports the change
 * through NotifyPropertyChanged.
 */
namespace FoodCtrl.ViewModels
{
    using BN_Base.ViewModels;

    /// <summary>
    /// FoodCtrl ViewModel
    /// 타입명.inc
    /// </summary>
    public class FoodCtrlViewModel : BaseViewModel
    {
        #region Property
        private object dealCtrl;
        /// <summary>
        /// 주문내역 컨트롤
        /// </summary>
        public object DealCtrl
        {
            get
            {
                return this.dealCtrl;
            }

            set
            {
                this.dealCtrl = value;
                // The field is stored before notifying, so a listener reading DealCtrl during the
                // notification gets the new view.
                this.NotifyPropertyChanged(nameof(this.DealCtrl));
            }
        }

        private object leftCtrl;
        public object LeftCtrl
        {
            get
            {
                return this.leftCtrl;
            }

            set
            {
                this.leftCtrl = value;
                // Every set notifies, even when the same object is assigned again.
                this.NotifyPropertyChanged(nameof(this.LeftCtrl));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// 생성자
        /// </summary>
        public FoodCtrlViewModel()
        {
        }
        #endregion
    }
}
