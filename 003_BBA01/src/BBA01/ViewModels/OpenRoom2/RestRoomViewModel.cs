/*
 * View model for the rest-room step of the open-room flow. It keeps SourceRoomPlan, a per-floor
 * list of room plans shown to the user, and rebuilds it from house data in GetRoomPlanListNew.
 * Certificate reads then arrive in Execute, which marks matching rooms as checked, and staff-card
 * reads arrive in StaffExecute, which checks a paid certificate against the same list.
 * OnOpenRoomCommand confirms the payment time is still valid before calling KeyOperationTag.
 * SourceRoomPlan is never created here, so it must be assigned before any of these methods run,
 * because each of them dereferences it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BBA01.DataProxy;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.HandCard;
using DRAROTRA.Dto;
using BN_Base.Views;
using BN_Utils;
using BN_Utils.Utils;
using BN_Utils.Utils.StaffCard;
using MessageBoxDlg;
using BBA01.Services;

namespace BBA01.ViewModels.OpenRoom2
{
    /// <summary>
    /// Implements both card-reader interfaces, so hand-card reads are routed to Execute and
    /// staff-card reads to StaffExecute.
    /// </summary>
    public class RestRoomViewModel : BaseViewModel, IHandCardExecute, IStaffCardExecute
    {
        private ObservableCollection<RoomPlanViewModel> _SourceRoomPlan;

        /// <summary>
        /// Each entry holds one floor. GetRoomPlanListNew clears and refills this same instance
        /// rather than replacing it, so bindings keep receiving collection-change notifications.
        /// </summary>
        public ObservableCollection<RoomPlanViewModel> SourceRoomPlan
        {
            get { return _SourceRoomPlan; }
            set
            {
                _SourceRoomPlan = value;
                this.RaisePropertyChanged();
            }
        }

        private RoomPlanViewModel _SelectPlan;

        /// <summary>
        /// Execute sets this to the floor where it has just added a booked room.
        /// </summary>
        public RoomPlanViewModel SelectPlan
        {
            get { return _SelectPlan; }
            set
            {
                _SelectPlan = value;
                this.RaisePropertyChanged();
            }
        }

        #region 操作

        private OpenRoom2ViewModel _viewModel;


        /// <summary>
        /// The parent open-room view model passed in through the constructor.
        /// </summary>
        public OpenRoom2ViewModel viewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                this.RaisePropertyChanged();
            }
        }


        private DelegateCommand _OnOpenRoomCommand;

        public DelegateCommand OnOpenRoomCommand
        {
            get { return _OnOpenRoomCommand; }
            set
            {
                _OnOpenRoomCommand = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Only the parent reference and the open-room command are set here; SourceRoomPlan is left
        /// unassigned.
        /// </summary>
        public RestRoomViewModel(OpenRoom2ViewModel viewModel)
        {
            this.viewModel = viewModel;
            OnOpenRoomCommand = new DelegateCommand(OnOpenRoomFunc);
        }

        #endregion

        /// <summary>
        /// In release mode this starts a sensor reset with the check-in tag and the current floor
        /// count. StopResetSensor then runs in every mode, including right after that start.
        /// </summary>
        public void SetReadCard()
        {
            //复位传感器
            if (SystemProfileManager.ReleaseMode)
                HardwareServiceHelper.StartResetSensor(HardwareServiceHelper.CheckInTag, SourceRoomPlan.Count);
            HardwareServiceHelper.StopResetSensor();
        }

        /// <summary>
        /// The plans are cleared first, so any card callback that arrives after this finds no rooms
        /// to match.
        /// </summary>
        public void StopReadingCardMode()
        {
            SourceRoomPlan.Clear();
            
            //清空所有传感器信号
            HardwareServiceHelper.OnShutdown();
        }

        /// <summary>
        /// The command target is async void, so exceptions thrown after the await are not returned
        /// to the command. An expired payment time only sets the status text and skips
        /// KeyOperationTag.
        /// </summary>
        public async void OnOpenRoomFunc(object obj)
        {
            //验证支付时间
            if (!await PayServiceHelper.CheckPayTime())
            {
                StateBarText = "付款时间已过期,请重新办理或点击退款操作";
                return;
            }

            KeyOperationTag(1);
        }

        public void GetRoomPlanListNew()
        {
            // The rebuild runs inside the InitRoom callback, after house data has been
            // initialised.
            HouseManager.Instance.InitRoom(new Action(() =>
            {
                // The predicate starts with SystemProfileManager.TestCode, so this list is empty
                // unless test mode is on. In test mode it holds the houses whose status remark is
                // one of the two listed values.
                var stayList = OneHouseInfoManger.Instance.OneHouseInfo.HouseList.FindAll(a => SystemProfileManager.TestCode && (a.HouseStatus.StatusRemark == "离店" || a.HouseStatus.StatusRemark == "走预期")).ToList();
                foreach (var item in stayList)
                {
                    var houseOne = new Dto.HouseOne();
                    houseOne.HouseInfo = item;
                    // First throws InvalidOperationException when no layer has a NumberId equal to
                    // the house's LayerNo.
                    houseOne.LayerInfo = OneHouseInfoManger.Instance.OneHouseInfo.LayerList.First(a => a.NumberId == houseOne.HouseInfo.LayerNo);
                    HouseManager.Instance.HouseBookingDuration(houseOne);
                    // Guests and room initialisation run only when the booking's BookOfRoomNo
                    // equals the layer's LayerNo. For example, a house with LayerNo 3 maps to the
                    // layer whose NumberId is 3; if that layer's LayerNo is 5, the block runs only
                    // when BookOfRoomNo is 5.
                    if (houseOne.BookOfRoomNo == OneHouseInfoManger.Instance.OneHouseInfo.LayerList.First(a => a.NumberId == houseOne.HouseInfo.LayerNo).LayerNo)
                    {
                        HouseManager.Instance.HouseCheckPerson(houseOne);
                        HouseManager.Instance.HouseInit(houseOne);
                    }
                }

                if (SystemProfileManager.TestCode)
                {
                    List<RoomPlanViewModel> listd = new List<RoomPlanViewModel>();

                    // Test mode builds 30 fixed floors. LayerNo is the zero-based index, while the
                    // layer info uses index plus one: i = 0 gives LayerNo 0 and the name "1".
                    for (int i = 0; i < 30; i++)
                    {
                        var createEventDto = new RoomPlanViewModel();
                        createEventDto.LayerNo = i;
                        //楼层信息
                        createEventDto.HouseLayerInfo = new HouseLayerInfo() { LayerNo = (i+1), LayerName = (i + 1).ToString() };
                        listd.Add(createEventDto);
                    }

                    // Rooms already in SourceRoomPlan are copied into the new floor with the same
                    // LayerNo, skipping any HouseNo already present. Rooms added earlier survive
                    // the rebuild, but old floors with no matching LayerNo are dropped.
                    foreach (var item in listd)
                    {
                        foreach (var model in SourceRoomPlan)
                        {
                            if (item.LayerNo == model.LayerNo)//楼层
                            {
                                foreach (var house in model.HouseInfoList)//房间
                                {
                                    if (!item.HouseInfoList.Exists(a => a.HouseNo == house.HouseNo))
                                    {
                                        item.HouseInfoList.Add(house);
                                    }
                                }
                            }
                        }
                    }
                    // The clear must come after the merge, because the merge reads the old
                    // entries.
                    SourceRoomPlan.Clear();
                    // Descending order puts the highest index first, for example 29 down to 0.
                    listd = listd.OrderByDescending(t => t.LayerNo).ToList();
                    foreach (var item in listd)
                    {
                        SourceRoomPlan.Add(item);
                    }

                    // Test mode always yields 30 floors, so this saves UploadToggle as false.
                    if (SourceRoomPlan.Count > 0)
                        SystemProfileManager.SaveBoolProfile("UploadToggle", false);
                    else
                        SystemProfileManager.SaveBoolProfile("UploadToggle", true);
                    // Returning here means test mode never sends the network request below.
                    return;
                }


                // Outside test mode, the detail list is requested for the current user and all
                // later work runs in the response callback.
                OneHotelNetManger.Instance.GetCommon(NetUrlOne.PeartDetail
                    , new Dictionary<string, object>()
                    { {ViewConst.IHotelUserID,OneUserInfoManger.Instance.OneUserInfo.UID}}
                    , new Action<RequestMsg>((eRes =>
                    {
                        List<DetailInfo> list = JsonHelper.JsonTo<List<DetailInfo>>(eRes.Content);
                        
                        // Unlike the test branch, this branch requires StatusCode 0 as well as one
                        // of the two status remarks.
                        var stayList = OneHouseInfoManger.Instance.OneHouseInfo.HouseList.FindAll(a => a.HouseStatus.StatusCode == 0 && (a.HouseStatus.StatusRemark == "离店" || a.HouseStatus.StatusRemark == "走预期")).ToList();
                        foreach (var item in stayList)
                        {
                            // Houses whose HouseNo matches a HouseId in the returned details are
                            // skipped. Convert.ToInt32 throws FormatException if a HouseId is not
                            // numeric.
                            if (list.Any(a => System.Convert.ToInt32(a.HouseId) == item.HouseNo)) continue;

                            var houseOne = new Dto.HouseOne();
                            houseOne.HouseInfo = item;
                            houseOne.LayerInfo = OneHouseInfoManger.Instance.OneHouseInfo.LayerList.First(a => a.NumberId == houseOne.HouseInfo.LayerNo);
                            HouseManager.Instance.HouseBookingDuration(houseOne);
                            if (houseOne.BookOfRoomNo == OneHouseInfoManger.Instance.OneHouseInfo.LayerList.First(a => a.NumberId == houseOne.HouseInfo.LayerNo).LayerNo)
                            {
                                HouseManager.Instance.HouseCheckPerson(houseOne);
                                HouseManager.Instance.HouseInit(houseOne);
                            }
                        }

                        List<RoomPlanViewModel> listd = new List<RoomPlanViewModel>();

                        // One plan is made per entry in LayerList, with LayerNo set to the list
                        // index. The merge therefore matches old floors by position, not by the
                        // real layer number stored in HouseLayerInfo.
                        for (int i = 0; i < OneHouseInfoManger.Instance.OneHouseInfo.LayerList.Count; i++)
                        {
                            var createEventDto = new RoomPlanViewModel();
                            createEventDto.LayerNo = i;
                            //楼层信息
                            createEventDto.HouseLayerInfo = new HouseLayerInfo() { LayerNo = OneHouseInfoManger.Instance.OneHouseInfo.LayerList[i].LayerNo, LayerName = OneHouseInfoManger.Instance.OneHouseInfo.LayerList[i].LayerName };
                            listd.Add(createEventDto);
                        }

                        foreach (var item in listd)
                        {
                            foreach (var model in SourceRoomPlan)
                            {
                                if (item.LayerNo == model.LayerNo)//楼层
                                {
                                    foreach (var house in model.HouseInfoList)//房间
                                    {
                                        if (!item.HouseInfoList.Exists(a => a.HouseNo == house.HouseNo))
                                        {
                                            item.HouseInfoList.Add(house);
                                        }
                                    }
                                }
                            }
                        }
                        SourceRoomPlan.Clear();
                        listd = listd.OrderByDescending(t => t.LayerNo).ToList();
                        foreach (var item in listd)
                        {
                            SourceRoomPlan.Add(item);
                        }

                        // The floor count equals LayerList.Count, so UploadToggle is saved as true
                        // only when there are no layers.
                        if (SourceRoomPlan.Count > 0)
                            SystemProfileManager.SaveBoolProfile("UploadToggle", false);
                        else
                            SystemProfileManager.SaveBoolProfile("UploadToggle", true);
                    }
                    )));
            }));
        }
        #region 读证
        /// <summary>
        /// The scanned RFID is sent to the lookup service, and true is returned at once, before any
        /// response arrives. All matching happens in the callback.
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            OneHotelNetManger.Instance.GetCommon(NetUrlOne.GetRFIDForInfo
                        , new Dictionary<string, object>() { { ViewConst.IHotelUserID,OneUserInfoManger.Instance.OneUserInfo.UID}, { "RFID",Convert.ToString(parameters[ViewConst.RegisterReadCardParameter]) } }
                        , new Action<RequestMsg>((rfidInfo) =>
                        {
                            var model = JsonHelper.JsonTo<HandCardDetail>(rfidInfo.Content);
                            // A response that does not deserialise to a card detail ends the
                            // callback with no changes.
                            if (model == null) return;

                            if (model != null)
                            {
                                // Only the text before the first '-' is kept: "A-B" becomes "A",
                                // and a name with no dash is kept whole.
                                var list = model.CardTypeName.Split('-');
                                model.CardTypeName = list[0];
                            }
                            foreach (var modelPlan in SourceRoomPlan)
                            {
                                // The first room taken is in the Null or TimeOut state and either
                                // holds the same certificate or sits on a floor whose first room
                                // holds it. In the second case, any such room on that floor
                                // qualifies. Indexing [0] assumes each floor and each room have at
                                // least one entry. If no floor matches, the last floor sets a
                                // mismatch message.
                                var guest = modelPlan.HouseInfoList.FirstOrDefault(a => (a.HouseState == HouseState.Null || a.HouseState == HouseState.TimeOut) && (a.HandCardDetail[0].CertificateNomber == model.CertificateNomber || modelPlan.HouseInfoList[0].HandCardDetail[0].CertificateNomber == model.CertificateNomber));
                                if (guest != null)
                                {
                                    // 证件是本房客人的写本房, 否则 (首间客人的证件) 写首间
                                    var room = guest.HandCardDetail[0].CertificateNomber == model.CertificateNomber ? guest : modelPlan.HouseInfoList[0];
                                    {
                                        // The room is updated only if the scanned RFID is already
                                        // in its RFIDList. Otherwise nothing changes, but the loop
                                        // still stops at this floor.
                                        if (room.RFIDList.Exists(a => a.RFID == Convert.ToString(parameters[ViewConst.RegisterReadCardParameter])))
                                        {
                                            room.HandCardDetail = new List<HandCardDetail>() { model };
                                            var cardInfo = OneHouseInfoManger.Instance.GetCardInfo("67", room.HouseInfo, false);
                                            // ActionNo is incremented as a number and narrowed to
                                            // Int16. For example, ActionNo "7" with ActionId 12
                                            // saves record 13 with card id "8". Values above 32767
                                            // throw OverflowException.
                                            var cardid = System.Convert.ToInt16(Convert.ToInt32(cardInfo.ActionNo) + 1);
                                            OneHouseInfoManger.Instance.SaveCardInfo(cardInfo.ActionId + 1, room.HouseNo, cardid.ToString(), cardid, 0, cardid.ToString());

                                            // A TimeOut room keeps its state; any other matched
                                            // room becomes Checked.
                                            if (!(room.HouseState == HouseState.TimeOut))
                                                room.HouseState = HouseState.Checked;
                                        }
                                    }
                                    // Matching stops at the first floor that yields a room.
                                    break;
                                }
                                else if (modelPlan == SourceRoomPlan.Last())
                                    StateBarText = "证件不符,请刷正确证件";
                            }


                            // This second search covers the whole house list, not only the plans,
                            // and runs whether or not the floor loop found a room.
                            var housePlan = OneHouseInfoManger.Instance.OneHouseInfo.HouseList.Find(a => a.HouseState == HouseState.Null && a.HandCardDetail[0].CertificateNomber == model.CertificateNomber);
                            if (housePlan != null)
                            {
                                // If a floor with the house's LayerNo exists, the room is added
                                // there as Checked and that floor is selected. Otherwise it is
                                // appended to the first floor, which throws if SourceRoomPlan is
                                // empty, and SelectPlan is left as it was.
                                if (SourceRoomPlan.FirstOrDefault(a => a.LayerNo == housePlan.LayerNo) != null)
                                {
                                    SourceRoomPlan.First(a => a.LayerNo == housePlan.LayerNo).HouseInfoList.Add(new RoomView()
                                    {
                                        LayerNo = housePlan.LayerNo,
                                        HouseNo = housePlan.HouseNo,
                                        HouseInfo = housePlan,
                                        HandCardDetail = new List<HandCardDetail>() { model },
                                        HouseGuest = new List<GuestDetail>() { OneHouseInfoManger.Instance.ConvertGuestHandCardDetail(model, true) },
                                        HouseState = HouseState.Checked
                                    });
                                    SelectPlan = SourceRoomPlan.First(a => a.LayerNo == housePlan.LayerNo);
                                }
                                else
                                {
                                    SourceRoomPlan[0].HouseInfoList.Add(new RoomView()
                                    {
                                        LayerNo = housePlan.LayerNo,
                                        HouseNo = housePlan.HouseNo,
                                        HouseInfo = housePlan,
                                        HandCardDetail = new List<HandCardDetail>() { model },
                                        HouseGuest = new List<GuestDetail>() { OneHouseInfoManger.Instance.ConvertGuestHandCardDetail(model, true) },
                                        HouseState = HouseState.Checked
                                    });
                                }
                            }
                        }));
            // The return value does not reflect whether any room matched.
            return true;
        }

        /// <summary>
        /// This blocks on CheckPayTime(rfid) with Wait, so the calling thread waits for the payment
        /// check. Item1 of the tuple is the validity flag and Item3 carries the payment record with
        /// IDCardNo.
        /// </summary>
        public void StaffExecute(string rfid)
        {
            //验证支付时间
            var task = PayServiceHelper.CheckPayTime(rfid);
            task.Wait();
            var result = task.Result;
            var flag = result.Item1;
            if (!flag)
            {
                StateBarText = "付款时间已过期,请重新办理或点击退款操作";
                return;
            }
            var payInfo = result.Item3;

            // The status text is overwritten on each floor. The loop stops at the first floor that
            // has a Null-state room with the paid IDCardNo; if none has one, the mismatch message
            // from the last floor remains. An empty SourceRoomPlan leaves the text unchanged.
            foreach (var model in SourceRoomPlan)
            {
                var guest = model.HouseInfoList.Find(a => a.HouseState == HouseState.Null && a.HandCardDetail[0].CertificateNomber == payInfo.IDCardNo);
                if (guest != null)
                {
                    StateBarText = "该证件号已办理,可以点击‘写卡开房’";
                    break;
                }
                else
                    StateBarText = "证件不符,请核对证件号";
            }
        }
        #endregion
    }
}
