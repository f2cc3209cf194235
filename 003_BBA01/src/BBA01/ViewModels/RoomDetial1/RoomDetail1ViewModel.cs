/*
 * Drives one room's detail screen. InitRoomDetailUI is the entry point: it loads the room's
 * detail, fee rows and hand cards from the bba01 service, loads the function buttons for the
 * room's state, and can also request card-face data through the baa01 service. The header
 * properties read straight from the current detail model. The room actions (cancel room, reset
 * time, cancel team) send the room id and the employee code through RoomAction. When the user
 * confirms the success box, each action reloads the screen with isFlg false. Both service
 * properties and the view must be assigned before any load or action runs, because the constructor
 * sets only the view.
 */
using DRAROTRA.IServices;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Views;
using BCA01;
using BEA01;
using BN_Base.Commands;
using BN_Base.Services;
using BN_Base.ViewModels;
using MessageBoxDlg.enums;
using MessageBoxDlg.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using MessageBoxHelper = MessageBoxDlg.Views.MessageBoxHelper;
using DRAROTRA.Models;
using Newtonsoft.Json.Linq;

namespace BBA01.ViewModels.RoomDetial1
{
    public partial class RoomDetail1ViewModel : BaseViewModel
    {
        private ObservableCollection<FuncButtonViewModel> _SourceFuncButton;
        private ObservableCollection<RoomCardDetailViewModel> _SourceRoomCard;
        private ObservableCollection<RoomFeeModel> _SourceRoomFee;
        /// <summary>
        /// Backs every header getter below. It stays null until InitRoomDetailUI succeeds, so
        /// reading any of those getters before then throws.
        /// </summary>
        private RoomDetailModel _DetailModel;
        private object _SelectView;
        private FuncButtonViewModel _SelectFuncButton;

        /// <summary>
        /// These display flags are held as strings rather than bools. Of the four, only
        /// IsEnableSettle and IsShowRoomFee have setters that raise change notification.
        /// </summary>
        private string _IsEnableSettle;
        private string _IsShowRoomFee;
        private string _VisKeyMode;
        private string _VisTouchMode;

        /// <summary>
        /// Used without null checks in every load and action, so these services must be injected
        /// through the public properties first.
        /// </summary>
        private IBBA01Service _bba01Service;
        private IBAA01Service _baa01Service;
        private RoomDetail1View _view;

        public ObservableCollection<FuncButtonViewModel> SourceFuncButton
        {
            get { return _SourceFuncButton; }
            set
            {
                _SourceFuncButton = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<RoomCardDetailViewModel> SourceRoomCard
        {
            get { return _SourceRoomCard; }
            set
            {
                _SourceRoomCard = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<RoomFeeModel> SourceRoomFee
        {
            get { return _SourceRoomFee; }
            set
            {
                _SourceRoomFee = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A reload assigns a freshly deserialized model here. Anything written into the old
        /// instance, such as an edited Remark, is dropped at that point.
        /// </summary>
        public RoomDetailModel DetailModel
        {
            get { return _DetailModel; }
            set
            {
                _DetailModel = value;
                OnPropertyChanged();
                //表头 (房号、状态、方案、时间…) 取自 _DetailModel
                StateChanged();
            }
        }


        /// <summary>
        /// The header getters have no backing fields or notifications of their own. A binding sees
        /// a new model's values only through notifications raised after DetailModel is assigned.
        /// </summary>
        public string StatusStr
        {
            get => _DetailModel.statusStr;
        }
        public string RoomNo
        {
            get => _DetailModel.roomNo;
        }
        public string FloorName
        {
            get => _DetailModel.floorName;
        }

        public string TypeName
        {
            get => _DetailModel.roomName;
        }

        public string PlanName
        {
            get => _DetailModel.planName;
        }
        public string OpenHours
        {
            get => _DetailModel.hours.ToString();
        }
        public string OpenTime
        {
            get => _DetailModel.startTime;
        }

        public string UsedHours
        {
            get => _DetailModel.useTime.ToString();
        }

        public string LeftHours
        {
            get => _DetailModel.surplus.ToString();
        }
        public string OverHours
        {
            get => _DetailModel.overTime.ToString();
        }
        /// <summary>
        /// Writes straight into the current model rather than a field of this view model, so the
        /// value lives and dies with that model instance.
        /// </summary>
        public string Remark
        {
            get => _DetailModel.remark;
            set
            {
                _DetailModel.remark = value;
                OnPropertyChanged();
            }
        }
        public string Desc
        {
            get => _DetailModel.cooRemark;
        }

        public string StaffNo
        {
            get => _DetailModel.staffNo;
        }
        /// <summary>
        /// Shows the reset-time control only once the room has a start time. For example, a
        /// startTime of null or "" yields "Collapsed", and any other text yields "Visible".
        /// </summary>
        public string VisResetTime
        {
            get => string.IsNullOrEmpty(_DetailModel.startTime) ? "Collapsed" : "Visible";
        }

        public object SelectView
        {
            get
            {
                return _SelectView;
            }
            set
            {
                _SelectView = value;
                OnPropertyChanged();
            }
        }

        public FuncButtonViewModel SelectFuncButton
        {
            get
            {
                return _SelectFuncButton;
            }
            set
            {
                _SelectFuncButton = value;
                OnPropertyChanged();
            }
        }


        public string IsEnableSettle
        {
            get { return _IsEnableSettle; }
            set
            {
                _IsEnableSettle = value;
                OnPropertyChanged();
            }
        }

        public string IsShowRoomFee
        {
            get { return _IsShowRoomFee; }
            set
            {
                _IsShowRoomFee = value;
                OnPropertyChanged();
            }
        }

        public string IsVisKeyMode
        {
            get { return _VisKeyMode; }
        }

        public string IsVisTouchMode
        {
            get { return _VisTouchMode; }
        }

        /// <summary>
        /// A plain pass-through with no change notification, because bindings never observe it.
        /// </summary>
        public IBBA01Service bba01Service
        {
            get
            {
                return this._bba01Service;
            }
            set
            {
                this._bba01Service = value;
            }
        }

        public IBAA01Service baa01Service
        {
            get
            {
                return this._baa01Service;
            }
            set
            {
                this._baa01Service = value;
            }
        }

        public RoomDetail1View view
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
            }
        }
        public DelegateCommand OnQueryRoomConsCommmand { get; set; }

        public DelegateCommand OnResetTimeCommand { get; set; }
        /// <summary>
        /// Only the room-consumption command is created here.
        /// </summary>
        public RoomDetail1ViewModel(RoomDetail1View view)
        {
            this.view = view;
            OnQueryRoomConsCommmand = new DelegateCommand(OnQueryRoomCons);
        }

        /// <summary>
        /// 初始化计时器房间列表查询功能按钮
        /// </summary>
        public void InitRoomDetailUI(string roomId, bool isFlg = true)
        {
            try
            {
                // The request body is the JSON form of the open-access parameters built for this
                // room id.
                string model = JsonConvert.SerializeObject(DataUtils.GetOpenAccessParam(roomId));
                RespJson respData = bba01Service.QueryRoomDetailData(model);
                if (BusiCodeEnum.Success.Equals(respData.code))
                {
                    // Round-trips data through JSON to get a string-keyed map. Each nested value
                    // then keeps its JSON form, which lets ToString below yield JSON text for the
                    // second deserialization.
                    Dictionary<string, object> map = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(respData.data));
                    // The keys "roomDetail", "roomFee" and "cardList" are all required. A missing
                    // key throws KeyNotFoundException, and the catch below shows it as a message
                    // box.
                    DetailModel = JsonConvert.DeserializeObject<RoomDetailModel>(map["roomDetail"].ToString());
                    // The card list is replaced with an empty one before it is filled, so an
                    // exception part-way through leaves only the cards added so far.
                    SourceRoomCard = new();
                    var model1 = JsonConvert.DeserializeObject<List<RoomFeeModel>>(map["roomFee"].ToString());

                    // Pads the fee rows to at least three. For example, 1 returned row gives i =
                    // 2, so two blank rows are added and 3 are shown. With 5 rows, i = -2 and
                    // nothing is added, so all 5 are kept.
                    var i = 3 - model1.Count;
                    while (i > 0)
                    {
                        model1.Add(new RoomFeeModel());
                        --i;
                    }
                    SourceRoomFee = new(model1);

                    // The group key joins status and mistake flag with an underscore. For example,
                    // status "1" with isMistake "True" gives "1_True". Buttons therefore differ
                    // per status and mistake combination.
                    this.InitFuncButtons(DetailModel.status, string.Format("{0}_{1}", DetailModel.status, DetailModel.isMistake));
                    // Reloads after a room action pass false, so card-face data is requested only
                    // on the first load.
                    if (isFlg)
                    {
                        object o;
                        // The mistake item class code is chosen only when isMistake equals the
                        // enum's True text exactly. Any other value, including null, falls back to
                        // itemClassCode.
                        if (IsMistakeEnum.True.ToString().Equals(DetailModel.isMistake))
                            o = DetailModel.mistakeItemClassCode;
                        else
                            o = DetailModel.itemClassCode;
                        Dictionary<string, object> param = new()
                        {
                                { ParamKeyEnum.RoomId.ToString(), roomId },
                                { ParamKeyEnum.RoomStatus.ToString(), DetailModel.status },
                                { ItemClassCodeEnum.GetName(), o }
                        };
                        //牌面信息: 服务端拒绝时抛出 (下面 catch 提示)
                        baa01Service.GetFaceDataInfo(param);
                    }
                    //重取时也列出房间的手牌
                    foreach (Dictionary<object, object> map18 in map["cardList"] as List<Dictionary<object, object>> ?? JsonConvert.DeserializeObject<List<Dictionary<object, object>>>(JsonConvert.SerializeObject(map["cardList"])))
                    {
                        // Each card entry is a map. When the `as` cast fails, the entry list is
                        // rebuilt through a JSON round-trip, as happens for a JSON array token.
                        // Indexing an entry with a missing key throws into the catch.
                        RoomCardDetailViewModel cardDetial = new();
                        // The `as string` cast leaves Desc null when the value is not a string.
                        cardDetial.Desc = map18[SummaryViewConstant.DESC] as string;
                        // Face and back go through JSON again to turn a loosely typed value into a
                        // CardFace.
                        cardDetial.CardFaceInfo = JsonConvert.DeserializeObject<CardFace>(JsonConvert.SerializeObject(map18[SummaryViewConstant.CARDFACE]));
                        cardDetial.CardBackInfo = JsonConvert.DeserializeObject<CardFace>(JsonConvert.SerializeObject(map18[SummaryViewConstant.CARDBACK]));

                        SourceRoomCard.Add(cardDetial);
                    }
                }
                else
                {
                    this.ShowErrMsg(respData.message);
                }
            }
            catch (Exception ex)
            {
                // Any failure anywhere in the load ends up here. Properties already assigned
                // before the failure stay assigned.
                this.ShowErrMsg(ex.Message);
            }
        }


        /// <summary>
        /// 数据库查询功能按钮
        /// </summary>
        /// <param name="status"></param>
        /// <param name="groupKey"></param>
        private void InitFuncButtons(string status, string groupKey)
        {
            // Called only from InitRoomDetailUI, after DetailModel is set. Status and group key
            // are sent to the bba01 service as JSON.
            Dictionary<string, object> param = new()
            {
                { ParamKeyEnum.RoomStatus.ToString(), status},
                { ParamKeyEnum.GroupKey.ToString(), groupKey}
            };
            string model = JsonConvert.SerializeObject(param);
            RespJson resp = bba01Service.QueryFuncButtons(model);
            if (BusiCodeEnum.Success.Equals(resp.code))
            {
                // Replaces the whole button collection, so buttons from a previous status do not
                // carry over.
                this.SourceFuncButton = JsonConvert.DeserializeObject<ObservableCollection<FuncButtonViewModel>>(JsonConvert.SerializeObject(resp.data));
                // Runs only after the new collection is in place. On failure the old buttons stay
                // and only an error box appears.
                this.JoinFuncButtons();
            }
            else
            {
                this.ShowErrMsg(resp.message);
            }
        }


        /// <summary>
        /// 撤台
        /// </summary>
        public async void CancelRoomFunc()
        {
            MessageBoxDef mb1 = DataUtils.GetMessageBoxDefFunc2(FuncNameEnum.CancelRoom);
            // Only an explicit "no" aborts. Every other dialog result goes on to cancel the room.
            if (ResultEnumValue.no.Equals(MessageBoxHelper.ShowDialog(mb1)))
            {
                return;
            }

            // The request sends the room id from the loaded model plus the logged-in employee
            // code, so DetailModel must already be loaded.
            Dictionary<string, object> param = new()
            {
                { ParamKeyEnum.RoomId.ToString(), DetailModel.id },
                { ParamKeyEnum.EmpId.ToString(), LoginInfoDef.EmployeeCode },
            };
            var model = JsonConvert.SerializeObject(param);
            MessageBoxDef m2 = DataUtils.GetMessageBoxDef($"{FuncNameEnum.CancelRoom.GetMsgName()}{InfoMessageConstant.SUCCESS}");

            //sync
            var responseResult = RoomAction(() => bba01Service.CancelRoom(param));
            // Failure shows the service's message and neither reloads nor closes the screen.
            if (BusiCodeEnum.Success.Equals(responseResult.code))
            {
                // The success box gates the follow-up steps. If the user does not answer yes, the
                // cancellation stands but the screen stays stale and open.
                if (ResultEnumValue.yes.Equals(MessageBoxHelper.ShowDialog(m2)))
                {
                    // Refreshes the detail before the close handler runs, which skips the
                    // card-face request.
                    InitRoomDetailUI(roomId, false);
                    view.OnCloseFunc();
                }
            }
            else
            {
                ShowErrMsg(responseResult.message);
            }
        }


        /// <summary>
        /// 结算
        /// </summary>
        public void OnClickSettle()
        {
            // Opens the settle window for DetailRoom. It does not read DetailModel directly.
            RoomFunctionID.ShowWindow(RoomFunctionID.Settle, DetailRoom);
        }

        /// <summary>
        /// 房间消费
        /// </summary>
        /// <param name="obj"></param>
        public void OnQueryRoomCons(object obj)
        {
            // The command parameter is ignored. Every invocation opens the consumption window for
            // DetailRoom.
            RoomFunctionID.ShowWindow(RoomFunctionID.Consume, DetailRoom);
        }

        /// <summary>
        ///重计时
        /// </summary>
        /// <param name="e"></param>
        private async void OnResetTime(object e)
        {
            // Unlike cancel room and cancel team, resetting time asks for no confirmation. It
            // sends the request at once.
            Dictionary<string, object> param = new()
            {
                { ParamKeyEnum.RoomId.ToString(), DetailModel.id },
                { ParamKeyEnum.EmpId.ToString(), LoginInfoDef.EmployeeCode }
            };
            var model = JsonConvert.SerializeObject(param);
            MessageBoxDef m2 = DataUtils.GetMessageBoxDef($"{FuncNameEnum.ResetTime.GetMsgName()}{InfoMessageConstant.SUCCESS}");

            //sync
            var responseResult = RoomAction(() => bba01Service.ResetRoomTime(param));
            if (BusiCodeEnum.Success.Equals(responseResult.code))
            {
                // The detail reloads only when the success box is answered yes. The screen stays
                // open afterwards.
                if (ResultEnumValue.yes.Equals(MessageBoxHelper.ShowDialog(m2)))
                {
                    InitRoomDetailUI(roomId, false);
                }
            }
            else
            {
                ShowErrMsg(responseResult.message);
            }
        }

        /// <summary>
        /// 撤团
        /// </summary>
        public async void CancelTeam()
        {
            MessageBoxDef mb1 = DataUtils.GetMessageBoxDefFunc(FuncNameEnum.CancelTeam);
            // Again only "no" aborts. This uses the other message-box builder,
            // GetMessageBoxDefFunc, and not the Func2 variant used for cancelling a room.
            if (ResultEnumValue.no.Equals(MessageBoxHelper.ShowDialog(mb1)))
            {
                return;
            }

            // Besides the room and employee, the guest-info id from the loaded model is sent to
            // SplitRoom.
            Dictionary<string, object> param = new()
            {
                { ParamKeyEnum.RoomId.ToString(), DetailModel.id },
                { ParamKeyEnum.RoomGuestGInfoId.ToString(), DetailModel.roomGuestInfoId },
                { ParamKeyEnum.EmpId.ToString(), LoginInfoDef.EmployeeCode }
            };
            var model = JsonConvert.SerializeObject(param);
            MessageBoxDef m2 = DataUtils.GetMessageBoxDef($"{FuncNameEnum.CancelTeam.GetMsgName()}{InfoMessageConstant.SUCCESS}");

            //sync
            var responseResult = RoomAction(() => bba01Service.SplitRoom(param));
            // On success and a yes answer the detail reloads without closing. On failure only the
            // service message is shown.
            if (BusiCodeEnum.Success.Equals(responseResult.code))
            {
                if (ResultEnumValue.yes.Equals(MessageBoxHelper.ShowDialog(m2)))
                {
                    InitRoomDetailUI(roomId, false);
                }
            }
            else
            {
                ShowErrMsg(responseResult.message);
            }
        }

        /// <summary>
        /// 取消作业
        /// </summary>
        private void CancelCheck()
        {
            // Closes the view directly, with no confirmation and no service call.
            view.Close();
        }

        /// <summary>
        /// 界面提示
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg, bool isFlg = false)
        {
            // Wraps any text, service messages and exception messages alike, in a modal box. The
            // call blocks until the user dismisses it.
            MessageBoxDef m = DataUtils.GetMessageBoxDef(msg);
            MessageBoxHelper.ShowDialog(m);
        }

        /// <summary>
        /// 置Dnd
        /// </summary>
        private void OnClickDnd()
        {
            // Passes the do-not-disturb label to SendNotice and shows the result in a modal notice
            // window. The screen is not reloaded afterwards.
            Window window = new NoticeView(SendNotice("免打扰"));
            window.ShowDialog();
        }

        /// <summary>
        /// 置Mur
        /// </summary>
        private void OnClickMur()
        {
            // Same flow as OnClickDnd, but with the cleaning label.
            Window window = new NoticeView(SendNotice("清理"));
            window.ShowDialog();
        }

        /// <summary>
        /// 勾违和
        /// </summary>
        private void OnClickMistake()
        {
            // Hands the current model instance to the modal edit dialog. Nothing here reloads the
            // detail once the dialog closes.
            Window window = new EditMistakeView(this.DetailModel);
            window.ShowDialog();
        }
    }
}
