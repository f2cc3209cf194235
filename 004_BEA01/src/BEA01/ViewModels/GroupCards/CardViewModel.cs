/*
 * Wraps one CardModel for a row in a card list: the card number and remark come straight from the
 * model, and the checkbox starts ticked when the card's use status is 0. A click runs a chain of
 * callbacks on the owning view model's own view model. The chain reads a card, clears that card's
 * data on the device, then writes the card back with its type and reports it as cleared. Each step
 * starts only inside the previous step's success callback.
 */
using BEA01.Models.GroupCards;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;

namespace BEA01.ViewModels.GroupCards
{
    public class CardViewModel : BaseViewModel
    {
        private CardModel _model;
        private bool _IsCardNoChecked;
        private string _ClearCard;
        private DelegateCommand _OnClickCardNoCommand;
        private RoomViewModel _viewModel;

        public CardViewModel(RoomViewModel viewModel, CardModel card)
        {
            this.viewModel = viewModel;
            this.model = card;
            // The tick is taken once, here, from CardUseStatus, and later changes to the model do
            // not update it.
            _IsCardNoChecked = card.CardUseStatus == 0;
            //开启按键的指令
            OnClickCardNoCommand = new DelegateCommand(OnClickCardNo);
        }

        //代理
        public RoomViewModel viewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }

        public CardModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string CardNo
        {
            get { return model.CardNo; }
        }

        //备注说明
        public string Remark
        {
            get { return model.Remark; }
        }

        public bool IsCardNoChecked
        {
            get { return _IsCardNoChecked; }
            set { _IsCardNoChecked = value; }
        }

        //注入状态
        public string ClearCard
        {
            get { return _ClearCard; }
            set { _ClearCard = value; }
        }

        public DelegateCommand OnClickCardNoCommand
        {
            get { return _OnClickCardNoCommand; }
            set { _OnClickCardNoCommand = value; }
        }

        /// <summary>
        /// The command parameter is ignored, and the card acted on is the one ReadCard returns, not
        /// this row's CardNo.
        /// </summary>
        private void OnClickCardNo(object d)
        {
            viewModel.viewModel.ReadCard((CardModel i, int e, int a) =>
            {
                // Goes on only when a card was read and the third callback value is 0; in any
                // other case the click ends without a message.
                if (i != null && a == 0)
                {
                    //注入
                    viewModel.viewModel.ClearCardData(viewModel.viewModel.Device, i.CardNo,
                        () =>
                        {
                            viewModel.viewModel.WriteCard(viewModel.viewModel.Device, i.CardNo, (int)i.CardType, viewModel.viewModel.WriteCardCallback);

                            // The report is made after the WriteCard call, in the same callback,
                            // with the number of the card just read.
                            viewModel.viewModel.ReportCardCleared(i.CardNo, () => { }, errMsg => { });
                        },
                    () => {

                    },
                    (ex, err, msg) => {

                    },
                    (pro, total, rate) => {

                    });
                }
            });            
        }
    }
}
