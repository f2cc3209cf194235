/*
 * Wraps one HandCardModel for binding and turns its raw fields into display strings: a
 * three-character number, a colour, a shifted entry time and the total bet. It keeps the owning
 * HandCardViewModel so that OnSelectCardNoCommand can pass the card's CardId back to it. Assigning
 * a new model calls StateChanged.
 */
using DRAROTRA.Models;
using DRAROTRA.Utils;
using BN_Base.Commands;
using BN_Base.ViewModels;


namespace DRAROTRA.ViewModels
{
    public class HandCardDetailViewModel : BaseViewModel
    {
        #region Property
        private HandCardModel _handCardDetailModel;

        public HandCardModel handCardDetailModel
        {
            get
            {
                return this._handCardDetailModel;
            }
            set
            {
                this._handCardDetailModel = value;
                this.StateChanged();
            }
        }

        /// <summary>
        /// 手牌编号
        /// </summary>
        public string HandNo
        {
            get
            {
                // Takes the first three characters of CardId. A CardId shorter than three
                // characters makes Substring throw.
                return this.handCardDetailModel.CardId.Substring(0, 3);
            }
        }

        /// <summary>
        /// 牌背颜色
        /// </summary>
        public string HandCardColor
        {
            get
            {
                // Only "red" is replaced, by "brown". Any other value, including null, passes
                // through unchanged.
                return this.handCardDetailModel.CardColor == "red" ? "brown" : this.handCardDetailModel.CardColor;
            }
        }

        /// <summary>
        /// 入局时间
        /// </summary>
        public string HandCardInTime
        {
            get
            {
                // InTime is read as milliseconds and shifted by eight hours (3600 * 8 * 1000 =
                // 28,800,000 ms) before formatting, so an InTime of 0 is formatted from 28800000.
                long milliseconds = this.handCardDetailModel.InTime.ToLong() + 3600 * 8 * 1000;
                return FuncUtils.GetDateTimeByLong(milliseconds.ToString());
            }
        }

        /// <summary>
        /// 手牌总投注
        /// </summary>
        public string HandCardBillMoney
        {
            get
            {
                return this.handCardDetailModel.TotalAmount.ToString();
            }
        }

        public DelegateCommand OnSelectCardNoCommand { get; set; }

        public HandCardViewModel vm {get;set;}

        #endregion

        #region Constructors
        public HandCardDetailViewModel(HandCardViewModel vm, HandCardModel model)
        {
            this.vm = vm;
            this.handCardDetailModel = model;
             

            this.OnSelectCardNoCommand = new DelegateCommand((o) => {
                // Because vm is already typed HandCardViewModel, this test only filters out null.
                if (this.vm is HandCardViewModel)
                {
                    ((HandCardViewModel)this.vm).OnHandCardNoChecked(this.handCardDetailModel.CardId);
                }
            }, (o) => true);
        }
        #endregion
    }
}
