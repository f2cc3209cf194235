/*
 * Drives the room detail window's function panels and room operations. The constructor stores the
 * room id, creates the services, binds each command to its handler, loads the room detail, and
 * fetches the mergeable rooms on a background task that hands its result back to the UI thread.
 * JoinFuncButtons attaches a panel view to each function button. Selecting a panel through
 * CurrentFuncView stops card reading in the previous conversion panel and starts it for the new
 * one. Operations go through Act: on success it shows a message, reloads the detail and closes the
 * panel; on an exception it shows the exception's message. MergeRooms gets its result back from
 * the dialog through RoomControl.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using BBA01.Models;
using BBA01.Services;
using BBA01.ViewModel.RoomDetial1;
using BBA01.Views;
using BN_Base.Commands;
using DRAROTRA.Models;
using MaterialDesignThemes.Wpf;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 房间详情: 左侧功能按钮的面板 (备注、加时、换房、钟点/全天、拆卡拆房、并房) 与房间操作
    /// </summary>
    public partial class RoomDetail1ViewModel
    {
        /// <summary>
        /// 加时面板使用的房间计时
        /// </summary>
        public class RoomTimeInfo
        {
            public string HourRoomDiscText { get; set; }
            /// <summary>
            /// 首段时长 (分钟)
            /// </summary>
            public string FstTypeHours { get; set; } = "0";
        }

        public class RoomTimeModel
        {
            public RoomTimeInfo RoomDetailM { get; } = new RoomTimeInfo();
        }

        /// <summary>
        /// 并房面板选中的房间
        /// </summary>
        public class MergeRoomTarget
        {
            public ObservableCollection<CanMergeRoomViewModel> SourceMergeRoom { get; } = new ObservableCollection<CanMergeRoomViewModel>();
        }

        /// <summary>
        /// 面板结果: 同一键多次加入时合并
        /// </summary>
        public class RoomControlSet : Dictionary<string, List<string>>
        {
            /// <summary>
            /// Hides Dictionary.Add with `new`, so merging only happens when the call is made
            /// through a RoomControlSet reference; through a Dictionary or IDictionary reference, a
            /// duplicate key still throws. For example, Add("MERGE", [a]) followed by Add("MERGE",
            /// [b]) leaves [a, b]. On the first add the caller's own list is stored, so later adds
            /// append to that same list.
            /// </summary>
            public new void Add(string key, List<string> values)
            {
                if (TryGetValue(key, out List<string> list))
                    list.AddRange(values);
                else
                    base.Add(key, values);
            }
        }

        /// <summary>
        /// 可并房间 (GetCanMergeRoomList)
        /// </summary>
        public class MergeRoomSource
        {
            public List<CanMergeRoomModel> CanMergeRoom { get; set; } = new List<CanMergeRoomModel>();
        }

        private string roomId;
        private bool isOpenSetRemark;

        public RoomTimeModel Model { get; } = new RoomTimeModel();
        public MergeRoomTarget CanMergeRoom { get; } = new MergeRoomTarget();
        public MergeRoomSource SourceRoomModel { get; } = new MergeRoomSource();

        /// <summary>
        /// 面板的结果 (如 "MERGE": 要并入的组)
        /// </summary>
        public RoomControlSet RoomControl { get; } = new RoomControlSet();

        public ObservableCollection<FuncButtonViewModel> FuncItemViewModelList => SourceFuncButton;

        public UserControl CurrentFuncView
        {
            get { return SelectView as UserControl; }
            set
            {
                // SelectView is assigned before OnFuncViewSelected runs, so the hook sees the new
                // panel already in place.
                SelectView = value;
                OnFuncViewSelected(value);
            }
        }

        /// <summary>
        /// 全天转钟点面板 (选中时建立, 读手牌与员工卡)
        /// </summary>
        public RestChgMassViewModel RestChgMass
        {
            get { return restChgMass; }
            private set { restChgMass = value; OnPropertyChanged(); }
        }

        private RestChgMassViewModel restChgMass;

        /// <summary>
        /// 选中面板: 转换面板读卡, 离开时停止读卡
        /// </summary>
        private void OnFuncViewSelected(UserControl funcView)
        {
            // Card reading in both conversion panels stops before the switch. RestChgMass is
            // created anew each time its view is chosen and set to null for any other panel.
            // MassChgRest only starts reading when RESTMassChangeMain1 is chosen.
            RestChgMass?.StopReadingCardMode();
            MassChgRest?.StopReadingCardMode();
            RestChgMass = funcView is RestChgMassView ? new RestChgMassViewModel(this) : null;
            if (funcView is Views.RoomDetial1.RESTMassChangeMain1)
                MassChgRest?.SetReadCard();
        }

        /// <summary>
        /// 房间条码 (房号)
        /// </summary>
        public string ScanCodeText => DetailModel?.roomNo;

        public bool IsOpenSetRemark
        {
            get { return isOpenSetRemark; }
            set
            {
                isOpenSetRemark = value;
                OnPropertyChanged();
                // Closing the remark panel also closes whichever function panel is open.
                if (!value)
                    CurrentFuncView = null;
            }
        }

        public string RemarkText
        {
            get { return DetailModel?.remark; }
            // Writes go to Remark, but reads come from DetailModel.remark, so a written value does
            // not show here until the detail is reloaded.
            set { Remark = value; }
        }

        public DelegateCommand ChangeRoomHourDiscCommand { get; set; }
        public DelegateCommand OnCancelRoomCommand { get; set; }
        public DelegateCommand OnCancelTeamCommand { get; set; }
        public DelegateCommand OnSettleCommand { get; set; }
        public DelegateCommand OnChangePlanCommand { get; set; }
        public DelegateCommand OnLeaveRoomCommand { get; set; }
        public DelegateCommand OnDndCommand { get; set; }
        public DelegateCommand OnMurCommand { get; set; }
        public DelegateCommand OnMistakeCommand { get; set; }
        public DelegateCommand OnMergeRoomCommand { get; set; }

        /// <summary>
        /// 房间详情窗口: 取房间详情、费用、功能按钮
        /// </summary>
        public RoomDetail1ViewModel(RoomDetail1View view, string roomId) : this(view)
        {
            this.roomId = roomId;
            this.bba01Service = new BBA01Service();
            this.baa01Service = new BAA01Service();
            this.ChangeRoomHourDiscCommand = new DelegateCommand(o => AddTime(o as string));
            this.OnResetTimeCommand = new DelegateCommand(OnResetTime);
            this.OnCancelRoomCommand = new DelegateCommand(o => CancelRoomFunc());
            this.OnCancelTeamCommand = new DelegateCommand(o => CancelTeam());
            this.OnSettleCommand = new DelegateCommand(o => OnClickSettle());
            this.OnChangePlanCommand = new DelegateCommand(o => ShowChangePlanPanel());
            this.OnLeaveRoomCommand = new DelegateCommand(o => ShowLeavePanel());
            this.OnDndCommand = new DelegateCommand(o => OnClickDnd());
            this.OnMurCommand = new DelegateCommand(o => OnClickMur());
            this.OnMistakeCommand = new DelegateCommand(o => OnClickMistake());
            this.OnMergeRoomCommand = new DelegateCommand(o => MergeRooms());
            InitRoomDetailUI(roomId);
            // Runs LoadPanelData on the thread pool so the constructor does not wait for the
            // merge-list request.
            Task.Run(() => LoadPanelData());
            // The panel is static, so the subscription lasts beyond this window. The Closed
            // handler below removes it.
            RestRoomMainView.tpePnl1.Shown += OnMainPanelShown;
            view.Closed += (s, e) =>
            {
                RestRoomMainView.tpePnl1.Shown -= OnMainPanelShown;
                // Stops card reading in the conversion panels when the window closes.
                OnFuncViewSelected(null);
            };
        }

        /// <summary>
        /// 面板返回主面板
        /// </summary>
        private void OnMainPanelShown(RestRoomMainView.PanelSlot slot)
        {
            CurrentFuncView = null;
        }

        /// <summary>
        /// 看板上的房间 (打开消费、结账等窗口用)
        /// </summary>
        public RoomModel DetailRoom
        {
            // Builds a new RoomModel on every read. The id falls back to roomId when there is no
            // detail. cardnos joins the card numbers with commas, e.g. "A01,A02", and is "" when
            // there are no cards.
            get { return new RoomModel { id = DetailModel?.id ?? roomId, code = DetailModel?.roomNo, start_time = DetailModel?.startTime, cardnos = string.Join(",", (DetailModel?.cardlist ?? new List<CardInfo>()).Select(c => c.cardno)) }; }
        }

        /// <summary>
        /// 可并房间
        /// </summary>
        private void LoadPanelData()
        {
            try
            {
                // A null reply is replaced by an empty list.
                var merge = bba01Service.GetCanMergeRoomList(new { roomId = roomId }) ?? new List<CanMergeRoomModel>();
                // Invoke blocks the background task until the UI thread has assigned the list.
                // When Application.Current is null, nothing is assigned.
                System.Windows.Application.Current?.Dispatcher.Invoke(() =>
                {
                    SourceRoomModel.CanMergeRoom = merge;
                    StateChanged();
                });
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the mergeable list stays as it was.
                BN_Utils.LogHelper.Instance.Error("房间面板数据加载失败", ex);
            }
        }

        /// <summary>
        /// 功能按钮所对应的面板
        /// </summary>
        public void JoinFuncButtons()
        {
            foreach (var button in SourceFuncButton ?? new ObservableCollection<FuncButtonViewModel>())
            {
                button.vm = this;
                button.BackColor = "#737373";
                button.ForeColor = "#ffffff";
                // A button whose FuncCode matches none of these cases keeps the FuncView it
                // already had.
                switch (button.FuncCode)
                {
                    case "Remark": button.FuncView = new RoomRemarkView(this); break;
                    case "AddTime": button.FuncView = new RestAddTimeView(this); break;
                    case "ChangeRoom": button.FuncView = new RestChangeRoomView(this); break;
                    case "RestToMass": button.FuncView = new RestChgMassView(this); break;
                    case "MassToRest": button.FuncView = MassChgRestPanel(); break;
                    case "MassChangeRoom": button.FuncView = new MassChangeRoomView(MassChangeRoomPanel()); break;
                    case "MakeCard":
                        // The static Current is set before MakeCardViewModel is built.
                        BN_Utils.Services.RoomDetail1ViewModelService.Current = this;
                        button.FuncView = new MakeCardView(new MakeCardViewModel(this));
                        break;
                    case "BreakCard": button.FuncView = new RoomCardBreakView(this); break;
                    case "AddNewCard": button.FuncView = new AddNewCardView(this); break;
                }
            }
        }

        /// <summary>
        /// 房间操作 (撤台、重计时、撤团) 的结果
        /// </summary>
        private RespJson RoomAction(Action call)
        {
            try
            {
                call();
                return new RespJson { code = BusiCodeEnum.Success };
            }
            catch (Exception ex)
            {
                // Any exception is turned into code "9999" carrying the exception's message
                // instead of being thrown.
                return new RespJson { code = "9999", message = ex.Message };
            }
        }

        private void Act(Action call)
        {
            try
            {
                call();
                // Runs only when the call returns normally, so a failed operation leaves the
                // detail as it is and the panel open.
                LoadFrameTimeLeave();
            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 房间通知 (免打扰 / 清理): RoomCallWarning; 返回通知的结果
        /// </summary>
        private string SendNotice(string cont)
        {
            try
            {
                // Sends a single-room list with flg 1. The returned text is either the
                // confirmation or the exception's message.
                bba01Service.RoomCallWarning(new { roomIds = new List<string> { roomId }, flg = 1, cont = cont });
                return "已通知: " + cont;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 加时: 提交这次加的时长 (说明中是累计加长的时长, 减去已加的)
        /// </summary>
        private void AddTime(string remark)
        {
            // Submits the difference between the total added minutes and the minutes already
            // added. For example, if AddedMinutes returns 120 and FstTypeHours is "60", then 60 is
            // sent. FstTypeHours must hold an integer string, because it is parsed before Act
            // runs.
            int minutes = RoomTimeRule.AddedMinutes(remark) - int.Parse(Model.RoomDetailM.FstTypeHours);
            Act(() => bba01Service.RestAddTime(new { roomId = roomId, minutes = minutes, remark = remark }));
        }

        /// <summary>
        /// 设置房间备注
        /// </summary>
        public Task<RemarkResult> SetRemarkAsync(Dictionary<string, object> param)
        {
            return Task.Run(() =>
            {
                try
                {
                    // Writes roomId into the caller's dictionary, replacing any value already
                    // stored under that key.
                    param["roomId"] = roomId;
                    bba01Service.SetRemark(param);
                    return new RemarkResult { IsSuccess = true };
                }
                catch (Exception ex)
                {
                    return new RemarkResult { IsSuccess = false, MessageText = ex.Message };
                }
            });
        }

        public class RemarkResult
        {
            public bool IsSuccess { get; set; }
            public string MessageText { get; set; }
        }

        /// <summary>
        /// 并房: 在对话框中选择可并的组, 确定后并入
        /// </summary>
        private async void MergeRooms()
        {
            // Removes any selection left from an earlier dialog so that it cannot be merged again.
            RoomControl.Remove("MERGE");
            // Waits until the dialog closes. "RoomDetailDialog" must match the identifier of a
            // DialogHost in the window.
            await DialogHost.Show(new MergeRoomView(this), "RoomDetailDialog");
            if (RoomControl.TryGetValue("MERGE", out List<string> groups) && groups.Count > 0)
            {
                Act(() => bba01Service.MergeRoom(new { roomId = roomId, groupKeys = groups }));
            }
        }
    }
}
