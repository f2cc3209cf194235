/*
 * Links hand cards to the room's card model, which the parent RoomDetail1ViewModel holds in
 * NyuryoOverAll. Each command gets a hand card RFID, either from the reader or from the selected
 * list item. It sends that RFID with the staff RFID to a hand card API, and a non-null JSON reply
 * replaces NyuryoOverAll with the deserialized model. The bound collections are then rebuilt from
 * that model, and the parent is asked to refresh its hand card label. Nested row view models call
 * back into this parent to delete a card and rebuild the same lists.
 */
using DRAROTRA.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;
using Messages;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

namespace BBA01.ViewModels.RoomDetial1
{
    public partial class AddNewCardViewModel : BaseViewModel, IHandCardExecute,IStaffCardExecute
    {
        /// <summary>
        /// Card detail rows rebuilt from CardDetailDatas after a successful select or unselect
        /// reply; cleared at the start of every touch-add, so it stays empty if the add returns
        /// null.
        /// </summary>
        private ObservableCollection<RoomCardDetailViewModel> _SourceRoomCard;
        /// <summary>
        /// Hand cards listed in the latest reply's HandCardDetailDatas; every successful API path
        /// clears and refills it, so it only mirrors the last reply.
        /// </summary>
        private ObservableCollection<RoomHandCardViewModel> _SourceRoomNewCard;
        /// <summary>
        /// Cards the user selected; entries are appended per select and removed by the row's
        /// delete, and nothing here checks for duplicates, so selecting the same card twice lists
        /// it twice.
        /// </summary>
        private ObservableCollection<RoomHandCardViewModel> _SourceRoomHandCard;
        private string _NewHandCard = null;

        private RoomDetail1ViewModel _roomViewModel;
        private DelegateCommand _OnListenEnterCommand;
        private DelegateCommand _OnClickButtonCommand;
        private DelegateCommand _OnTouchAddCardCommand;
        public ObservableCollection<RoomCardDetailViewModel> SourceRoomCard
        {
            get
            {
                return this._SourceRoomCard;
            }
            set
            {
                this._SourceRoomCard = value;
                RaisePropertyChanged(nameof(this.SourceRoomCard));
            }
        }
        public ObservableCollection<RoomHandCardViewModel> SourceRoomNewCard
        {
            get
            {
                return this._SourceRoomNewCard;
            }
            set
            {
                this._SourceRoomNewCard = value;
                RaisePropertyChanged(nameof(this.SourceRoomNewCard));
            }
        }

        public ObservableCollection<RoomHandCardViewModel> SourceRoomHandCard
        {
            get
            {
                return this._SourceRoomHandCard;
            }
            set
            {
                this._SourceRoomHandCard = value;
                RaisePropertyChanged(nameof(this.SourceRoomHandCard));
            }
        }

        public string NewHandCard
        {
            get
            {
                return this._NewHandCard;
            }
            set
            {
                this._NewHandCard = value;
                RaisePropertyChanged(nameof(this.NewHandCard));
            }
        }


        public RoomDetail1ViewModel roomViewModel
        {
            get
            {
                return this._roomViewModel;
            }
            set
            {
                this._roomViewModel = value;
                RaisePropertyChanged(nameof(this.roomViewModel));
            }
        }
        #region COMMAND
        public DelegateCommand OnListenEnterCommand { get { return _OnListenEnterCommand; } set { _OnListenEnterCommand = value; RaisePropertyChanged("OnListenEnterCommand"); } }
        public DelegateCommand OnClickButtonCommand { get { return _OnClickButtonCommand; } set { _OnClickButtonCommand = value; RaisePropertyChanged("OnClickButtonCommand"); } }
        public DelegateCommand OnTouchAddCardCommand { get { return _OnTouchAddCardCommand; } set { _OnTouchAddCardCommand = value; RaisePropertyChanged("OnTouchAddCardCommand"); } }
        #endregion

        /// <summary>
        /// The parent room view model must be set before any command runs, because every handler
        /// reads and replaces its NyuryoOverAll. The button command runs HandCardSelect, the enter
        /// command runs HandCardUnSelect and the touch command runs TouchAddCard.
        /// </summary>
        public AddNewCardViewModel(RoomDetail1ViewModel roomViewModel)
        {
            this.SourceRoomCard = new ObservableCollection<RoomCardDetailViewModel>();
            this.SourceRoomNewCard = new ObservableCollection<RoomHandCardViewModel>();
            this.SourceRoomHandCard = new ObservableCollection<RoomHandCardViewModel>();
            this.roomViewModel = roomViewModel;
            this.OnClickButtonCommand = new DelegateCommand(HandCardSelect);
            this.OnListenEnterCommand = new DelegateCommand(HandCardUnSelect);
            this.OnTouchAddCardCommand = new DelegateCommand(TouchAddCard);



        }

        /// <summary>
        /// Has no body; calling it changes no state.
        /// </summary>
        public void SetReadCard()
        {
        }
        /// <summary>
        /// Sets the ProcessEnterCommand flag to true and does nothing else.
        /// </summary>
        public void StopReadingCardMode()
        {
            ProcessEnterCommand = true;
        }

        /// <summary>
        /// Reads the RFID from the reader and asks the API to add it under the current staff RFID.
        /// A null reply shows the finished dialog for 30 and returns early, while a JSON reply
        /// becomes the new card model and refills the new-card list.
        /// </summary>
        private async void TouchAddCard(object e)
        {
            string RFID = (string)RfidConverter.Convert(RfidReader.Read());
            //History of previous actions
            var history = this.roomViewModel.NyuryoOverAll;
            // Clears the card detail rows before the request, and nothing in this method refills
            // them, so they stay empty whatever the reply.
            this.SourceRoomCard.Clear();
            var updateResult = await HandCardApi.AddHandCard(new OverAllCardModel()
            {
                HandRfId = RFID,
                StaffRfId = this.roomViewModel.NyuryoOverAll.StaffRfId
            });

            // On a null reply the parent's model is set back to the reference read before the
            // call, and the new-card list keeps its previous rows.
            if(updateResult == null)
            {
                ShowNotifyDialog("Hand Card", "Finished Add Card", 30, 0);
                this.roomViewModel.NyuryoOverAll = history;
                return;
            }

            // The reply replaces the parent's model as a whole, so later handlers send the staff
            // RFID taken from this deserialized object.
            this.roomViewModel.NyuryoOverAll = JsonConvert.DeserializeObject<OverAllCardModel>(updateResult);
            this.SourceRoomNewCard.Clear();
            // A reply without HandCardDetailDatas leaves the new-card list empty after the clear,
            // rather than failing in the loop.
            if (this.roomViewModel.NyuryoOverAll.HandCardDetailDatas != null)
            {
                foreach (var item in this.roomViewModel.NyuryoOverAll.HandCardDetailDatas)
                {
                    RoomHandCardViewModel _RoomCardViewModel = new RoomHandCardViewModel(this)
                    {
                        HandNo = item.HandNo,
                        HandId = item.HandId
                    };
                    this.SourceRoomNewCard.Add(_RoomCardViewModel);
                }
            }
            this.roomViewModel.GetHandCardLabel();
        }

        #region API
        /// <summary>
        /// Takes the selected list item, sends its hand id and staff RFID to the select API, and
        /// rebuilds the card rows and the new-card list from the reply. It also appends the chosen
        /// card to the selected list and switches the parent's buttons to read-only. A null reply
        /// returns silently with all lists unchanged.
        /// </summary>
        private async void HandCardSelect(object e)
        {
            HandCardDetailModel model = SelectedItemHelper.GetSelected<HandCardDetailModel>();
            var apiResult5 = await HandCardApi.SelectHandCard(new OverAllCardModel()
            {
                HandRfId = (model.HandId.Length != 10) ? RfidFormatter.Normalize(RfidFormatter.Trim(RfidPadding.Pad(model.HandId, 10))) : model.HandId,
                StaffRfId = this.roomViewModel.NyuryoOverAll.StaffRfId
            });
            if (apiResult5 == null)
            {
                return;
            }
            this.roomViewModel.NyuryoOverAll = Newtonsoft.Json.JsonConvert.DeserializeObject<OverAllCardModel>(apiResult5);
            this.SourceRoomCard.Clear();
            if (this.roomViewModel.NyuryoOverAll.CardDetailDatas != null)
            {
                foreach (var item in this.roomViewModel.NyuryoOverAll.CardDetailDatas)
                {
                    RoomCardDetailViewModel _RoomCardViewModel = new RoomCardDetailViewModel()
                    {
                        Cost = item.Cost,
                        CreditNo = item.CreditNo,
                        Division = item.Division,
                        HandRFID = item.HandRFID,
                        PoNo = item.PoNo,
                        ProductName = item.ProductName,
                        RackNo = item.RackNo,
                        SRCode = item.SRCode,
                        StaffName = item.StaffName,
                        StaffRFID = item.StaffRFID
                    };
                    this.SourceRoomCard.Add(_RoomCardViewModel);
                }
            }

            // The appended row is built from the selected item, not from the reply, so it keeps
            // the item's HandNo and HandId even if the server lists them differently.
            this.SourceRoomHandCard.Add(new RoomHandCardViewModel(this)
            {
                HandNo = model.HandNo,
                HandId = model.HandId
            });
            this.SourceRoomNewCard.Clear();
            if (this.roomViewModel.NyuryoOverAll.HandCardDetailDatas != null)
            {
                foreach (var item in this.roomViewModel.NyuryoOverAll.HandCardDetailDatas)
                {
                    RoomHandCardViewModel _RoomCardViewModel = new RoomHandCardViewModel(this)
                    {
                        HandNo = item.HandNo,
                        HandId = item.HandId
                    };
                    this.SourceRoomNewCard.Add(_RoomCardViewModel);
                }
            }
            // The selected button is hidden and the read-only button shown only after a successful
            // reply; an early return leaves both as they were.
            this.roomViewModel.BtnSelectedVisibility = Visibility.Hidden;
            this.roomViewModel.BtnReadOnlyVisibility = Visibility.Visible;
            this.roomViewModel.GetHandCardLabel();
        }
        /// <summary>
        /// Reads an RFID from the reader, left-pads it with zeros to ten characters and sends it to
        /// the unselect API. A null reply shows "Hand Card Not Found" and returns; otherwise the
        /// card rows and new-card list are rebuilt as in HandCardSelect, but the selected list is
        /// not touched.
        /// </summary>
        private async void HandCardUnSelect(object e)
        {
            string RFID = (string)RfidConverter.Convert(RfidReader.Read());
            // Each pass prepends one zero, so "12345678" becomes "0012345678". An RFID longer than
            // ten skips the loop.
            if (RFID.Length != 10)
            {
                for (int i = RFID.Length; i < 10; i++)
                {
                    RFID = "0" + RFID;
                }
            }
            var apiResult5 = await HandCardApi.UnselectHandCard(new OverAllCardModel()
            {
                HandRfId = (RFID.Length != 10) ? RfidFormatter.Normalize(RfidFormatter.Trim(RfidPadding.Pad(RFID, 10))) : RFID,
                StaffRfId = this.roomViewModel.NyuryoOverAll.StaffRfId
            });
            if (apiResult5 == null)
            {
                ShowNotifyDialog(Text2.Message, "Hand Card Not Found", 5, 0);
                return;
            }
            this.roomViewModel.NyuryoOverAll = Newtonsoft.Json.JsonConvert.DeserializeObject<OverAllCardModel>(apiResult5);
            this.SourceRoomCard.Clear();
            if (this.roomViewModel.NyuryoOverAll.CardDetailDatas != null)
            {
                foreach (var item in this.roomViewModel.NyuryoOverAll.CardDetailDatas)
                {
                    RoomCardDetailViewModel _RoomCardViewModel = new RoomCardDetailViewModel()
                    {
                        Cost = item.Cost,
                        CreditNo = item.CreditNo,
                        Division = item.Division,
                        HandRFID = item.HandRFID,
                        PoNo = item.PoNo,
                        ProductName = item.ProductName,
                        RackNo = item.RackNo,
                        SRCode = item.SRCode,
                        StaffName = item.StaffName,
                        StaffRFID = item.StaffRFID
                    };
                    this.SourceRoomCard.Add(_RoomCardViewModel);
                }
            }

            ShowNotifyDialog("SUCCESS", "Hand Card not deleted", 2, 0);

            this.SourceRoomNewCard.Clear();
            if (this.roomViewModel.NyuryoOverAll.HandCardDetailDatas != null)
            {
                foreach (var item in this.roomViewModel.NyuryoOverAll.HandCardDetailDatas)
                {
                    RoomHandCardViewModel _RoomCardViewModel = new RoomHandCardViewModel(this)
                    {
                        HandNo = item.HandNo,
                        HandId = item.HandId
                    };
                    this.SourceRoomNewCard.Add(_RoomCardViewModel);
                }
            }
            this.roomViewModel.BtnSelectedVisibility = Visibility.Hidden;
            this.roomViewModel.BtnReadOnlyVisibility = Visibility.Visible;
            this.roomViewModel.GetHandCardLabel();
        }

        /// <summary>
        /// Handles a hand card read only while the parent shows the "AddNewCard" view. It passes
        /// the raw value from the parameters to the parent and runs its add command, and it returns
        /// true whether or not the view matched.
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            if (this.roomViewModel.SelectedViewType == "AddNewCard")
            {
                // Indexing a missing "raw" key throws, and a value that is not a string fails the
                // cast before the parent's command runs.
                this.roomViewModel.ModelHand = (string)parameters["raw"];
                this.roomViewModel.OnAddNyuryocard.Execute(null);
            }
            return true;
        }

        /// <summary>
        /// When a staff card is read outside hand card edit mode, this runs the parent's edit-mode
        /// command and then, after a 500 ms pause, its cancel command. Each command is checked with
        /// CanExecute first.
        /// </summary>
        public async void StaffExecute(string rfid)
        {
            try
            {
                if(!this.roomViewModel.IsHandCardEditMode)
                {
                    if (this.roomViewModel.OnEditCardMode.CanExecute(null))
                        this.roomViewModel.OnEditCardMode.Execute(null);
                    // The pause lets the edit-mode command take effect before cancel runs.
                    await Task.Delay(500);
                    if (this.roomViewModel.OnCancelMode.CanExecute(null))
                        this.roomViewModel.OnCancelMode.Execute(null);
                }
            }
            catch(Exception)
            {
                // If anything in the try block throws, the same edit-then-cancel sequence runs
                // again, without checking the edit-mode flag.
                if (this.roomViewModel.OnEditCardMode.CanExecute(null))
                    this.roomViewModel.OnEditCardMode.Execute(null);
                await Task.Delay(500);
                if (this.roomViewModel.OnCancelMode.CanExecute(null))
                    this.roomViewModel.OnCancelMode.Execute(null);
            }        
        }


        #endregion

        /// <summary>
        /// A row view model for one hand card, holding its number, its id and a delete command. It
        /// keeps a reference to the owning AddNewCardViewModel so that a delete can change that
        /// owner's lists and the parent room's model.
        /// </summary>
        public class RoomHandCardViewModel : BaseViewModel
        {
            private string _HandNo;
            private string _HandId;
            private DelegateCommand _OnclickDelete;
            private AddNewCardViewModel _viewModel;

            public RoomHandCardViewModel(AddNewCardViewModel viewModel)
            {
                this.viewModel = viewModel;
                this.OnClickDeleteCommand = new DelegateCommand(ClickDelete);
            }

            /// <summary>
            /// Asks for confirmation and does nothing unless the answer is Yes. On Yes it sends
            /// this row's HandId with the staff RFID to the delete service and removes this row
            /// from the selected list. The reply replaces the parent room's model, and the new-card
            /// list is rebuilt from it.
            /// </summary>
            private void ClickDelete(object e)
            {
                string mess = "Delete Hand card";
                string message = $"This Hand card {this.HandNo} will be Removed?";
                DialogResult result = Messages.MessageBoxDlg.ShowDialog(message, mess, true);
                if(result == DialogResult.Yes)
                {
                    string RFID = this.HandId;
                    var model = new DRAROTRA.Models.OverAllCardModel();
                    model.HandRfId = RFID;
                    // The staff RFID here comes from the parent's toQCalResult, not from
                    // NyuryoOverAll as in the other handlers.
                    model.StaffRfId = this.viewModel.roomViewModel.toQCalResult.StaffRfID;
                    // The service call is synchronous, so the dialog's thread waits for the reply
                    // before the lists change.
                    var apiResult = HandCardService.DeleteHandCard(model);
                    // Removal happens before the reply is parsed, so the row leaves the selected
                    // list whatever the service returns.
                    this.viewModel.SourceRoomHandCard.Remove(this);
                    this.viewModel.roomViewModel.NyuryoOverAll = JsonConvert.DeserializeObject<DRAROTRA.Models.OverAllCardModel>(apiResult);
                    // The new-card list is cleared only when the reply carries hand card data;
                    // otherwise its old rows stay, unlike the other handlers, which clear it
                    // first.
                    if (this.viewModel.roomViewModel.NyuryoOverAll.HandCardDetailDatas != null)
                    {
                        this.viewModel.SourceRoomNewCard.Clear();
                        foreach (var item in this.viewModel.roomViewModel.NyuryoOverAll.HandCardDetailDatas)
                        {
                            RoomHandCardViewModel _RoomCardViewModel = new RoomHandCardViewModel(this.viewModel)
                            {
                                HandNo = item.HandNo,
                                HandId = item.HandId
                            };
                            this.viewModel.SourceRoomNewCard.Add(_RoomCardViewModel);
                        }
                    }
                    this.viewModel.roomViewModel.GetHandCardLabel();

                }
            }

            public string HandNo
            {
                get{return _HandNo;}
                set{_HandNo = value;RaisePropertyChanged(nameof(HandNo));}
            }

            public string HandId
            {
                get{return _HandId;}
                set{_HandId = value;RaisePropertyChanged(nameof(HandId));}
            }

            public DelegateCommand OnClickDeleteCommand
            {
                get{return _OnclickDelete;}
                set{_OnclickDelete = value;RaisePropertyChanged(nameof(OnClickDeleteCommand));}
            }

            /// <summary>
            /// The owning view model, which the constructor sets before the delete command can run.
            /// </summary>
            public AddNewCardViewModel viewModel
            {
                get{return _viewModel;}
                set{_viewModel = value;RaisePropertyChanged(nameof(viewModel));}
            }



        }
    }
}
