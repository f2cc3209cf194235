/*
 * Drives the room-status board. RefreshRooms loads rooms, waiting lists and reminders on a
 * background task, then inside AppInvoke.BnEventInvokeAuto replaces allRooms and calls
 * ReloadRoomList, which copies the checked floor, type, source and feature plus the search text
 * into Filter and has the pager rebuild SourceRoomInfo from the matching rooms. Hand-card reads,
 * staff-card reads, option commands and the "MoveRoom" message all end in ReloadRoomList, so
 * filtering never goes back to the server. Init subscribes to events, the messenger and the card
 * readers, and Close releases them again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.Views;
using BN_Base.Commands;
using BN_Base.Messaging;
using BN_Utils;
using BN_Utils.Log;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;
using Comm = BN_Base.Comm.Common;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 房态主界面: 房间看板与筛选 (状态/楼层/房型/超时/客源/特征), 读手牌/员工卡定位房间, MQTT 房态刷新, 分页, 会员转房
    /// </summary>
    public partial class BBA01MainViewModel
    {
        /// <summary>
        /// 员工 (编号, 姓名)
        /// </summary>
        public class BoardStaff
        {
            public string ID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// 分页: 房态只有一页, 显示符合筛选的全部房间
        /// </summary>
        public class BoardPager
        {
            private readonly BBA01MainViewModel vm;
            public BoardPager(BBA01MainViewModel vm) { this.vm = vm; }
            /// <summary>
            /// Fixed at 1: the board shows all matching rooms on a single page.
            /// </summary>
            public int PageIndex { get; } = 1;

            public void GotoPage(int pageIndex)
            {
                // A new collection replaces the old one on each call instead of being edited in
                // place, so the change notification below is what makes the board rebind.
                vm.SourceRoomInfo = new ObservableCollection<RoomInfoViewModel>(vm.FilteredRooms);
                vm.OnPropertyChanged(nameof(vm.SourceRoomInfo));
            }
        }

        /// <summary>
        /// Unfiltered rooms from the last load; LoadRooms swaps in a new list and FilteredRooms
        /// reads from it.
        /// </summary>
        private List<RoomInfoViewModel> allRooms = new List<RoomInfoViewModel>();
        private BoardPager pager;
        /// <summary>
        /// 房态加载中
        /// </summary>
        private bool loadLock;

        public BBA01MainView view { get; set; }
        public RoomBoardFilter Filter { get; } = new RoomBoardFilter();
        public BoardPager Pager { get { return pager ?? (pager = new BoardPager(this)); } }

        /// <summary>
        /// 当前状态筛选 (RoomBoardFilter.ALL_STATUS 为全部)
        /// </summary>
        public string CheckStatus
        {
            get { return Filter.Status; }
            // Setting the status does not reload the board; callers such as ClearFilter reload
            // afterwards.
            set { Filter.Status = value; }
        }

        /// <summary>
        /// 当前房型
        /// </summary>
        public string TypeCode { get; set; }

        public List<BoardStaff> AllStaffs { get; set; } = new List<BoardStaff>();
        public List<RoomFloorViewModel> FloorTree { get; set; } = new List<RoomFloorViewModel>();
        public List<RoomComeTypeViewModel> ComeTypeList { get; set; } = new List<RoomComeTypeViewModel>();
        public List<RoomFeatureViewModel> KFeatureList { get; set; } = new List<RoomFeatureViewModel>();

        /// <summary>
        /// 房号查找 (输入即筛选)
        /// </summary>
        public string SearchRoom
        {
            get { return SearchRoomNo; }
            // Each assignment refilters at once, so typing narrows the board one keystroke at a
            // time.
            set { SearchRoomNo = value; ReloadRoomList(); }
        }

        public bool IsOnlyOverTime
        {
            get { return Filter.OnlyOverTime; }
            set { Filter.OnlyOverTime = value; ReloadRoomList(); }
        }

        /// <summary>
        /// 符合筛选的房间
        /// </summary>
        public List<RoomInfoViewModel> FilteredRooms
        {
            // Builds a new list on every read by testing each loaded room's model against the
            // current Filter.
            get { return allRooms.Where(r => Filter.Matches(r.model)).ToList(); }
        }

        public DelegateCommand OnRefreshCommand { get; set; }
        public DelegateCommand OnKfMemberCommand { get; set; }

        /// <summary>
        /// 房间自动上锁 (开房时锁定房间)
        /// </summary>
        public bool RoomCtrlAutoLock { get; set; }

        /// <summary>
        /// 正在刷新房态
        /// </summary>
        public bool UpdateRoomHeadNow { get { return loadLock; } }

        internal IEnumerable<RoomInfoViewModel> AllRooms { get { return allRooms; } }

        private void InitBoard()
        {
            RegisterBrushes();
            this.OnRefreshCommand = new DelegateCommand(o => RefreshRooms());
            this.OnClickClearCommand = new DelegateCommand(o => ClearFilter());
            this.OnKfMemberCommand = new DelegateCommand(o => ShowKfMember());
        }

        /// <summary>
        /// 界面加载: 取房态与筛选项, 开启读卡器
        /// </summary>
        public void Init(BBA01MainView view)
        {
            this.view = view;
            // Hands the view's snack-bar message queue to the shared Common settings.
            Comm.bba01SnackBar = view.bba01SnackBar.MessageQueue;
            // Close removes this handler again, so Init and Close must be called in pairs.
            CommonEvents.PartialViewRefreshed += OnPartialViewRefreshed;
            // Filter options load on a background task; any failure is logged and shown here,
            // since nothing awaits the task.
            Task.Run(() =>
            {
                try
                {
                    LoadFilters();
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.Error("房态加载失败", ex);
                    ShowErrMsg(ex.Message);
                }
            });
            try
            {
                this.OnLoadView();
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Error("房态加载失败", ex);
                ShowErrMsg(ex.Message);
            }
            this.ResumeReaders();
            // Only messages keyed "MoveRoom" are handled; their value is the room number to jump
            // to.
            Messenger.Default.Register<KeyValuePair<string, object>>(this, m => { if (m.Key == "MoveRoom") MoveRoom(m.Value); });
        }

        /// <summary>
        /// 界面加载、房间窗口关闭后: 读卡器交给房态界面
        /// </summary>
        public void ResumeReaders()
        {
            this.StartReadingCardMode();
            StaffCardHandler.SetReadMode(this);
        }

        /// <summary>
        /// 界面卸载: 停止读卡与 MQTT
        /// </summary>
        public void Close()
        {
            // Hand-card reading is stopped only when this view model is still the reader's current
            // target, so another handler that has since taken the reader keeps it.
            if (ActDllHandler.Execute == this)
                this.StopReadingCardMode();
            StaffCardHandler.StopReadMode();
            this.StopMqtt();
            this.OnUnloadView();
            CommonEvents.PartialViewRefreshed -= OnPartialViewRefreshed;
            // Copied with ToList first, because each notice's Closed handler removes it from
            // WornNoticeList while the loop runs.
            WornNoticeList.ToList().ForEach(w => w.Close());
            Messenger.Default.Unregister(this);
        }

        private void OnPartialViewRefreshed(int updateFunc)
        {
            RefreshRooms();
        }

        /// <summary>
        /// 选择在住会员 (KfMemberView), 确定后转到其房间 ("MoveRoom")
        /// </summary>
        public async void ShowKfMember()
        {
            try
            {
                var list = await bba01Service.KfGetMemberList(new KfMemberModel { MemberKey = "" });
                new Views.OpenRoom2.KfMemberView(list).ShowDialog();
            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 转到房间: 清除筛选, 只显示该房号
        /// </summary>
        private void MoveRoom(object roomNo)
        {
            AppInvoke.BnEventInvokeAuto(() =>
            {
                // ClearFilter reloads once with everything cleared, then the SearchRoom setter
                // reloads again with only the room number; the setter raises no change
                // notification itself, hence the explicit call.
                ClearFilter();
                SearchRoom = roomNo?.ToString();
                OnPropertyChanged(nameof(SearchRoom));
            });
        }

        /// <summary>
        /// 筛选项: 楼层, 房型, 超时房间, 客源, 特征
        /// </summary>
        private void LoadFilters()
        {
            // All five lists are fetched on the background thread before any bound property
            // changes, so a failing fetch leaves the current options untouched.
            var floors = bba01Service.GetRoomFloor();
            var types = bba01Service.GetRoomType();
            var overTimes = bba01Service.GetRoomOverTime() ?? new List<RoomOverTimeModel>();
            var comeTypes = bba01Service.GetKfCustSrcList() ?? new List<KfComeTypeModel>();
            var features = bba01Service.KfGetFeatureList() ?? new List<KfFeatureModel>();
            AppInvoke.BnEventInvokeAuto(() =>
            {
                // Each option's command is wrapped by WithReload so that selecting it also
                // refilters the board.
                FloorTree = floors.Select(f => WithReload(new RoomFloorViewModel(this) { model = f }, v => v.OnSelectedFloorCommand, (v, c) => v.OnSelectedFloorCommand = c)).ToList();
                SourceRoomType = new ObservableCollection<RoomTypeViewModel>(types.Select(t => WithReload(new RoomTypeViewModel(this) { model = t }, v => v.OnSelectedTypeCommand, (v, c) => v.OnSelectedTypeCommand = c)));
                SourceRoomOverTime = new ObservableCollection<RoomOverTimeViewModel>(overTimes.Select(o => new RoomOverTimeViewModel { model = o }));
                ComeTypeList = comeTypes.Select(c => WithReload(new RoomComeTypeViewModel(this, c), v => v.OnSelectedComeTypeCommand, (v, cmd) => v.OnSelectedComeTypeCommand = cmd)).ToList();
                SourceFeature = new ObservableCollection<RoomFeatureViewModel>(features.Select(f => WithReload(new RoomFeatureViewModel(this, f), v => v.OnSelectedRoomFeatureCommand, (v, c) => v.OnSelectedRoomFeatureCommand = c)));
                KFeatureList = SourceFeature.ToList();
                // The over-time room codes are rebuilt from scratch so codes from an earlier load
                // do not linger.
                Filter.OverTimeRooms.Clear();
                overTimes.ForEach(o => Filter.OverTimeRooms.Add(o.code));
                OnPropertyChanged(nameof(FloorTree));
                OnPropertyChanged(nameof(SourceRoomType));
                OnPropertyChanged(nameof(SourceRoomOverTime));
                OnPropertyChanged(nameof(ComeTypeList));
                OnPropertyChanged(nameof(KFeatureList));
            });
        }

        /// <summary>
        /// 选项的命令执行后按选中的项重新筛选
        /// </summary>
        private T WithReload<T>(T item, Func<T, DelegateCommand> get, Action<T, DelegateCommand> set)
        {
            // The option's own command is captured before it is replaced; the new command runs it
            // with the item as parameter and then reloads, and when the item had no command it
            // only reloads.
            DelegateCommand command = get(item);
            set(item, new DelegateCommand(o =>
            {
                command?.Execute(item);
                ReloadRoomList();
            }));
            return item;
        }

        /// <summary>
        /// 从服务端取房间、待钟与状态
        /// </summary>
        private void LoadRooms()
        {
            var rooms = bba01Service.GetRoomList(new { status = "", floor = "", type = "" }) ?? new List<RoomModel>();
            // The waiting list is reshaped by RoomBoardFilter.WaitingByRoom once, and the result
            // is passed to every RoomInfoViewModel.
            var waiting = RoomBoardFilter.WaitingByRoom(bba01Service.GetWaitingList());
            ShowWornNotices();
            AppInvoke.BnEventInvokeAuto(() =>
            {
                allRooms = rooms.Select(r => new RoomInfoViewModel(this, r, waiting)).ToList();
                // The staff list is every distinct number found in the rooms' staffnos, with the
                // number also used as the name.
                AllStaffs = rooms.SelectMany(r => RoomBoardFilter.Split(r.staffnos)).Distinct()
                    .Select(s => new BoardStaff { ID = s, Name = s }).ToList();
                this.InitRoomStatus();
                foreach (var s in SourceRoomStatus)
                    s.IsChecked = CheckStatus == s.TypeStatus && s.TypeStatus != RoomBoardFilter.ALL_STATUS;
                OnPropertyChanged(nameof(SourceRoomStatus));
                ReloadRoomList();
            });
            this.UpdateData();
        }

        /// <summary>
        /// 已提示过的客房提醒
        /// </summary>
        private readonly HashSet<string> shownWorns = new HashSet<string>();

        /// <summary>
        /// 客房提醒 (KfGetWornsList): 新的提醒各以提示窗口 (KfWornNoticeView) 显示在房态上, 界面卸载时关闭
        /// </summary>
        private void ShowWornNotices()
        {
            List<KfWornModel> worns;
            try
            {
                // A failed fetch is logged and skipped so the rooms still load.
                worns = bba01Service.KfGetWornsList() ?? new List<KfWornModel>();
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Error("客房提醒加载失败", ex);
                return;
            }
            AppInvoke.BnEventInvokeAuto(() =>
            {
                // The Where runs lazily inside this loop, so a key is recorded as shown only when
                // the loop reaches it.
                foreach (KfWornModel worn in worns.Where(w => shownWorns.Add(w.Id ?? w.Code)))
                {
                    // The notice is owned by the window that contains the board once Init has set
                    // view; before that it has no owner.
                    var notice = new Views.OpenRoom2.KfWornNoticeView(worn.Code + " " + worn.Cont) { Owner = view != null ? System.Windows.Window.GetWindow(view) : null };
                    notice.Closed += (s, e) => WornNoticeList.Remove(notice);
                    WornNoticeList.Add(notice);
                    notice.Show();
                }
            });
        }

        /// <summary>
        /// 重新取房态
        /// </summary>
        public void RefreshRooms()
        {
            Task.Run(() =>
            {
                loadLock = true;
                try
                {
                    LoadRooms();
                }
                catch (Exception ex)
                {
                    ShowErrMsg(ex.Message);
                }
                finally
                {
                    loadLock = false;
                }
            });
        }

        /// <summary>
        /// 按当前筛选重排房间 (状态、楼层、房型、超时、客源、特征)
        /// </summary>
        public void ReloadRoomList()
        {
            // Only the first checked item in each list is used; with none checked the filter field
            // becomes null.
            Filter.FloorName = FloorTree.FirstOrDefault(f => f.IsChecked)?.model?.name;
            Filter.TypeName = SourceRoomType.FirstOrDefault(t => t.IsChecked)?.model?.name;
            Filter.ComeType = ComeTypeList.FirstOrDefault(c => c.IsChecked)?.model?.srcName;
            Filter.Feature = KFeatureList.FirstOrDefault(f => f.IsChecked)?.model?.cont;
            Filter.RoomNo = SearchRoomNo;
            Pager.GotoPage(1);
        }

        /// <summary>
        /// 清除筛选
        /// </summary>
        public void ClearFilter()
        {
            CheckStatus = RoomBoardFilter.ALL_STATUS;
            FloorTree.ForEach(f => f.IsChecked = false);
            foreach (var t in SourceRoomType)
                t.IsChecked = false;
            ComeTypeList.ForEach(c => c.IsChecked = false);
            KFeatureList.ForEach(f => f.IsChecked = false);
            foreach (var s in SourceRoomStatus)
                s.IsChecked = false;
            Filter.OnlyOverTime = false;
            // SearchRoomNo is set directly rather than through SearchRoom, so the board reloads
            // only once, at the end.
            SearchRoomNo = null;
            SearchCardNo = null;
            Filter.CardNo = null;
            Filter.StaffNo = null;
            ReloadRoomList();
        }

        /// <summary>
        /// 读到手牌: 显示该手牌所在的房间
        /// </summary>
        public void CheckListenCardKey(object parameters)
        {
            object card = null;
            var p = parameters as Dictionary<string, object>;
            // A dictionary must carry "handCard" or, failing that, "raw", or the read is ignored;
            // any other argument is itself used as the card number, so {"raw": 123} and a bare 123
            // both filter on "123".
            if (p != null && !(p.TryGetValue("handCard", out card) || p.TryGetValue("raw", out card)))
                return;
            AppInvoke.BnEventInvokeAuto(() =>
            {
                SearchCardNo = (card ?? parameters)?.ToString();
                Filter.CardNo = SearchCardNo;
                ReloadRoomList();
            });
        }

        /// <summary>
        /// 读到员工卡: 显示该员工服务的房间
        /// </summary>
        public bool CheckCommitProcess(string staffNo)
        {
            // The staff filter is applied even for an empty number; the return value only reports
            // whether a number was read.
            AppInvoke.BnEventInvokeAuto(() =>
            {
                Filter.StaffNo = staffNo;
                ReloadRoomList();
            });
            return !string.IsNullOrEmpty(staffNo);
        }

        /// <summary>
        /// 相部屋 (联房) 与团队: 取联房列表
        /// </summary>
        public void UpdateRoomType(string stayType)
        {
            Task.Run(() =>
            {
                try
                {
                    // stayType only appears in the failure log; each call loads the same group
                    // room list.
                    var groups = bba01Service.GroupRoomList() ?? new List<GroupRoomModel>();
                    AppInvoke.BnEventInvokeAuto(() =>
                    {
                        SourceGroupRoom = new ObservableCollection<GroupRoomViewModel>(groups.Select(g => new GroupRoomViewModel(this, g)));
                        OnPropertyChanged(nameof(SourceGroupRoom));
                    });
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.Error("联房加载失败 " + stayType, ex);
                }
            });
        }

        /// <summary>
        /// 清除当前功能
        /// </summary>
        private void CheckAfterCarPortMode()
        {
            this.SelectFunc = null;
        }

        /// <summary>
        /// 联房编号
        /// </summary>
        private string CreateUnionGroupNumber(string roomNo1, string roomNo2)
        {
            // Ordinal comparison makes the id independent of argument order: ("305", "201") gives
            // "201-305", and ("9", "12") gives "12-9" because '1' sorts before '9'.
            return string.Compare(roomNo1, roomNo2, StringComparison.Ordinal) <= 0 ? roomNo1 + "-" + roomNo2 : roomNo2 + "-" + roomNo1;
        }

        /// <summary>
        /// 重新取联房
        /// </summary>
        private Task<bool> RequestGroupRoom()
        {
            // Both calls start background tasks and return at once, so the completed true does not
            // mean the data has arrived.
            this.UpdateRoomType(StayType.Group);
            this.RefreshRooms();
            return Task.FromResult(true);
        }

        /// <summary>
        /// 客房异常 (门锁/房卡): 提示并刷新房态
        /// </summary>
        private void UpdateStatus(Dictionary<string, object> parameters, Action<object> after)
        {
            object msg;
            // The message is shown only when present and non-null; the board is refreshed in every
            // case, and the callback receives the same dictionary.
            if (parameters.TryGetValue(Const.KF_PARAMETERS.MESSAGE, out msg) && msg != null)
                ShowErrMsg(msg.ToString());
            RefreshRooms();
            after?.Invoke(parameters);
        }

        /// <summary>
        /// 房态服务器 (MQTT)
        /// </summary>
        private void SetMqttServer(MqttNetApi.MqttConfigOption opt)
        {
            // Each shared setting overrides the default only when set: an empty URL, a port of
            // zero or less, or a null user name or password keeps the value already in opt.
            opt.IP = string.IsNullOrEmpty(Comm.mqttUrl) ? opt.IP : Comm.mqttUrl;
            opt.Port = Comm.mqttPort > 0 ? Comm.mqttPort : opt.Port;
            opt.UserName = Comm.mqttUserName ?? opt.UserName;
            opt.Password = Comm.mqttPassword ?? opt.Password;
        }

        /// <summary>
        /// 服务地址已由登录设定
        /// </summary>
        private void GetControlUrl()
        {
            LogHelper.Instance.Log("房态 " + BN_Base.Net.NetUtil.ServerUrl);
        }

        /// <summary>
        /// 界面设定 (app.config appSettings)
        /// </summary>
        private string GetControlInfo(string key)
        {
            // Returns null when the key is absent from appSettings.
            return ConfigurationManager.AppSettings[key];
        }
    }
}
