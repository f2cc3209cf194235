/*
 * Drives opening a room from a hand card, reading and writing all of its state on the parent
 * OpenRoom2ViewModel. SetReadCard sorts the current hand card number into one of four card slots
 * and loads the default hours. The minus and plus commands change those hours. OnOpenRoomFunc
 * checks the manage card's status and area, then opens a check-info dialog, either directly for a
 * time card or after a locker-and-coin step. It then resets the parent's flags according to the
 * dialog's result. StaffExecute passes a staff card's rfid, with the time card number, to a
 * manage-confirm dialog.
 */
using DRAROTRA.Dto;
using System.Collections.Generic;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Views;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;
using MessageBoxDlg;
using BN_Utils.Utils;
using System.Windows;
using MaterialDesignThemes.Wpf;
using BBA01.Models.WS_Models;
using BBA01.Comm;

namespace BBA01.ViewModels.OpenRoom2
{
    public class MassRoomViewModel : BaseViewModel, IHandCardExecute, IStaffCardExecute
    {
        /// <summary>
        /// Backing field for the hours of the opening. SetReadCard loads it from CommonSrv, the
        /// commands change it, and it is passed to both follow-up view models.
        /// </summary>
        private int _DefaultOpenHours;
        public int DefaultOpenHours
        {
            get => _DefaultOpenHours;
            set
            {
                _DefaultOpenHours = value;
            }
        }
        /// <summary>
        /// Shared parent state: card numbers, existence flags, services, string resources and
        /// screen fields. Every method here reads or writes it, and none keeps its own copy.
        /// </summary>
        public OpenRoom2ViewModel viewModel { get; set; }
        public DelegateCommand OnClickSubCommand { get; set; }
        public DelegateCommand OnClickPlusCommand { get; set; }
        public DelegateCommand OnOpenRoomCommand { get; set; }

        public MassRoomViewModel(OpenRoom2ViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.OnClickSubCommand = new DelegateCommand(this.OnClickDownFunc);
            this.OnClickPlusCommand = new DelegateCommand(this.OnClickPlusFunc);
            this.OnOpenRoomCommand = new DelegateCommand(this.OnOpenRoomFunc);
        }

        public void SetReadCard()
        {
            // All four slots are cleared first so that only the slot matching the current card is
            // filled. Without this, a number from an earlier read would stay in another slot and
            // be passed to OpenRoomCheckInfoViewModel.
            this.viewModel.LSCardNo = "";
            this.viewModel.CSCardNo = "";
            this.viewModel.TimeCardNo = "";
            this.viewModel.ManageCardNo = "";
            // The general default is loaded for every card type. Only an SVR card replaces it with
            // a card-specific value.
            this.DefaultOpenHours = this.viewModel.CommonSrv.GetDefaultOpenHours();
            this.viewModel.MessageData = "";

            // The checks run in order, and the first match wins. If no check matches, all four
            // slots stay empty and the general default hours remain.
            if (CardNoChecker.IsTimeCard(this.viewModel.HandCardNo))
            {
                this.viewModel.TimeCardNo = this.viewModel.HandCardNo;
            }
            else if (CardNoChecker.IsLSCard(this.viewModel.HandCardNo))
            {
                this.viewModel.LSCardNo = this.viewModel.HandCardNo;
            }
            else if (CardNoChecker.IsCSCard(this.viewModel.HandCardNo))
            {
                this.viewModel.CSCardNo = this.viewModel.HandCardNo;
            }
            else if (CardNoChecker.IsSVRCard(this.viewModel.HandCardNo))
            {
                this.viewModel.ManageCardNo = this.viewModel.HandCardNo;
                // For a manage card, the hours come from the overload keyed by that card's number,
                // replacing the value set above.
                this.DefaultOpenHours = this.viewModel.CommonSrv.GetDefaultOpenHours(this.viewModel.ManageCardNo);
            }
        }

        public void StopReadingCardMode()
        {
        }

        private void OnClickDownFunc(object e)
        {
            // The hours never go below 1 through this command. At 1, pressing minus leaves the
            // value at 1; at 3, it gives 2.
            if (this.DefaultOpenHours > 1)
            {
                this.DefaultOpenHours -= 1;
            }
        }

        private void OnClickPlusFunc(object e)
        {
            // No upper bound is applied here.
            this.DefaultOpenHours += 1;
        }

        /// <summary>
        /// Runs in steps: manage card checks, then building the check dialog (with the
        /// locker-and-coin step when no time card is set), then handling the dialog's returnValue.
        /// Any early return leaves the parent state as it was, apart from the cleared MessageData.
        /// </summary>
        public async void OnOpenRoomFunc(object obj)
        {
            this.viewModel.MessageData = "";

            

            if (this.viewModel.SVRCardExist)
            {
                // A status of "1" rejects the open at once. None of the later steps run.
                if (this.viewModel.SVRCardStatus == "1")
                {
                    AlertBox alertBox = new AlertBox(this.viewModel.StringResources["E_ML1SV_CARD_ISNT_VALID"]);
                    alertBox.ShowDialog();
                    return;
                }
                // Both conditions must hold to reject. A card from another area with
                // SVRAreaCdOpenExecute "1" goes on. A card from another area with "0" is stopped.
                if (this.viewModel.ClientIO.SVRAreaCd != this.viewModel.SVRCard.SVRAreaCd && this.viewModel.SVRCard.SVRAreaCdOpenExecute == "0")
                {
                    AlertBox alertBox = new AlertBox(this.viewModel.StringResources["E_ML1SV_CARD_CANT_EXECUTE"]);
                    alertBox.ShowDialog();
                    return;
                }

                // カードマスタから取得したエラー情報を利用してエラーメッセージ表示
                if (this.viewModel.ClientIO.SVRAreaCd == this.viewModel.SVRCard.SVRAreaCd)
                {
                    // The rule-error warning applies only when the card belongs to this client's
                    // area. Its text is the card's own error when one exists; otherwise it is the
                    // resource template filled with "000".
                    if (this.viewModel.OpenNormalError)
                    {
                        string svrCardErrorMes = this.viewModel.StringResources["W_ML1SV_CARD_RULEERROR"];
                        if (!string.IsNullOrEmpty(this.viewModel.SVRCardError))
                        {
                            this.viewModel.MessageData = this.viewModel.SVRCardError;
                        }
                        else
                        {
                            this.viewModel.MessageData = string.Format(svrCardErrorMes, "000");
                        }

                        // 画面無い場合だけエラー番号付きでエラー表示
                        if (this.viewModel.ResultList == null)
                        {
                            // The dialog appears only when ResultList is null. Even then, the open
                            // stops only when the stop flag is on. In every other case the open
                            // continues with the warning left in MessageData.
                            AlertBox alertBox = new AlertBox(this.viewModel.MessageData);
                            alertBox.ShowDialog();
                            //エラー時ブロック
                            if (this.viewModel.OpenNormalStopFlg == BBA01Const.OPEN_NORMAL_STOP_FLG_ON)
                            {
                                return;
                            }
                        }
                    }
                }

            }
            OpenRoomCheckInfoViewModel openRoomCheckViewModel;
            // A time card skips the locker-and-coin step. Only the empty string counts as "no time
            // card", so a null TimeCardNo would also take this branch.
            if (this.viewModel.TimeCardNo != "")
            {
                openRoomCheckViewModel = new OpenRoomCheckInfoViewModel(this.viewModel.LSCardNo,
                       this.viewModel.CSCardNo,
                       this.viewModel.TimeCardNo,
                       this.viewModel.ManageCardNo,
                       this.viewModel.CommonSrv,
                       this.viewModel.StringResources,
                       this.viewModel.ClientIO,
                       this.viewModel.CSCellNoStart,
                       this.viewModel.CSCellNoEnd,
                       this.viewModel.LSCellNoStart,
                       this.viewModel.LSCellNoEnd,
                       this.viewModel.TimeCellNoStart,
                       this.viewModel.TimeCellNoEnd,
                       this.viewModel.OpenRoomInfoLblch,
                       this.viewModel.OpenRoomInfoLblct,
                       this.viewModel.OpenRoomInfoLblls,
                       this.viewModel.LSCardExist,
                       this.viewModel.CSCardExist,
                       this.viewModel.ManageCardExist, 
                       this.DefaultOpenHours,
                       this.viewModel.DefaultCancelCharge,
                       this.viewModel.CancelChargeMinute);
            }
            else
            {
                bool isLockerAllUseFlag;
                // The hours are copied before the locker-and-coin view model is built, so any
                // change made to DefaultOpenHours during that step can be detected and sent to
                // VaultInChange.
                int orgDefaultOpenHours = this.DefaultOpenHours;
                // The constructor reports its result through the out flag and through returnValue.
                // Both are checked just below.
                LockerAndCoinViewModel lockerAndCoinViewModel = new LockerAndCoinViewModel(this.DefaultOpenHours,
                        this.viewModel.CommonSrv,
                        this.viewModel.StringResources,
                        this.viewModel.ClientIO,
                        this.viewModel.CSCellNoStart,
                        this.viewModel.CSCellNoEnd,
                        this.viewModel.LSCellNoStart,
                        this.viewModel.LSCellNoEnd,
                        out isLockerAllUseFlag,
                        this.viewModel.DefaultCancelCharge,
                        this.viewModel.CancelChargeMinute);
                // The check dialog is built only when the lockers are not all in use and the step
                // returned OK. For example, returnValue OK with isLockerAllUseFlag true still
                // leads to the coin-changer failure alert.
                if (!isLockerAllUseFlag &&
                    lockerAndCoinViewModel.returnValue == (int)ReturnValue.OK)
                {
                    if (orgDefaultOpenHours != this.DefaultOpenHours)
                    {
                        // This runs only when the hours differ from the copy taken before the
                        // step, passing the new value under "CashHour".
                        lockerAndCoinViewModel.VaultInChange("CashHour", this.DefaultOpenHours);
                    }
                    openRoomCheckViewModel = new OpenRoomCheckInfoViewModel(this.viewModel.LSCardNo,
                        this.viewModel.CSCardNo,
                        this.viewModel.TimeCardNo,
                        this.viewModel.ManageCardNo,
                        this.viewModel.CommonSrv,
                        this.viewModel.StringResources,
                        this.viewModel.ClientIO,
                        this.viewModel.CSCellNoStart,
                        this.viewModel.CSCellNoEnd,
                        this.viewModel.LSCellNoStart,
                        this.viewModel.LSCellNoEnd,
                        this.viewModel.TimeCellNoStart,
                        this.viewModel.TimeCellNoEnd,
                        this.viewModel.OpenRoomInfoLblch,
                        this.viewModel.OpenRoomInfoLblct,
                        this.viewModel.OpenRoomInfoLblls,
                        this.viewModel.LSCardExist,
                        this.viewModel.CSCardExist,
                        this.viewModel.ManageCardExist, 
                        this.DefaultOpenHours,
                        this.viewModel.DefaultCancelCharge,
                        this.viewModel.CancelChargeMinute);
                }
                else
                {
                    // The same coin-changer failure text is shown whichever of the two conditions
                    // failed. The method then returns without opening.
                    AlertBox alertBox = new AlertBox(lockerAndCoinViewModel.stringResources["W_ML1GM_COINCHANGER_FAIL"]);
                    alertBox.ShowDialog();
                    return;
                }
            }
            // On OK the close button is hidden and the existence flags reset. The advertisement
            // alert and then the opening progress dialog are shown, each loading ad images from
            // CommonSrv on its own.
            if (openRoomCheckViewModel.returnValue == (int)ReturnValue.OK)
            {
                this.viewModel.CloseButtonIsVisible = false;
                this.viewModel.WaitCardMode = OpenRoom2ViewModel.WAIT_CARD_INIT;
                this.viewModel.LSCardExist = OpenRoom2ViewModel.LS_CARD_EXIST_INIT;
                this.viewModel.CSCardExist = OpenRoom2ViewModel.CS_CARD_EXIST_INIT;
                this.viewModel.TimeCardExist = OpenRoom2ViewModel.TIME_CARD_EXIST_INIT;
                this.viewModel.ManageCardExist = OpenRoom2ViewModel.MANAGE_CARD_EXIST_INIT;
                this.viewModel.MessageStyle = OpenRoom2ViewModel.MESSAGE_STYLE_INIT;

                AlertBox alertBox = new AlertBox(this.viewModel.StringResources["I_ML1GM_ADVERTISE_MESSAGE"], "");
                alertBox.AdImages = this.viewModel.CommonSrv.GetAdImages();
                alertBox.ShowDialog();

                OpeningAdProgress ofp = new OpeningAdProgress(this.viewModel.CommonSrv.GetAdImages(), this.viewModel.LSCellNoStart, this.viewModel.LSCellNoEnd, this.viewModel.CSCellNoStart, this.viewModel.CSCellNoEnd);
                ofp.ShowDialog();
            }
            else if (openRoomCheckViewModel.returnValue == (int)ReturnValue.READ_CARD)
            {
                // READ_CARD returns the parent fully to its initial screen, card and message
                // values so that a new card can be read. Any other returnValue leaves the parent
                // unchanged.
                this.viewModel.ScreenMode = OpenRoom2ViewModel.SCREEN_INIT;
                this.viewModel.WaitCardMode = OpenRoom2ViewModel.WAIT_CARD_INIT;
                this.viewModel.MessageData = OpenRoom2ViewModel.MESSAGE_INIT;
                this.viewModel.DcardNo = OpenRoom2ViewModel.DCARD_NO_INIT;
                this.viewModel.ScreenName = OpenRoom2ViewModel.SCREEN_NAME_INIT;
                this.viewModel.LSCardExist = OpenRoom2ViewModel.LS_CARD_EXIST_INIT;
                this.viewModel.CSCardExist = OpenRoom2ViewModel.CS_CARD_EXIST_INIT;
                this.viewModel.TimeCardExist = OpenRoom2ViewModel.TIME_CARD_EXIST_INIT;
                this.viewModel.ManageCardExist = OpenRoom2ViewModel.MANAGE_CARD_EXIST_INIT;
            }
        }

        public bool Execute(Dictionary<string, object> parameters)
        {
            // Always reports success and does not look at the parameters.
            return true;
        }

        public void StaffExecute(string rfid)
        {
            // The instance is not stored or used afterwards, so anything the confirmation does
            // must happen inside its constructor.
            OpenRoomManageConfirmViewModel openRoomManageConfirmViewModel
                = new OpenRoomManageConfirmViewModel(rfid,
                                                    this.viewModel.TimeCardNo,
                                                    this.viewModel.CommonSrv,
                                                    this.viewModel.StringResources,
                                                    this.viewModel.ClientIO);
        }
    }
}
