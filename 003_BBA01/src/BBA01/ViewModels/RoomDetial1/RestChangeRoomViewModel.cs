/*
 * View model for the room-change dialog opened from RoomDetail1ViewModel. It lists empty rooms
 * from RoomService and lets the user search a room number, which is checked through its room info.
 * Picking a room loads its plans for the stay's dates and fills the plan list, selecting the first
 * plan. OK moves the stay after a confirmation, refreshes the parent view model and closes the
 * dialog through the parent's RestChangeRoomView. The parent supplies RoomId, StayId,
 * SelectAreaDateRoom and EndDate. IsEnableClick is false while plans load and becomes true again
 * only after plans load successfully.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BN_Base.ViewModels;
using BBA01.Models;
using System.Collections.ObjectModel;
using BN_Base.Commons;
using BN_Base.Commands;
using BBA01.Service;
using MessageBoxDemo;
using BN_Base.Controls;
using BBA01.ViewModel.RoomDetial1;
using System.Windows.Controls;
using BN_Utils;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 空室一覧を管理する
    /// </summary>
    public partial class RestChangeRoomViewModel : BaseViewModel
    {
        #region プロパティ
        /// <summary>
        /// Its setter always receives a new collection rather than a changed one. GetRoomPlan uses
        /// this to narrow the list to the chosen room.
        /// </summary>
        private ObservableCollection<RoomEmptyViewModel> SourceEmptyRoom_;
        /// <summary>
        /// 隣室一覧
        /// </summary>
        public ObservableCollection<RoomEmptyViewModel> SourceEmptyRoom
        {
            get { return SourceEmptyRoom_; }
            set
            {
                if (SourceEmptyRoom_ == value)
                    return;
                SourceEmptyRoom_ = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<RoomPlanViewModel> SourceRoomPlan_;
        /// <summary>
        /// 使用可能部屋が複数あった場合の（可能）部屋プラン選択一覧
        /// </summary>
        public ObservableCollection<RoomPlanViewModel> SourceRoomPlan
        {
            get { return SourceRoomPlan_; }
            set
            {
                if (SourceRoomPlan_ == value)
                    return;
                SourceRoomPlan_ = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts true, but GetRoomPlan sets it to false on entry. It becomes true again only at
        /// the end of a successful plan load, so any failure leaves it false.
        /// </summary>
        private bool isEnableClick_ = true;
        /// <summary>
        /// 選択した後ボタンは複数回クリックすることを避ける為にを指定
        /// </summary>
        public bool IsEnableClick
        {
            get { return isEnableClick_; }
            set
            {
                if (isEnableClick_ == value)
                    return;
                isEnableClick_ = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// OnClickButton sends this as CleaningMovingClass: "3" when true and "2" when false.
        /// </summary>
        private bool isOldRoomNeedClean_ = true;
        /// <summary>
        /// 移動元の部屋をクリーニングが必要にする
        /// </summary>
        public bool IsOldRoomNeedClean
        {
            get { return isOldRoomNeedClean_; }
            set
            {
                if (isOldRoomNeedClean_ == value)
                    return;
                isOldRoomNeedClean_ = value;
                RaisePropertyChanged();
            }
        }

        private string SearchRoomNo_;
        /// <summary>
        /// 検索部屋番号
        /// </summary>
        public string SearchRoomNo
        {
            get { return SearchRoomNo_; }
            set
            {
                if (SearchRoomNo_ == value)
                    return;
                SearchRoomNo_ = value;
                // Every change, including the blanking done by OnListenEnter's error paths,
                // reloads the empty-room list using the new value as the filter before change
                // notification is raised.
                InitEmptyRoomList(value);
                RaisePropertyChanged();
            }
        }

        private RoomEmptyViewModel SelectEmptyRoom_;
        /// <summary>
        /// 選択した部屋番号
        /// </summary>
        public RoomEmptyViewModel SelectEmptyRoom
        {
            get { return SelectEmptyRoom_; }
            set
            {
                if (SelectEmptyRoom_ == value)
                    return;
                // A non-null selection starts GetRoomPlan for that room, which replaces
                // SourceEmptyRoom with a collection holding only that room. A null selection only
                // raises the notification.
                SelectEmptyRoom_ = value;
                RaisePropertyChanged();
                // 選択した部屋のプランを取得する
                if (value != null)
                    GetRoomPlan(value.RoomId);
            }
        }

        private RoomPlanViewModel SelectEmptyRoomPlan_;
        /// <summary>
        /// 部屋プラン選択一覧の最初のプランを指定
        /// </summary>
        public RoomPlanViewModel SelectEmptyRoomPlan
        {
            get { return SelectEmptyRoomPlan_; }
            set
            {
                if (SelectEmptyRoomPlan_ == value)
                    return;
                SelectEmptyRoomPlan_ = value;
                RaisePropertyChanged();
            }
        }

        private DelegateCommand onListenEnterCommand_;
        /// <summary>
        /// 部屋番号を入力した場合
        /// </summary>
        public DelegateCommand OnListenEnterCommand
        {
            get { return onListenEnterCommand_; }
            set
            {
                if (onListenEnterCommand_ == value)
                    return;
                onListenEnterCommand_ = value;
                RaisePropertyChanged();
            }
        }

        private DelegateCommand onClickButtonCommand_;
        /// <summary>
        /// ボタンを押下
        /// </summary>
        public DelegateCommand OnClickButtonCommand
        {
            get { return onClickButtonCommand_; }
            set
            {
                if (onClickButtonCommand_ == value)
                    return;
                onClickButtonCommand_ = value;
                RaisePropertyChanged();
            }
        }

        private DelegateCommand onTouchAddCardCommand_;
        /// <summary>
        /// 一部のケース、タッチカード追加
        /// </summary>
        public DelegateCommand OnTouchAddCardCommand
        {
            get { return onTouchAddCardCommand_; }
            set
            {
                if (onTouchAddCardCommand_ == value)
                    return;
                onTouchAddCardCommand_ = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Shared with the parent. It gives the origin room, the stay, the selected date range and
        /// the end date, and it owns the dialog window that OnClickButton closes.
        /// </summary>
        private RoomDetail1ViewModel roomViewModel_;
        public RoomDetail1ViewModel roomViewModel
        {
            get { return roomViewModel_; }
            set
            {
                if (roomViewModel_ == value)
                    return;
                roomViewModel_ = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region コンストラクター
        /// <summary>
        /// Only the search and button commands are created here. The empty-room list stays unset
        /// until InitEmptyRoomList runs or SearchRoomNo is assigned.
        /// </summary>
        public RestChangeRoomViewModel(RoomDetail1ViewModel roomViewModel)
        {
            OnListenEnterCommand = new DelegateCommand(OnListenEnter);
            OnClickButtonCommand = new DelegateCommand(OnClickButton);
            this.roomViewModel = roomViewModel;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 部屋検索
        /// </summary>
        private async void OnListenEnter(object e)
        {
            // 部屋番号が未入力場合、部屋一覧を取得する
            if (string.IsNullOrWhiteSpace(SearchRoomNo))
            {
                // A blank or whitespace-only search shows the full empty-room list, without
                // filtering, instead of checking one room.
                InitEmptyRoomList();
                return;
            }

            // 部屋情報取得
            var roomInfo = await RoomService.Instance.GetRoomInfo(SearchRoomNo);
            // A service error and a missing result are both handled the same way: show the error,
            // clear the search and stop.
            if (roomInfo.IsError || roomInfo.ResultData == null)
            {
                var message = MessageCommon.Instance.GetMessage(roomInfo, new string[] { "部屋", "部屋情報取得" });
                MessageBox.ShowDialog(message,
                    MessageBoxButtonJP.OK,
                    ((MessageErrorJP)message.Level).ToString(), null, "ErrorWindow");

                // Clearing the search goes through the SearchRoomNo setter, so the list reloads
                // with an empty string as the filter.
                SearchRoomNo = "";
                return;
            }

            // 清掃等不要
            if (roomInfo.ResultData.Rooms[0].Cleaning == false)
            {
                // Only the first entry in Rooms is checked. A room whose Cleaning flag is false is
                // rejected with EX6009.
                var message = MessageCommon.Instance.GetMessage("EX6009");
                MessageBox.ShowDialog(message,
                    MessageBoxButtonJP.OK,
                    ((MessageErrorJP)message.Level).ToString(), null, "ErrorWindow");

                SearchRoomNo = "";
                return;
            }

            // 部屋状態はIN不可
            if (roomInfo.ResultData.CheckinImpossible == true)
            {
                // Rooms flagged CheckinImpossible are rejected with EX6017. Rooms that pass all
                // three checks go on to plan loading using Rooms[0].Id.
                var message = MessageCommon.Instance.GetMessage("EX6017");
                MessageBox.ShowDialog(message,
                    MessageBoxButtonJP.OK,
                    ((MessageErrorJP)message.Level).ToString(), null, "ErrorWindow");

                SearchRoomNo = "";
                return;
            }

            // 部屋プランを取得する
            GetRoomPlan(roomInfo.ResultData.Rooms[0].Id);
        }

        /// <summary>
        /// OKかキャンセルを押下
        /// </summary>
        private async void OnClickButton(object e)
        {
            // The sender is expected to be a Button whose Tag tells OK apart from the other
            // button. Any other tag skips straight to closing the dialog.
            if((e as Button).Tag.ToString() == "OK")
            {
                // 選択した部屋プランをクリック場合
                if (SourceEmptyRoom != null && SourceEmptyRoom.Count > 0 && SourceRoomPlan != null && SourceRoomPlan.Count > 0)
                {
                    // 空室以外の場合、保存しない
                    if (SelectEmptyRoomPlan.ChangeRoomStatus.Classification != ChangeRoomStatus.Setting.Empty)
                    {
                        // Returns without closing the dialog when the selected plan's status is
                        // not Empty, so the user can choose again.
                        return;
                    }

                    // 部屋移動の確認メッセージを表示
                    var message = MessageCommon.Instance.GetMessage("QE0340", new string[] { "部屋", "部屋の状態" });
                    var result = MessageBox.ShowDialog(message,
                        MessageBoxButtonJP.YesNo,
                        ((MessageErrorJP)message.Level).ToString(), null, "QuestionWindow");
                    // Choosing No also keeps the dialog open, and nothing is saved.
                    if (result == MessageBoxResultJP.No)
                    {
                        return;
                    }

                    // 移動先の保存
                    var parameters = new Dictionary<string, object>();
                    parameters["StayId"] = roomViewModel.StayId;
                    parameters["RoomId"] = SelectEmptyRoomPlan.RoomId;
                    parameters["RoomTypeId"] = SelectEmptyRoomPlan.RoomTypeId;
                    parameters["MovingClass"] = "1";
                    // Besides the room and plan type, the move sends fixed class codes. Only the
                    // cleaning class depends on the checkbox.
                    parameters["CleaningMovingClass"] = IsOldRoomNeedClean == true ? "3" : "2";
                    parameters["LabelPrintClass"] = "2";
                    parameters["SpaceKeyScreenClass"] = "1";
                    var moveResult = await RoomService.Instance.MoveNotOnlyRoom(parameters);
                    // On failure the error is shown and the dialog stays open. The parent is not
                    // refreshed.
                    if (moveResult.IsError || moveResult.ResultData == null)
                    {
                        var errorMessage = MessageCommon.Instance.GetMessage(moveResult, new string[] { "予約情報", "登録" });
                        MessageBox.ShowDialog(errorMessage,
                            MessageBoxButtonJP.OK,
                            ((MessageErrorJP)errorMessage.Level).ToString(), null, "ErrorWindow");
                        return;
                    }

                    // Control then falls through to refresh the parent and close the dialog.
                    MessageCommon.Instance.SuccessUpdate("部屋移動");
                }
                // 部屋プランが未選択の場合、保存しない
                else if (SourceEmptyRoom != null && SourceEmptyRoom.Count > 0 && (SourceRoomPlan == null || SourceRoomPlan.Count == 0))
                {
                    // Rooms are listed but no plan was loaded, so EX6018 is shown and the dialog
                    // stays open. When the room list itself is null or empty, neither branch runs
                    // and OK just refreshes the parent and closes.
                    var message = MessageCommon.Instance.GetMessage("EX6018");
                    MessageBox.ShowDialog(message,
                        MessageBoxButtonJP.OK,
                        ((MessageErrorJP)message.Level).ToString(), null, "ErrorWindow");
                    return;
                }

                // Reloads the parent with its current room and stay. This runs after a successful
                // move and also when OK is pressed with no rooms listed.
                roomViewModel.InitData(false, roomViewModel.RoomId, roomViewModel.StayId, true);
            }

            // Runs for both OK and the other button once no branch has returned early.
            roomViewModel.RestChangeRoomView.DialogResult = true;
        }

        /// <summary>
        /// 隣室一覧にデータ準備
        /// </summary>
        /// <param name="roomNo"></param>
        public void InitEmptyRoomList(string roomNo = null)
        {
            // 空室を取得
            var emptyRooms = RoomService.Instance.GetEmptyRooms(roomNo);
            // A non-null message means the lookup failed. The error is shown and the existing list
            // is left unchanged.
            var message = MessageCommon.Instance.GetMessage(emptyRooms, new string[] { "空室", "空室情報取得" });
            if (message != null)
            {
                MessageBox.ShowDialog(message,
                    MessageBoxButtonJP.OK,
                    ((MessageErrorJP)message.Level).ToString(), null, "ErrorWindow");

                return;
            }

            // 移動元の部屋を削除--ただし、解除済み場合、移動元の部屋は含め
            var roomId = string.Format("{0}", roomViewModel.RoomId);
            // string.Format turns a null RoomId into "", which skips this step. Ids are compared
            // as strings, so any id type matches by its text.
            if (!string.IsNullOrEmpty(roomId))
            {
                // FindAll runs on a ToList copy, so removing from Rooms does not disturb the
                // search. Every entry matching the origin room is removed.
                var oldRooms = emptyRooms.ResultData.Rooms.ToList().FindAll(room => string.Format("{0}", room.Id) == roomId);
                foreach (var item in oldRooms)
                {
                    emptyRooms.ResultData.Rooms.Remove(item);
                }
            }

            // A fresh collection is assigned so the setter raises change notification for the new
            // list.
            SourceEmptyRoom = new ObservableCollection<RoomEmptyViewModel>();
            SourceEmptyRoom.InjectFrom(emptyRooms.ResultData.Rooms);
        }

        /// <summary>
        /// 部屋プランを取得する
        /// </summary>
        /// <param name="roomId"></param>
        public void GetRoomPlan(string roomId)
        {
            // Disables the button while plans load. The early returns below leave it disabled.
            IsEnableClick = false;

            // 空室をList
            var emptyRoomList = new List<RoomEmptyViewModel>();
            // The current entries are copied first because SourceEmptyRoom is replaced on the next
            // line.
            emptyRoomList.AddItems(SourceEmptyRoom);

            // 最初データを保存する
            SourceEmptyRoom = new ObservableCollection<RoomEmptyViewModel>();
            SourceEmptyRoom.InjectFrom(emptyRoomList.FindAll(room => room.RoomId == roomId));

            // 部屋プランを取得１
            var fromMonth = new DateTime(roomViewModel.SelectAreaDateRoom[0].Date.Year, roomViewModel.SelectAreaDateRoom[0].Date.Month, 1);
            // The request covers whole months. For example, selected dates from Mar 30 to Apr 2
            // give fromMonth Mar 1 and toMonth Apr 1.
            var toMonth = new DateTime(roomViewModel.SelectAreaDateRoom[roomViewModel.SelectAreaDateRoom.Count - 1].Date.Year, roomViewModel.SelectAreaDateRoom[roomViewModel.SelectAreaDateRoom.Count - 1].Date.Month, 1);
            var planResult = RoomService.Instance.GetRoomPlan(roomId, fromMonth, toMonth);
            var message = MessageCommon.Instance.GetMessage(planResult, new string[] { "部屋", "部屋プラン取得" });
            // On failure the old plan list and selection stay as they were and the button stays
            // disabled.
            if (message != null)
            {
                MessageBox.ShowDialog(message,
                    MessageBoxButtonJP.OK,
                    ((MessageErrorJP)message.Level).ToString(), null, "ErrorWindow");

                // 部屋プランを取得失敗場合別画面に遷移ができないです
                IsEnableClick = false;
                return;
            }

            // 空室は見つかった場合、該当部屋のプランをList
            var plans = new List<RoomPlanViewModel>();
            // The last selected date is excluded. For Mar 30 to Apr 2 the loop visits Mar 30, Mar
            // 31 and Apr 1. Days are matched by year, month and day, and plans with an empty
            // RoomId count for any room.
            for (DateTime date = roomViewModel.SelectAreaDateRoom[0].Date; date < roomViewModel.SelectAreaDateRoom[roomViewModel.SelectAreaDateRoom.Count - 1].Date; date = date.AddDays(1))
            {
                plans.AddItems(planResult.ResultData.Plans.Where(plan => plan.Date.Year == date.Year && plan.Date.Month == date.Month && plan.Date.Day == date.Day && (plan.RoomId == "" || plan.RoomId == roomId)));
            }

            // 部屋プラン取得２
            var endPlanResult = RoomService.Instance.GetRoomPlan(roomId, new DateTime(roomViewModel.EndDate.Year, roomViewModel.EndDate.Month, 1), new DateTime(roomViewModel.EndDate.AddDays(1).Year, roomViewModel.EndDate.AddDays(1).Month, 1));
            // The second request covers the month of EndDate through the month of the day after
            // it. For example, EndDate Apr 30 requests Apr 1 to May 1. Its plans are added with
            // only the room filter, with no date filter.
            var endMessage = MessageCommon.Instance.GetMessage(endPlanResult, new string[] { "部屋", "部屋プラン取得" });
            if (endMessage != null)
            {
                MessageBox.ShowDialog(endMessage,
                    MessageBoxButtonJP.OK,
                    ((MessageErrorJP)endMessage.Level).ToString(), null, "ErrorWindow");

                // 部屋プランを取得失敗場合別画面に遷移ができないです
                IsEnableClick = false;
                return;
            }

            // 空室の場合または使用中の場合
            plans.AddItems(endPlanResult.ResultData.Plans.Where(plan => plan.RoomId == "" || plan.RoomId == roomId));

            // 日付順に並べ替える
            plans = plans.OrderBy(e => e.Date).ToList();

            // 一番古い日付データールが０個の場合
            if (plans.Count == 0)
            {
                // Nothing matched in either request, so the plan list keeps its old contents and
                // the button stays disabled.
                IsEnableClick = false;
                return;
            }

            // プランIDの重複を削除
            plans = plans.GroupBy(plan => plan.RoomPlanId).Select(group => group.First()).ToList();

            // 一番古い日付データをList
            var firstDatePlans = new List<RoomPlanViewModel>();
            // Because plans were sorted by date before duplicates were removed, each RoomPlanId
            // keeps its earliest entry. plans[0] holds the earliest date, and these are all plans
            // on that date.
            firstDatePlans.AddItems(plans.FindAll(plan => plan.Date == plans[0].Date));

            // 期間の全日の場合、出来る一部屋タイプの一部屋プラン
            var availablePlans = new List<RoomPlanViewModel>();
            foreach (var item in firstDatePlans)
            {
                // After duplicate removal, the only entry sharing item's RoomPlanId is item
                // itself, so this inner loop tests whether item is valid.
                var found = 0;
                foreach (var item1 in plans)
                {
                    var isValidity = item1.IsValidity;
                    if (isValidity == true && item1.RoomPlanId == item.RoomPlanId)
                    {
                        availablePlans.Add(item1);
                        found = 1;
                        break;
                    }
                }

                // 空室一覧は空の場合 or 選択した部屋プランが期間の一部使用中場合、Only 見て候補を選ぶ
                if (found == 0)
                {
                    // The first invalid plan replaces everything collected so far and stops the
                    // loop. For example, first-date plans A valid, B invalid and C valid produce
                    // the list [B].
                    availablePlans = new List<RoomPlanViewModel>();
                    availablePlans.Add(item);
                    break;
                }
            }

            // 部屋プラン一覧は設定
            SourceRoomPlan = new ObservableCollection<RoomPlanViewModel>();
            // The first plan is then selected automatically, so OK acts on it unless the user
            // picks another.
            SourceRoomPlan.AddItems(availablePlans);
            SelectEmptyRoomPlan = SourceRoomPlan.FirstOrDefault();

            // This is reached only after both plan requests succeed and at least one plan was
            // found.
            IsEnableClick = true;
        }
        #endregion
    }
}
