/*
 * View model for returning part of one order line. The card, room, item, area and staff fields
 * describe that line, and ChargeBackNum is the quantity being returned, with Num as its upper
 * limit. The constructor builds three commands that route button clicks to private handlers: two
 * step ChargeBackNum down or up by one, and the third checks it before submit. The property
 * setters here only store values and call nothing else.
 */
using System;

using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BCA01.Models
{
    public class ChargeBackOrderModel : BaseViewModel
    {
        #region - 隱私變數 -

        // from HandCard
        private string _cardNo = null;
        public string CardNo { get => this._cardNo; set => this._cardNo = value; }


        private string _roomNo = null;
        public string RoomNo { get => this._roomNo; set => this._roomNo = value; }

        private string _itemName = null;
        public string ItemName { get => this._itemName; set => this._itemName = value; }

        private double _num = 0;
        /// <summary>
        /// Ordered quantity: the ceiling OnClickPlus stops at, and Submit refuses to proceed when
        /// it is zero or less.
        /// </summary>
        public double Num { get => this._num; set => this._num = value; }

        private string _areaName = null;
        public string AreaName { get => this._areaName; set => this._areaName = value; }

        private string _itemStaff = null;
        public string ItemStaff { get => this._itemStaff; set => this._itemStaff = value; }

        private string _itemWorker = null;
        public string ItemWorker { get => this._itemWorker; set => this._itemWorker = value; }


        // data
        private double _chargeBackNum = 0;
        /// <summary>
        /// Starts at 0 and moves in steps of 1 through the sub and plus handlers, which keep it
        /// between 0 and Num; the setter itself does no clamping.
        /// </summary>
        public double ChargeBackNum { get => this._chargeBackNum; set => this._chargeBackNum = value; }

        private string _cardId = null;
        public string CardId { get => this._cardId; set => this._cardId = value; }

        private string _orderId = null;
        public string OrderId { get => this._orderId; set => this._orderId = value; }

        private string _itemId = null;
        public string ItemId { get => this._itemId; set => this._itemId = value; }

        private string _areaId = null;
        public string AreaId { get => this._areaId; set => this._areaId = value; }

        private double _price = 0;
        public double Price { get => this._price; set => this._price = value; }

        private string _roomUid = null;
        public string RoomUid { get => this._roomUid; set => this._roomUid = value; }

        private string _roomId = null;
        public string RoomId { get => this._roomId; set => this._roomId = value; }

        #endregion

        #region - 屬性、事件 -

        /// <summary>
        /// Starts true, and OnClickSubmit sets it true again; no code in this class sets it false.
        /// </summary>
        private bool _isShowProgress = true;
        public bool IsShowProgress { get => this._isShowProgress; set => this._isShowProgress = value; }

        private Object _progressDialog = null;
        public Object ProgressDialog { get => this._progressDialog; set => this._progressDialog = value; }


        private DelegateCommand _onClickSubCommand;
        public DelegateCommand OnClickSubCommand { get => this._onClickSubCommand; set => this._onClickSubCommand = value; }

        private DelegateCommand _onClickPlusCommand;
        public DelegateCommand OnClickPlusCommand { get => this._onClickPlusCommand; set => this._onClickPlusCommand = value; }

        private DelegateCommand _onClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand { get => this._onClickSubmitCommand; set => this._onClickSubmitCommand = value; }

        #endregion

        #region Constructors

        /// <summary>
        /// The action goes to BaseViewModel; each command's can-execute predicate returns true, so
        /// the buttons are always enabled and the handlers do their own checks.
        /// </summary>
        public ChargeBackOrderModel(Action<Object> action) : base(action)
        {
            this.OnClickSubCommand = new DelegateCommand(this.OnClickSub, (o) => true);
            this.OnClickPlusCommand = new DelegateCommand(this.OnClickPlus, (o) => true);
            this.OnClickSubmitCommand = new DelegateCommand(this.OnClickSubmit, (o) => true);
        }

        #endregion

        #region Methods

        private void OnClickSub(Object OBJ)
        {
            // At zero the click is ignored, so this command cannot make the count negative; e.g.
            // count 0 stays 0.
            if(this.ChargeBackNum <= 0)
            {
                return;
            }

            --this.ChargeBackNum;
        }

        private void OnClickPlus(Object OBJ)
        {
            // Stops at the ordered amount; e.g. with Num 3, clicks move the count 0→1→2→3, and
            // further clicks leave it at 3.
            if (this.ChargeBackNum >= this.Num)
            {
                return;
            }
            ++this.ChargeBackNum;
        }

        private void OnClickSubmit(Object OBJ)
        {
            // Submitting nothing is ignored, leaving IsShowProgress untouched.
            if(this.ChargeBackNum <= 0)
            {
                return;
            }
            if (this.Num <= 0)
            {
                return;
            }

            this.IsShowProgress = true;
        }

        #endregion
    }
}
