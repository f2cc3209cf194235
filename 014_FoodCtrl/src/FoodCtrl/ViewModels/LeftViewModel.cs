/*
 * Keeps visibility values as text, plus the child view models that LeftView fills in when it
 * creates this object; OnClickHiddingRoomCommand flips IsVisRoom between "Hidden" and "Visible".
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using FoodCtrl.ViewModels.Room;
using FoodCtrl.ViewModels.UnDeal;
using System;

namespace FoodCtrl.ViewModels
{
    /// <summary>
    /// Left ViewModel
    /// 타입명.inc
    /// </summary>
    public class LeftViewModel : BaseViewModel
    {
        #region Property
        /// <summary>
        /// Starts as "Visible"; isVisUnDeal starts null until a caller sets it.
        /// </summary>
        private string isVisRoom = "Visible";
        public string IsVisRoom
        {
            get
            {
                return this.isVisRoom;
            }

            set
            {
                this.isVisRoom = value;
                this.NotifyPropertyChanged(nameof(this.IsVisRoom));
            }
        }

        private string isVisUnDeal;
        public string IsVisUnDeal
        {
            get
            {
                return this.isVisUnDeal;
            }

            set
            {
                this.isVisUnDeal = value;
                this.NotifyPropertyChanged(nameof(this.IsVisUnDeal));
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; LeftView assigns it once in its object
        /// initializer.
        /// </summary>
        public RoomViewModel Room
        {
            get; set;
        }

        public UnDealViewModel UnDeal
        {
            get; set;
        }

        public DelegateCommand OnClickHiddingRoomCommand { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// 생성자
        /// </summary>
        public LeftViewModel()
        {
            // The can-execute check always returns true, so the command is never disabled.
            this.OnClickHiddingRoomCommand = new DelegateCommand(this.OnClickHiddingRoom, o => true);
        }
        #endregion

        private void OnClickHiddingRoom(object o)
        {
            // Exact, case-sensitive match: from "Visible" a click gives "Hidden", and the next
            // click gives "Visible"; any other text also becomes "Hidden". IsVisRoom must not be
            // null here.
            if (this.IsVisRoom.Equals("Hidden"))
            {
                this.IsVisRoom = "Visible";
            }
            else
            {
                this.IsVisRoom = "Hidden";
            }
        }
    }
}
