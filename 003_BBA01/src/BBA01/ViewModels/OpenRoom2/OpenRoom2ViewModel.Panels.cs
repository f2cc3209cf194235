/*
 * Backs a window opened for one room, offering hourly and full-day opening by hand-card number,
 * plus occupy and clean status changes. The constructor wires the four commands, loads room
 * details, plans, occupancy types and the room's hand cards on a worker thread, and registers the
 * instance with the card reader. UI-bound values are assigned through AppInvoke. Every action goes
 * through Open, which on success stops card reading and requests the window to close, and on
 * failure shows the error and runs the panel's and the window's failure callbacks. Execute takes a
 * read card and routes it to the full-day or hourly path based on CommonCode.BtnNm.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BBA01.Models;
using BN_Base.Commands;
using BN_Utils;
using BN_Utils.Log;
using BN_Utils.Utils.HandCard;

namespace BBA01.ViewModels.OpenRoom2
{
    /// <summary>
    /// 开房窗口 (按房间打开): 钟点房 / 全天房 (手牌开房), 占用 / 清洁; 房间的手牌
    /// </summary>
    public partial class OpenRoom2ViewModel : IHandCardExecute
    {
        /// <summary>
        /// 当前功能按钮
        /// </summary>
        public class FuncCode
        {
            public string BtnNm { get; set; }
        }

        /// <summary>
        /// These are the window callbacks. Open passes 1 to closeAfter as the delay in seconds, and
        /// onFail runs after any failed action.
        /// </summary>
        private Action<int> closeAfter;
        private Action onFail;
        private string _massCardNumber;
        private string _restCardNumber;
        /// <summary>
        /// The error markers start collapsed. They become Visible on blank input or after a failed
        /// open.
        /// </summary>
        private Visibility _massErrorVisible = Visibility.Collapsed;
        private Visibility _restErrorVisible = Visibility.Collapsed;

        public string roomId { get; set; }
        public string roomNo { get; set; }
        /// <summary>
        /// Execute compares BtnNm with the full-day label and treats every other value, including
        /// null, as hourly.
        /// </summary>
        public FuncCode CommonCode { get; } = new FuncCode();

        public ObservableCollection<RoomPlanViewModel> SourceRoomPlan { get; set; } = new ObservableCollection<RoomPlanViewModel>();
        public RoomPlanViewModel SelectPlan { get; set; }
        public ObservableCollection<RoomOccupyModel> SourceOccType { get; set; } = new ObservableCollection<RoomOccupyModel>();
        public RoomOccupyModel SelectOccType { get; set; }

        /// <summary>
        /// 钟点房时长 (小时)
        /// </summary>
        public int MassHours { get; set; } = 1;

        public string massCardNumber
        {
            get { return _massCardNumber; }
            // These setters raise notification explicitly, so the UI also sees card numbers filled
            // in by Execute.
            set { _massCardNumber = value; OnPropertyChanged(); }
        }

        public Visibility massErrorVisible
        {
            get { return _massErrorVisible; }
            set { _massErrorVisible = value; OnPropertyChanged(); }
        }

        public string restCardNumber
        {
            get { return _restCardNumber; }
            set { _restCardNumber = value; OnPropertyChanged(); }
        }

        public Visibility restErrorVisible
        {
            get { return _restErrorVisible; }
            set { _restErrorVisible = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 钥匙模式: 发卡器上房卡的资料 (卡号, 房号, 住客号, 入住时间 yyMMddHHmm), 回车时交给 OnListenEnterCommand; 键不分大小写
        /// </summary>
        public Dictionary<string, object> KeyCard { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "cardno", "" }, { "RoomNo", "" }, { "GuestNo", "" }, { "ArriveDate", "" }
        };

        public string KeyCardNo
        {
            get { return KeyCard["cardno"] as string; }
            // KeyCardType is also notified because it is computed from this card number.
            set { KeyCard["cardno"] = value; OnPropertyChanged(); OnPropertyChanged(nameof(KeyCardType)); }
        }

        /// <summary>
        /// 触控模式: 发卡器识别的房卡类型 (交给 OnTouchAddCardCommand)
        /// </summary>
        public int KeyCardType => BN_Base.Common.GlobalPMSFunc.GetKeyCardType(KeyCardNo);

        public DelegateCommand OnOpenMassCommand { get; set; }
        public DelegateCommand OnOpenRestCommand { get; set; }
        public DelegateCommand OnOccupyCommand { get; set; }
        public DelegateCommand OnCleanCommand { get; set; }

        /// <param name="roomId">房间</param>
        /// <param name="closeAfter">开房成功: 若干秒后关闭窗口</param>
        /// <param name="onFail">开房失败</param>
        public OpenRoom2ViewModel(string roomId, Action<int> closeAfter, Action onFail) : this(null, 1)
        {
            this.roomId = roomId;
            this.closeAfter = closeAfter;
            this.onFail = onFail;
            // Each command ignores its parameter and calls the matching action.
            this.OnOpenMassCommand = new DelegateCommand(o => MassCardInputOverBaseInfoQuery());
            this.OnOpenRestCommand = new DelegateCommand(o => RestCardInputOverBaseInfoQuery());
            this.OnOccupyCommand = new DelegateCommand(o => ChgOccupy());
            this.OnCleanCommand = new DelegateCommand(o => ChgClean());
            // Loading runs on a worker thread so the window opens without waiting, and LoadRoom
            // moves its results onto the UI thread itself.
            Task.Run(() => LoadRoom());
            // Registers this instance, an IHandCardExecute, with the card reader. Open calls
            // StopReadMode after a successful action.
            ActDllHandler.SetReadMode(this);
        }

        /// <summary>
        /// 房间详情, 全天房方案, 占用类型, 房间的手牌
        /// </summary>
        private void LoadRoom()
        {
            try
            {
                // The service calls run on the worker thread, and only the property assignments
                // are moved to the UI thread.
                InitUIData(roomId);
                // Null results become empty lists, so the collections built from them are never
                // null.
                var plans = bba01Service.GetRoomPlanListNew(new { roomId = roomId }) ?? new List<RoomPlanModel>();
                var occTypes = bba01Service.GetRoomOccTypeList() ?? new List<RoomOccupyModel>();
                AppInvoke.BnEventInvokeAuto(() =>
                {
                    // roomNo keeps any value it already has and otherwise comes from the loaded
                    // room. The first plan and the first occupancy type are preselected, or null
                    // when none exist. These auto-properties raise no notification themselves, so
                    // each one is announced below.
                    roomNo = roomNo ?? roomModel?.roomNo;
                    SourceRoomPlan = new ObservableCollection<RoomPlanViewModel>(plans.Select(p => new RoomPlanViewModel { model = p }));
                    SelectPlan = SourceRoomPlan.FirstOrDefault();
                    SourceOccType = new ObservableCollection<RoomOccupyModel>(occTypes);
                    SelectOccType = SourceOccType.FirstOrDefault();
                    OnPropertyChanged(nameof(roomNo));
                    OnPropertyChanged(nameof(SourceRoomPlan));
                    OnPropertyChanged(nameof(SelectPlan));
                    OnPropertyChanged(nameof(SourceOccType));
                    OnPropertyChanged(nameof(SelectOccType));
                });
                // Starts the async card load without awaiting it, and that method logs its own
                // errors.
                LoadHandCards();
            }
            catch (Exception ex)
            {
                // A failure in any step, including InitUIData, skips the remaining steps and is
                // shown as a message on the UI thread.
                AppInvoke.BnEventInvokeAuto(() => ShowErrMsg(ex.Message));
            }
        }

        /// <summary>
        /// 房间的手牌 (IBAA01Service.GetHandCardDetailByRoomId)
        /// </summary>
        public async void LoadHandCards()
        {
            try
            {
                var cards = await baa01Service.GetHandCardDetailByRoomId(new { roomId = roomId });
                // A null result or a null Order gives an empty list, so each call replaces the
                // collection.
                AppInvoke.BnEventInvokeAuto(() => SourceRoomHandCard = new ObservableCollection<RCardViewModel>(
                    (cards?.Order ?? new List<DRAROTRA.Models.RoomHandCard>()).Select(c => new RCardViewModel { HandCard = c.HandCardCode })));
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the card list keeps its previous value.
                LogHelper.Instance.Error("房间手牌", ex);
            }
        }

        /// <summary>
        /// 钟点房: 手牌号输入完成后开房
        /// </summary>
        public void MassCardInputOverBaseInfoQuery()
        {
            // Blank input shows the hourly error marker and makes no service call.
            if (string.IsNullOrWhiteSpace(massCardNumber))
            {
                massErrorVisible = Visibility.Visible;
                return;
            }
            // The card number is trimmed before it is sent. The second action shows the hourly
            // error marker when the call returns false or throws.
            Open(() => bba01Service.OpenMassRoom(new { roomId = roomId, roomNo = roomNo, cardNo = massCardNumber.Trim(), hours = MassHours }),
                () => massErrorVisible = Visibility.Visible);
        }

        /// <summary>
        /// 全天房: 手牌号输入完成后按所选方案开房
        /// </summary>
        public void RestCardInputOverBaseInfoQuery()
        {
            if (string.IsNullOrWhiteSpace(restCardNumber))
            {
                restErrorVisible = Visibility.Visible;
                return;
            }
            // When no plan is selected, planId is sent as null.
            Open(() => bba01Service.OpenRestRoom(new { roomId = roomId, roomNo = roomNo, cardNo = restCardNumber.Trim(), planId = SelectPlan?.model?.id }),
                () => restErrorVisible = Visibility.Visible);
        }

        private void ChgOccupy()
        {
            // There is no panel-specific failure action, so a failure only runs onFail.
            Open(() => bba01Service.ChgOccupyRoom(new { roomId = roomId, occType = SelectOccType?.id }), null);
        }

        private void ChgClean()
        {
            Open(() => bba01Service.ChgCleanRoom(new { roomId = roomId }), null);
        }

        /// <summary>
        /// 执行开房 / 改房态: 成功后停止读手牌并关闭窗口, 失败时提示
        /// </summary>
        public void Open(Func<bool> call, Action failed)
        {
            try
            {
                // A false result reaches the failure path just as an exception does, but without
                // showing a message.
                if (call())
                {
                    // Card reading stops first, then the success text is shown through the same
                    // call used for errors, and the window is asked to close after 1 second.
                    ActDllHandler.StopReadMode();
                    ShowErrMsg("操作成功");
                    closeAfter?.Invoke(1);
                    return;
                }
            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
            // Reached after a false result or an exception: the panel's action runs first, then
            // the window's.
            failed?.Invoke();
            onFail?.Invoke();
        }

        /// <summary>
        /// 读到手牌: 填入当前功能的手牌号并开房
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            object card = null;
            // Prefers the "handCard" entry and falls back to "raw". With neither entry, or with
            // null parameters, it returns false and nothing runs.
            if (parameters == null || !(parameters.TryGetValue("handCard", out card) || parameters.TryGetValue("raw", out card)))
                return false;
            // The work is posted to the UI thread and true is returned at once, before the open
            // completes.
            AppInvoke.BnEventInvokeAuto(() =>
            {
                // Only the exact full-day label takes the full-day path, and any other button name
                // uses the hourly path.
                if (CommonCode.BtnNm == "全天房")
                {
                    restCardNumber = card?.ToString();
                    RestCardInputOverBaseInfoQuery();
                }
                else
                {
                    massCardNumber = card?.ToString();
                    MassCardInputOverBaseInfoQuery();
                }
            });
            return true;
        }
    }
}
