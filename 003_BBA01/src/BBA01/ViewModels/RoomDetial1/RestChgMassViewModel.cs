/*
 * Drives a screen that gathers a chain of linked hand cards for a room and, once a staff card
 * allows it, posts them with PostRestToMass and prints guest labels. The constructor either
 * restores rows cached in Common.RestToMassHandCards or arms the hand card reader. Each hand card
 * scan arrives in Execute, which walks backward through the chain with ReadMasterPreRest and fills
 * SourceRestToMassHand in descending RestToMassId order. A staff card scan arrives in
 * StaffExecute, which checks permission, posts, walks the chain again from the room's barcode to
 * collect guests for printing, then reinitializes the room view model. IsShowHandList doubles as a
 * mode flag: "collpased" marks the ten placeholder rows, in which Execute treats a scan as a
 * checkout confirmation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BBA01.Models.RoomDetail1;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;

namespace BBA01.ViewModels.RoomDetial1
{
    public partial class RestChgMassViewModel : BaseViewModel, IHandCardExecute, IStaffCardExecute
    {
        /// <summary>
        /// Rows bound to the view; null means no chain is loaded, and StaffExecute then fills it
        /// with placeholder rows before going on.
        /// </summary>
        private ObservableCollection<RestToMassViewModel> _SourceRestToMassHand;

        public ObservableCollection<RestToMassViewModel> SourceRestToMassHand
        {
            get
            {
                return _SourceRestToMassHand;
            }
            set
            {
                // Setters in this class raise PropertyChanged only when the value actually
                // differs, so assigning the same reference or string again causes no view refresh.
                if (_SourceRestToMassHand != value)
                {
                    _SourceRestToMassHand = value;
                    OnPropertyChanged(nameof(SourceRestToMassHand));
                }
            }
        }

        private string _NewHandCard;

        public string NewHandCard
        {
            get
            {
                return _NewHandCard;
            }
            set
            {
                if (_NewHandCard != value)
                {
                    _NewHandCard = value;
                    OnPropertyChanged(nameof(NewHandCard));
                }
            }
        }

        /// <summary>
        /// Starts true, so the button is enabled when the screen opens.
        /// </summary>
        private  bool _IsEnableClick = true;
        public  bool IsEnableClick
        {
            get
            {
                return _IsEnableClick;
            }
            set
            {
                if (_IsEnableClick != value)
                {
                    _IsEnableClick = value;
                    OnPropertyChanged(nameof(IsEnableClick));
                }
            }
        }

        /// <summary>
        /// Copied from Common.SurchargeMaster once, in the constructor; later changes to the master
        /// are not picked up by this instance.
        /// </summary>
        private int _DefaultOpenHours;
        public int DefaultOpenHours
        {
            get
            {
                return _DefaultOpenHours;
            }
            set
            {
                if (_DefaultOpenHours != value)
                {
                    _DefaultOpenHours = value;
                    OnPropertyChanged(nameof(DefaultOpenHours));
                }
            }
        }

        // 画面の入力内容を他の画面と共有する場合に使用
        private RoomDetail1ViewModel _roomViewModel;
        /// <summary>
        /// Supplies the room id, the check-in time used to reject cards, the starting barcodes for
        /// the staff walk, and is reinitialized after staff processing.
        /// </summary>
        public RoomDetail1ViewModel roomViewModel
        {
            get
            {
                return _roomViewModel;
            }
            set
            {
                if (_roomViewModel != value)
                {
                    _roomViewModel = value;
                    OnPropertyChanged(nameof(roomViewModel));
                }
            }
        }

        /// <summary>
        /// Null in normal mode; InitRestToMassCards sets the literal "collpased" and Execute
        /// compares against that exact spelling, so both must change together.
        /// </summary>
        private string _IsShowHandList;
        public string IsShowHandList
        {
            get
            {
                return _IsShowHandList;
            }
            set
            {
                if (_IsShowHandList != value)
                {
                    _IsShowHandList = value;
                    OnPropertyChanged(nameof(IsShowHandList));
                }

            }
        }

        /// <summary>
        /// Each command forwards its parameter to the matching private handler wired in the
        /// constructor; the Enter handler does nothing.
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get; set; }
        public DelegateCommand OnClickButtonCommand { get; set; }
        public DelegateCommand OnClickSubCommand { get; set; }
        public DelegateCommand OnClickPlusCommand { get; set; }
        public DelegateCommand OnTouchAddCardCommand { get; set; }

        public RestChgMassViewModel(RoomDetail1ViewModel roomViewModel)
        {
            // The shared cache is stamped with this room's id first; a null cached list means
            // there is nothing to restore, so the reader is armed instead.
            Common.RestToMassHandCards.RoomId = roomViewModel.RoomId;
            if (Common.RestToMassHandCards.SourceRestToMassHand == null)
            {
                SetReadCard();
            }
            else
            {
                // The cached rows are copied into a new collection, so adding or removing rows
                // here does not alter the cached list.
                SourceRestToMassHand = new ObservableCollection<RestToMassViewModel>(Common.RestToMassHandCards.SourceRestToMassHand);
            }

            // Starts in normal mode, so Execute expects a section 2 card until InitRestToMassCards
            // switches to placeholder mode.
            this.IsShowHandList = null;
            this.roomViewModel = roomViewModel;
            OnListenEnterCommand = new DelegateCommand((e) => OnEnterCommandCalled(e));
            OnClickButtonCommand = new DelegateCommand((e) => OnClickButtonCommandCalled(e));
            OnClickSubCommand = new DelegateCommand((e) => OnClickSubCommandCalled(e));
            OnClickPlusCommand = new DelegateCommand((e) => OnClickPlusCommandCalled(e));
            OnTouchAddCardCommand = new DelegateCommand((e) => OnTouchAddCardCommandCalled(e));

            #region Set Default Value
            int DefaultValue = Common.SurchargeMaster.DefaultOpenHours;
            this.DefaultOpenHours = DefaultValue;
            #endregion
        }

        /// <summary>
        /// ハンドカードセット
        /// </summary>
        public void SetReadCard()
        {
            // Arms the reader for A_TOUCH cards under the RestMassCheckOut operation; the
            // constructor and the denied-permission path in StaffExecute both call this.
            this._CardReadComponent.SetReadCard(CardType.A_TOUCH, (ushort)OperationType.RestMassCheckOut);
        }

        /// <summary>
        /// ハンドカード・スタッフカードリーダーの用途終了
        /// </summary>
        public void StopReadingCardMode()
        {
            _CardReadComponent.StopReadingCardMode();
        }

        private void OnEnterCommandCalled(object e)
        {

        }

        private async void OnClickButtonCommandCalled(object e)
        {
            // The result of writing the hand card is not inspected here.
            await WriteHandCard();
        }

        private void OnClickSubCommandCalled(object e)
        {
            var number = 0;
            string index = e.ToString();

            if (index != null && index != "")
            {

                // The parameter carries the row index as text; an empty string falls back to row 0
                // and non-numeric text makes Int32.Parse throw. For example "2" decrements
                // HourDays of the third row, then CheckHoursOutOfRange receives 2.
                number = Int32.Parse(index);
            }
            SourceRestToMassHand[number].HourDays--;
            CheckHoursOutOfRange(number);
        }

        private void OnClickPlusCommandCalled(object e)
        {
            var number = 0;
            string index = e.ToString();

            if (index != null && index != "")
            {
                number = Int32.Parse(index);
            }
            // Same index parsing as the minus handler, incrementing instead, followed by the same
            // range check.
            SourceRestToMassHand[number].HourDays++;
            CheckHoursOutOfRange(number);
        }

        private async void OnTouchAddCardCommandCalled(object e)
        {
            // Reads a card under the reset-and-regenerate operation id rather than the
            // RestMassCheckOut id used by SetReadCard.
            await CardRead((ushort)BN_Utils.Constants.Common.OperationId.RESET_MASS_CARD_AND_GENERATE_AGAIN);
        }

        /// <summary>
        /// Initialization Rest To mass cards
        /// </summary>
        public void InitRestToMassCards()
        {
            ObservableCollection<RestToMassViewModel> emptyRestToMassHand = new ObservableCollection<RestToMassViewModel>();
            // Counts down so the placeholder ids run 10 to 1, the same descending order Execute
            // gives real rows; no placeholder gets a BarCode.
            for (int i = 10; i > 0; i--)
            {
                RestToMassViewModel item = new RestToMassViewModel
                {
                    Available = false,
                    RestToMassId = (ulong)i,
                };
                emptyRestToMassHand.Add(item);
            }

            SourceRestToMassHand = emptyRestToMassHand;

            // Switches Execute into checkout-confirmation mode for the next hand card scan.
            this.IsShowHandList = "collpased";
        }

        public bool Execute(Dictionary<string, object> parameters)
        {
            // Card text is upper-cased before lookup, so scans differing only in letter case
            // resolve to the same record.
            var barcode = ((string)parameters["handCard"]).ToUpper();
            var model = ReadMasterRestFromHandCardValues(barcode);

            // In placeholder mode only a section 3 card is accepted; answering with the left
            // button clears both the cached and the displayed list and reports success.
            if (this.IsShowHandList == "collpased")
            {
                if (model.SectionId != 3)
                {
                    MessageBoxDlgView.Show(Resources.DialogMessage.E20483);
                    return false;
                }
                else
                {
                    if (MessageBoxDlgView.Show(
                            Resources.DialogMessage.QCHECKOUT,
                            this.m_LocalizedResources[nameof(Resources.Dialog.Common_Text_YesText)].ToString(),
                            this.m_LocalizedResources[nameof(Resources.Dialog.Common_Text_NoText)].ToString(),
                    System.Windows.Media.Brushes.OrangeRed) == DialogBoxResult.LEFT)
                    {
                        // Clearing the cache too makes the next constructor call arm the reader
                        // instead of restoring rows.
                        Common.RestToMassHandCards.SourceRestToMassHand = null;
                        SourceRestToMassHand = null;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Normal mode accepts only a section 2 card whose checkout time is not earlier
                // than the room's check-in time.
                if (model.SectionId != 2)
                {
                    MessageBoxDlgView.Show(Resources.DialogMessage.E20483);
                    return false;
                }
                else
                {
                    if (model.CheckOutDatetime < this.roomViewModel.Room.CheckinDatetime)
                    {
                        MessageBoxDlgView.Show(Resources.DialogMessage.W20474, null, System.Windows.Media.Brushes.OrangeRed, false);
                        return false;
                    }
                    else
                    {
                        // The list is emptied before the walk, so a rejection inside the loop
                        // leaves it empty rather than restoring the previous rows.
                        SourceRestToMassHand = null;
                        SourceRestToMassHand = new ObservableCollection<RestToMassViewModel>();
                        List<RestToMassViewModel> res = new List<RestToMassViewModel>();
                        string currentBarcode = "";

                        // Walks from the scanned card toward earlier ones: each step reads the
                        // card, stops at a missing card or one outside section 2, and rejects the
                        // whole scan if any card checked out before the room's check-in.
                        while (true)
                        {
                            HandCardDetailModel handCardModel = ReadHandCardValues(barcode);
                            if (handCardModel == null)
                            {
                                break;
                            }
                            if (handCardModel.CheckOutDatetime < this.roomViewModel.Room.CheckinDatetime)
                            {
                                MessageBoxDlgView.Show(Resources.DialogMessage.W20474, null, System.Windows.Media.Brushes.OrangeRed, false);
                                return false;
                            }

                            if (handCardModel.SectionId != 2)
                            {
                                break;
                            }

                            res.Add(new RestToMassViewModel
                            {
                                RestToMassId = (ulong)handCardModel.RestToMassId,
                                BarCode = handCardModel.BarCode,
                                Available = false
                            });

                            // A local copy makes the background read capture this step's barcode,
                            // not the value barcode holds after ReadMasterPreRest reassigns it;
                            // the task is not awaited.
                            var readBarcode = barcode;
                            Task.Run(() => { ReadHandCardValues(readBarcode, 1); });
                            barcode = ReadMasterPreRest(barcode);
                            if (barcode == null)
                            {
                                break;
                            }

                            // Stops when ReadMasterPreRest returns the barcode it returned on the
                            // previous step, so a card naming itself as its predecessor does not
                            // loop forever.
                            if (currentBarcode == barcode)
                            {
                                break;
                            }

                            currentBarcode = barcode;
                        }

                        // Rows are displayed by RestToMassId descending regardless of walk order;
                        // ids gathered as 2, 5, 4 display as 5, 4, 2.
                        res = res.OrderByDescending(x => x.RestToMassId).ToList();
                        foreach (var item in res)
                        {
                            SourceRestToMassHand.Add(item);
                        }
                    }
                    // Success is reported even when no card qualified and the list stays empty.
                    return true;
                }
            }
        }

        /// <summary>
        /// Staff Card Processing
        /// </summary>
        /// <param name="rfid"></param>
        public void StaffExecute(string rfid)
        {
            // A staff card with no list loaded sets up placeholder rows, which also puts Execute
            // into checkout-confirmation mode.
            if (SourceRestToMassHand == null)
            {
                InitRestToMassCards();
            }

            using (var transaction = new BN_Utils.Utils.OriginBNTransaction())
            {
                transaction.BeginTransaction();
                var param = new
                {
                    SiteId = MWork.Config.SiteId,
                    StaffRfid = rfid,
                    OperationId = (int)OperationType.RestMassCheckOut
                };
                var accessLevel = transaction.Connection.QuerySingleOrDefault<BCA01.Models.StaffCardAuthority>(CommonSqls.SELECT_STAFF_OPERATION_AUTHORITY, param);
                // Denied when no authority row exists for this site, card and operation, when it
                // is not permitted, or when its minimum level exceeds the access level of
                // Common.ActivedStaff; the reader is then stopped and re-armed for another scan.
                if (accessLevel == null
                    || accessLevel.PermitFlag == 0
                    || accessLevel.MinAccessLevel > Common.ActivedStaff.StaffCardAuthority.AccessLevel)
                {
                    MessageBoxDlgView.Show(Resources.DialogMessage.E20101, null, System.Windows.Media.Brushes.OrangeRed, false);
                    StopReadingCardMode();
                    SetReadCard();
                    return;
                }
                else
                {
                    // 列出的手牌转为钟点
                    string error = PostRestToMass();
                    // A non-null string from PostRestToMass is an error message; returning here
                    // skips printing, room reinitialization and stopping the reader.
                    if (error != null)
                    {
                        MessageBoxDlgView.Show(error);
                        return;
                    }

                    string restToMassBarcode;
                    // Tab section 2 starts the walk from the room's barcode, any other tab from
                    // the room progress barcode.
                    if (roomViewModel.TabSectionId == 2)
                    {
                        restToMassBarcode = roomViewModel.Room.BarCode;
                    }
                    else
                    {
                        restToMassBarcode = roomViewModel.RoomProgress.BarCode;
                    }

                    var model = ReadHandCardValues(restToMassBarcode);
                    var printLists = new List<GuestViewModel>();
                    var index = 1;
                    var last = true;
                    var status = 0;
                    var rfidLists = new List<string>();
                    GuestViewModel guest = null;
                    // Walks the chain backward from the starting card, adding a print entry for
                    // each section 3 card, each card's guest RFID, and each next barcode,
                    // including the null that ends the chain.
                    while (true)
                    {
                        // The walk stops at once with a message when inProcessing is set, but
                        // entries gathered so far are still printed.
                        if (inProcessing)
                        {
                            MessageBox.Show("Currently processing another queue. Please wait a moment and retry.");
                            break;
                        }
                        if (model.SectionId == 3)
                        {
                            guest = new GuestViewModel();
                            guest.MemberNo = model.MemberNo;
                            guest.GuestNameKanji = model.GuestNameKanji;
                            guest.GuestNameKana = model.GuestNameKana;
                            guest.CheckinBarCode = model.BarCode;
                            guest.AttentionFlag = (int)model.AttentionFlag;
                            guest.AssignedNo = model.AssignedNo;
                            guest.LabelOutput = 1;
                            // last is true only on the first pass, so an entry from the starting
                            // card is flagged Last; the most recently created entry is flagged
                            // again when the walk ends.
                            guest.Last = last;

                            printLists.Add(guest);
                            status = 1;
                        }

                        rfidLists.Add(model.GuestRfid);
                        last = false;
                        model = null;
                        var barcode = restToMassBarcode = ReadMasterPreRest(restToMassBarcode);
                        if (barcode != null)
                        {
                            model = ReadHandCardValues(barcode);
                        }
                        rfidLists.Add(barcode);

                        // End of chain: the latest guest entry is flagged and EstRestToMassDatas
                        // runs over the displayed rows.
                        if (model == null)
                        {
                            if (guest != null)
                            {
                                guest.Last = true;
                            }
                            EstRestToMassDatas();
                            break;
                        }
                        // 例外処理:印刷可再取得しているときは、ループの上限を固定する
                        if(index > 99)
                        {
                            if (guest != null)
                            {
                                guest.Last = true;
                            }
                            Task.Run(() =>
                            {
                                ProccessingMass(rfidLists);
                            });
                            break;
                        }
                        index++;
                    }

                    // 印刷処理
                    PrintReport(printLists);
                }
            }

            // Reached after a completed or capped walk and after an inProcessing stop, but not
            // after a denial or a posting error.
            roomViewModel.Initialize();
            StopReadingCardMode();
        }

        private void EstRestToMassDatas()
        {
            // Each row gets its own transaction, and every plan row returned for its barcode is
            // passed to AssignRestToMassHandCard in query order; placeholder rows carry no
            // BarCode.
            foreach (var item in SourceRestToMassHand)
            {
                string barcode = item.BarCode;
                using (var transaction = new BN_Utils.Utils.OriginBNTransaction())
                {
                    transaction.BeginTransaction();
                    IList<HandCardDetailModel> restToMassHandcard = transaction.Connection.Query<HandCardDetailModel>(CommonSqls.SELECT_PLANS_REST, new { barCode = barcode }).ToList();
                    if (restToMassHandcard.Count > 0)
                    {
                        HandCardDetailModel model = null;
                        for (var i = 0; i < restToMassHandcard.Count; i++)
                        {
                            model = restToMassHandcard[i];
                            AssignRestToMassHandCard(barcode, model);
                        }
                    }
                }
            }
        }

        private void OnLoadedCalled()
        {
        }
    }
}
