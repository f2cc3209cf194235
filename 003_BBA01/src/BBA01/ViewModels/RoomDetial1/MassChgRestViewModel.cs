/*
 * Lists the plans and registered hand cards for every room whose CI_YN flag is true in the parent
 * view model's PMS data, and lets the user delete cards or force a new card registration. The
 * constructor fills SourceRoomPlan one room at a time. InitRoomCards then asks the service for
 * those rooms' cards and rebuilds SourceRoomHandCard on the scheduler captured at construction.
 * Card reads arrive through the Execute and StaffExecute callbacks, which pass the read id to the
 * service. Each nested RoomHandCardViewModel keeps a reference back to this view model, so its
 * delete command can call the service and remove itself from the shared list.
 */
using BBA01.ViewModels.RoomDetial1;
using BBA01.Views.RoomDetial1;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MessageBoxDlg;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BBA01.ViewModels.RoomDetial1
{
    public class MassChgRestViewModel : BaseViewModel, BN_Utils.Utils.HandCard.IHandCardExecute
        , BN_Utils.Utils.StaffCard.IStaffCardExecute
    {
        public ObservableCollection<RoomHandCardViewModel> SourceRoomHandCard { get; set; }

        public ObservableCollection<RoomPlanViewModel> SourceRoomPlan { get; set; }

        public string NewHandCard { get; set; }

        #region
        /// <summary>
        /// 메뉴 리스트 항목 클릭 가능 여부 
        /// </summary>
        public bool IsEnableClick { get; set; }

        /// <summary>
        /// 객실 보기 여부
        /// </summary>
        public string IsShowHandList { get; set; }

        public RoomPlanViewModel SelectRoomPlan { get; set; }

        #endregion

        /// <summary>
        /// Shared with every nested card item. It supplies pmsInfo, the serial card reader,
        /// readerRFID and guestSubSeq.
        /// </summary>
        public RoomDetail1ViewModel roomViewModel { get; set; }

        bool isReadCard = false;
        string rfid;
        /// <summary>
        /// Captured once, on the constructing thread. If that thread has a SynchronizationContext,
        /// InitRoomCards continuations run there. Otherwise this stays null and they fall back to
        /// TaskScheduler.Current.
        /// </summary>
        private readonly TaskScheduler uiScheduler = SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : null;

        #region 커맨드
        public DelegateCommand OnListenEnterCommand { get; set; }
        public DelegateCommand OnClickButtonCommand { get; set; }
        public DelegateCommand OnTouchAddCardCommand { get; set; }
        #endregion

        /// <summary>
        /// roomViewModel and its pmsInfo must be non-null. Plans are built before the card request
        /// is sent.
        /// </summary>
        public MassChgRestViewModel(RoomDetail1ViewModel roomViewModel)
        {
            this.roomViewModel = roomViewModel;
            SourceRoomHandCard = new ObservableCollection<RoomHandCardViewModel>();
            SourceRoomPlan = new ObservableCollection<RoomPlanViewModel>();
            // true.Equals only matches a boxed true, so entries whose flag is false or null are
            // skipped.
            var list = from item in roomViewModel.pmsInfo.BM_BA01DObject
                       where true.Equals(item.CI_YN)
                       select item.ROOM_NO;
            foreach (var item in list)
            {
                GetRoomPlan(item);
            }
            InitRoomCards();

            OnClickButtonCommand = new DelegateCommand(OnClickForceNewCard);
        }



        #region Methods
        /// <summary>
        /// Switches the shared reader into a read mode and sets isReadCard. StopReadingCardMode
        /// undoes both.
        /// </summary>
        public void SetReadCard()
        {
            if (this is BN_Utils.Utils.HandCard.IHandCardExecute)
            {
                roomViewModel.syralorSerialLib.HandCardReadMode();
            }
            else
            {
                roomViewModel.syralorSerialLib.StaffCardReadMode();
            }
            isReadCard = true;
        }

        public void StopReadingCardMode()
        {
            roomViewModel.syralorSerialLib.CardReadingStop();
            isReadCard = false;
        }

        /// <summary>
        /// Runs from the confirmation dialog's Yes action and sends NewHandCard to the service.
        /// </summary>
        async private void ForceNewCard(object e)
        {
            var data = await API.nisService.Instance.serviceEtcHandCardAddNew(NewHandCard);
            if (data.RESPONSE.CODE == "1")
            {
                // Neither refresh is awaited. Each one clears and refills SourceRoomHandCard when
                // its own response arrives.
                ReloadHandCards(false);
                InitRoomCards();

                // Cleared only on success, so the entered value stays for another try after a
                // failure.
                NewHandCard = "";
            }
            else
            {
                WeakReferenceMessenge.Send("DIALOG_MASSBOXDLG",
                    new MassBoxDlgViewModel($"수기등록할 객실 번호를 입력해 주십시오.",
                    "확인", null, ""));
                return;
            }
        }

        /// <summary>
        /// The argument is ignored. On a non-"1" code the list is left untouched. Entries are added
        /// in response order, unlike InitRoomCards, which sorts them.
        /// </summary>
        async private void ReloadHandCards(object e)
        {
            var data = await API.nisService.Instance.serviceEtcHandCardAdd(false);
            if (data.RESPONSE.CODE == "1")
            {
                SourceRoomHandCard.Clear();
                foreach (var model in data.RESPONSE.DataBody.HAND_CARD_LIST)
                {
                    RoomHandCardViewModel item = new RoomHandCardViewModel(this);
                    item.HandNo = model.R_NO;
                    item.HandId = model.CARD_ID;
                    SourceRoomHandCard.Add(item);
                }
            }
        }

        /// <summary>
        /// At most one plan is kept per room number: a match is replaced in place, otherwise the
        /// new plan is appended. If the constructor meets a duplicate room number, the later call
        /// replaces the earlier plan.
        /// </summary>
        public void GetRoomPlan(string roomId)
        {
            RoomPlanViewModel detail = new RoomPlanViewModel(this);
            detail.InitViewModel(RESTMassChangeMain1.GetRoomPlan(roomId));
            var temp = SourceRoomPlan.FirstOrDefault(p => p.RoomNo == roomId);
            if (temp == null)
                SourceRoomPlan.Add(detail);
            else
            {
                // Replacing at the same index keeps list order. For example, refreshing "102" in
                // [101, 102, 103] leaves it second.
                int idx = SourceRoomPlan.IndexOf(temp);
                SourceRoomPlan[idx] = detail;
            }
        }

        public void InitRoomCards()
        {
            // The filter is recomputed on each call, so changes to pmsInfo since construction are
            // included. For rooms 101 and 102 the request argument is "101,102".
            var list = from item in roomViewModel.pmsInfo.BM_BA01DObject
                       where true.Equals(item.CI_YN)
                       select item.ROOM_NO;
            // Both the clear and the refill run on uiScheduler when it was captured, which is what
            // bound views of the ObservableCollection need.
            API.nisService.Instance.serviceGuestRegHandCard(string.Join(",", list)).ContinueWith((task) =>
            {
                if (task.Result.RESPONSE.CODE == "1")
                {
                    SourceRoomHandCard.Clear();
                    // Sorted by R_NO so the list order does not depend on the order of the service
                    // response.
                    var temp = from item in task.Result.RESPONSE.DataBody.HAND_CARD_LIST
                               orderby item.R_NO
                               select item;

                    foreach (var model in temp)
                    {
                        RoomHandCardViewModel item = new RoomHandCardViewModel(this);
                        item.HandNo = model.R_NO;
                        item.HandId = model.CARD_ID;
                        SourceRoomHandCard.Add(item);
                    }
                }
            }, uiScheduler ?? TaskScheduler.Current);
        }

        /// <summary>
        /// 2020-03-20 강제 카드 신규. 
        /// </summary>
        /// <param name="e"></param>
        private void OnClickForceNewCard(object e)
        {
            // SelectRoomPlan must already be set. The count is the size of the whole card list,
            // not only the selected room's cards.
            var dlg = new MessageBoxDlg.MassBoxDlgViewModel($"현재 {SelectRoomPlan.RoomNo}호실에 등록된 룸카드 {SourceRoomHandCard.Count}장을 반납 및 삭제합니다. \r강제 카드 신규를 진행하시겠습니까?",
                    "예", "아니오", "", "DIALOG_MASSBOXDLG");
            // A new dialog is created on each click, so ForceNewCard is attached once per dialog.
            dlg.YesAction.Executed += ForceNewCard;
            WeakReferenceMessenge.Send("DIALOG_MASSBOXDLG", dlg);
        }
        #endregion

        #region INTERFACE
        /// <summary>
        /// Card-read callback. It passes the read id to the service and refreshes the card list
        /// after a "1" response.
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // parameters must hold a string under "rfid", or the lookup or cast throws before the
            // call. The continuation uses the default scheduler, but InitRoomCards marshals its
            // own list updates.
            API.nisService.Instance.serviceEtcHandCardAddNew((string)parameters["rfid"]).ContinueWith((task) =>
            {
                if (task.Status == TaskStatus.RanToCompletion && task.Result.RESPONSE.CODE == "1")
                    InitRoomCards();
            });
            // Returns before the service has answered.
            return true;
        }

        public void StaffExecute(string rfid)
        {
            // The read id must equal the country code, guestSubSeq and the selected room number
            // joined as text. With "82", "3" and "1201" the id must be "8231201". Any other id is
            // ignored.
            if ($"{Configuration.ConfigurationManager.Current.countryCode}{roomViewModel.guestSubSeq}{SelectRoomPlan.RoomNo}" == rfid)
            {
                StopReadingCardMode();
                // The call is not awaited, and the card list is not refreshed here.
                API.nisService.Instance.serviceEtcHandCardAddNew(rfid);
            }
        }
        #endregion

        #region INNER_CLASS
        /// <summary>
        /// One row of the hand card list. It holds the parent view model so it can reach the reader
        /// state and the shared collection.
        /// </summary>
        public class RoomHandCardViewModel : BaseViewModel
        {


            public DelegateCommand OnClickDeleteCommand { get; set; }

            public MassChgRestViewModel viewModel { get; set; }

            public RoomHandCardViewModel(MassChgRestViewModel viewModel)
            {
                this.viewModel = viewModel;
                OnClickDeleteCommand = new DelegateCommand(OnClickDelete);
            }

            #region Methods
            async private void OnClickDelete(object e)
            {
                // Without a reader RFID, it only plays a sound and returns.
                if (viewModel.roomViewModel.readerRFID == "")
                {
                    new Android().playSound();
                    return;
                }

                // Every entry sharing this HandId is sent, so duplicated ids produce several
                // detail models.
                var cards = viewModel.SourceRoomHandCard.Where(x => x.HandId == HandId);
                var Hand = new List<DRAROTRA.Models.HandCardDetailModel>();
                foreach (var model in cards)
                {
                    Hand.Add(new DRAROTRA.Models.HandCardDetailModel { cardno = model.HandId });
                }

                // Nothing below runs unless the response code is "1".
                var data = await API.nisService.Instance.serviceEtcHandCardAdd(true, Hand);
                if (data.RESPONSE.CODE == "1")
                {
                    #region PMS 연동 메시지 
                    // With CM_Yn set to "Y", the result is pushed to the PMS link. Any other value
                    // starts the registration preparation instead.
                    if (LnconnService.Current.CM_Yn == "Y")
                    {
                        try
                        {
                            // Only the first returned entry is passed to RoomCardSet, even when
                            // the list has several.
                            if (data.RESPONSE.DataBody.HAND_CARD_LIST.Count > 0)
                            {
                                //사용했던 카드 일때

                                #region 로그 생성
                                string jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(data.RESPONSE.DataBody.HAND_CARD_LIST);
                                Ln_Service.Write($"11 PMS연동 - 사용했던 카드 Set함수 입력되는 정보 :" + jsonData,
                                    Ln_Logging.LogLevel.Debug);
                                #endregion

                                //사용했던 카드 
                                var pmsSetRtn = LnconnService.Current.RoomCardSet(
                                    data.RESPONSE.DataBody.HAND_CARD_LIST[0].VALIDATE_FROM,            //체크인 일시
                                    data.RESPONSE.DataBody.HAND_CARD_LIST[0].VALIDATE_TO,              //체크아웃 일시
                                    data.RESPONSE.DataBody.HAND_CARD_LIST[0].R_NO,                     //룸번호
                                    data.RESPONSE.DataBody.HAND_CARD_LIST[0].CARD_ID,                  //핸드카드ID
                                    "" ,                                                               //객실키 옵션 ==> 핸드카드 복수등록 건 때문에 미전송
                                    data.RESPONSE.DataBody.HAND_CARD_LIST[0].VALIDATE_FROM,            //핸드카드 체크인 일시
                                    data.RESPONSE.DataBody.HAND_CARD_LIST[0].VALIDATE_TO,              //핸드카드 체크아웃 일시
                                    data.RESPONSE.DataBody.HAND_CARD_LIST[0].R_NO                      //핸드카드 룸번호
                                    );

                                // "0" is treated as success and only logged. Any other code is
                                // logged as an error and queued as a top push message.
                                if (pmsSetRtn != "0")
                                {
                                Ln_Service.Write(Ln_Service.ErrCodeValMsg("12", pmsSetRtn),
                                        Ln_Logging.LogLevel.Error);
                                    //Message Push Box 출력 
                                    var successPushMsg = new Top_MessagePushSet();
                                    successPushMsg.pushRoomNo = "사용했던 카드 발급(Set)";
                                    successPushMsg.pushCheckYn = Ln_Service.ErrCodeValMsg("12", pmsSetRtn);
                                    Ln_Service.Current.bufferTopMessagePush.Add(successPushMsg);
                                }
                                else
                                {
                                    Ln_Service.Write(Ln_Service.ErrCodeValMsg("11", pmsSetRtn),
                                        Ln_Logging.LogLevel.Debug);
                                }
                            }
                            #region (PMS) 오류처리
                            else
                            {
                                Ln_Service.Write("PMS연동 - 사용했던 카드 발급(Set) 건이 존재하지 않습니다.",
                                    Ln_Logging.LogLevel.Debug);
                                var pushSet3 = new Top_MessagePushSet();
                                pushSet3.pushRoomNo = "사용했던 카드 발급(Set)";
                                pushSet3.pushCheckYn = "사용했던 카드 발급(Set) 건이 존재하지 않습니다.";
                                Ln_Service.Current.bufferTopMessagePush.Add(pushSet3);
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the PMS step is turned into a log entry and a push
                            // message, so execution still reaches the removal below.
                            Ln_Service.Write("MassChgRestViewModel - OnClickDelete :" + ex.Message,
                                        Ln_Logging.LogLevel.Error);
                            var pushSet3 = new Top_MessagePushSet();
                            pushSet3.pushRoomNo = "사용했던 카드 발급(Set)";
                            pushSet3.pushCheckYn = "PMS Set 로직 중 예상치 못한 오류(" + ex.Message + ")로 인해 프로세스가 강제 종료되었습니다.";
                            Ln_Service.Current.bufferTopMessagePush.Add(pushSet3);
                        }
                    }
                    #endregion
                    else
                    {
                        viewModel.roomViewModel.ReadyProcessForRegist();            //카드등록준비(신규, IN하우스)
                    }

                    // Only this entry is removed. Other entries with the same HandId stay until
                    // the list is rebuilt.
                    viewModel.SourceRoomHandCard.Remove(this);
                }
            }

            #endregion

            #region 프로퍼티 

            //[출력]수기발급 화면의 수기카드번호
            public string HandNo { get; set; }

            /// <summary>
            /// Filled from CARD_ID. It is the key OnClickDelete matches against to choose the cards
            /// to send.
            /// </summary>
            public string HandId { get; set; }

            #endregion
        }

        #endregion
    }
}
