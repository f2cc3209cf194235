using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 房态主界面: 房间看板与筛选 (状态/楼层/房型/超时/客源/特征), 读手牌/员工卡定位房间, MQTT 房态刷新
    /// </summary>
    public class BBA01MainViewModel : BaseViewModel, IHandCardExecute, IStaffCardExecute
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
        /// 分页
        /// </summary>
        public class BoardPager
        {
            private readonly BBA01MainViewModel vm;
            public BoardPager(BBA01MainViewModel vm) { this.vm = vm; }
            public int PageIndex { get; private set; } = 1;
            /// <summary>
            /// 每页房间数, 0 为全部
            /// </summary>
            public int PageSize { get; set; }
            public int PageCount { get; private set; } = 1;

            public void GotoPage(int pageIndex)
            {
                var rooms = vm.FilteredRooms;
                PageCount = PageSize <= 0 ? 1 : Math.Max(1, (rooms.Count + PageSize - 1) / PageSize);
                PageIndex = Math.Min(Math.Max(1, pageIndex), PageCount);
                var page = PageSize <= 0 ? rooms : rooms.Skip((PageIndex - 1) * PageSize).Take(PageSize).ToList();
                vm.SourceRoomInfo = new ObservableCollection<RoomInfoViewModel>(page);
                vm.OnPropertyChanged(nameof(vm.SourceRoomInfo));
            }
        }

        private List<RoomInfoViewModel> allRooms = new List<RoomInfoViewModel>();
        private MqttNetApi mqttApi;

        public IBBA01Service bba01Service { get; set; }
        public BBA01MainView view { get; set; }
        public RoomBoardFilter Filter { get; } = new RoomBoardFilter();
        public BoardPager Pager { get; }

        /// <summary>
        /// 当前状态筛选 (RoomBoardFilter.ALL_STATUS 为全部)
        /// </summary>
        public string CheckStatus
        {
            get { return Filter.Status; }
            set { Filter.Status = value; }
        }

        /// <summary>
        /// 当前房型
        /// </summary>
        public string TypeCode { get; set; }

        public List<BoardStaff> AllStaffs { get; set; } = new List<BoardStaff>();

        public ObservableCollection<RoomInfoViewModel> SourceRoomInfo { get; set; } = new ObservableCollection<RoomInfoViewModel>();
        public ObservableCollection<RoomStatusViewModel> SourceRoomStatus { get; set; } = new ObservableCollection<RoomStatusViewModel>();
        public List<RoomFloorViewModel> FloorTree { get; set; } = new List<RoomFloorViewModel>();
        public List<RoomTypeViewModel> SourceRoomType { get; set; } = new List<RoomTypeViewModel>();
        public List<RoomOverTimeViewModel> SourceRoomOverTime { get; set; } = new List<RoomOverTimeViewModel>();
        public List<RoomComeTypeViewModel> ComeTypeList { get; set; } = new List<RoomComeTypeViewModel>();
        public List<RoomFeatureViewModel> KFeatureList { get; set; } = new List<RoomFeatureViewModel>();

        public string SearchRoomNo
        {
            get { return Filter.RoomNo; }
            set { Filter.RoomNo = value; ReloadRoomList(); }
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
            get { return allRooms.Where(r => Filter.Matches(r.model)).ToList(); }
        }

        public DelegateCommand OnRefreshCommand { get; set; }
        public DelegateCommand OnClearFilterCommand { get; set; }
        public DelegateCommand OnKfMemberCommand { get; set; }

        public BBA01MainViewModel()
        {
            this.bba01Service = new BBA01Service();
            this.Pager = new BoardPager(this);
            this.OnRefreshCommand = new DelegateCommand(o => RefreshRooms());
            this.OnClearFilterCommand = new DelegateCommand(o => ClearFilter());
            this.OnKfMemberCommand = new DelegateCommand(o => ShowKfMember());
        }

        /// <summary>
        /// 界面加载: 取房态与筛选项, 开启读卡器与 MQTT
        /// </summary>
        public void Init(BBA01MainView view)
        {
            this.view = view;
            Common.bba01SnackBar = view.bba01SnackBar.MessageQueue;
            Task.Run(() =>
            {
                try
                {
                    LoadFilters();
                    LoadRooms();
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.Error("房态加载失败", ex);
                    ShowErrMsg(ex.Message);
                }
            });
            ActDllHandler.SetReadMode(this);
            StaffCardHandler.SetReadMode(this);
            InitMqtt();
            Messenger.Register("MoveRoom", MoveRoom);
        }

        /// <summary>
        /// 房间窗口关闭后: 读卡器交回房态界面
        /// </summary>
        public void ResumeReaders()
        {
            ActDllHandler.SetReadMode(this);
            StaffCardHandler.SetReadMode(this);
        }

        /// <summary>
        /// 界面卸载: 停止读卡与 MQTT
        /// </summary>
        public void Close()
        {
            if (ActDllHandler.Execute == this)
                ActDllHandler.StopReadMode();
            StaffCardHandler.StopReadMode();
            mqttApi?.MqttDestory();
            mqttApi = null;
            Messenger.Unregister("MoveRoom", MoveRoom);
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
            Dispatch(() =>
            {
                ClearFilter();
                SearchRoomNo = roomNo?.ToString();
            });
        }

        /// <summary>
        /// 筛选项: 楼层, 房型, 超时房间, 客源, 特征
        /// </summary>
        private void LoadFilters()
        {
            var floors = bba01Service.GetRoomFloor();
            var types = bba01Service.GetRoomType();
            var overTimes = bba01Service.GetRoomOverTime() ?? new List<RoomOverTimeModel>();
            var comeTypes = bba01Service.GetKfCustSrcList() ?? new List<KfComeTypeModel>();
            var features = bba01Service.KfGetFeatureList() ?? new List<KfFeatureModel>();
            Dispatch(() =>
            {
                FloorTree = floors.Select(f => WithReload(new RoomFloorViewModel(this) { model = f }, v => v.OnSelectedFloorCommand, (v, c) => v.OnSelectedFloorCommand = c)).ToList();
                SourceRoomType = types.Select(t => WithReload(new RoomTypeViewModel(this) { model = t }, v => v.OnSelectedTypeCommand, (v, c) => v.OnSelectedTypeCommand = c)).ToList();
                SourceRoomOverTime = overTimes.Select(o => new RoomOverTimeViewModel { model = o }).ToList();
                ComeTypeList = comeTypes.Select(c => WithReload(new RoomComeTypeViewModel(this, c), v => v.OnSelectedComeTypeCommand, (v, cmd) => v.OnSelectedComeTypeCommand = cmd)).ToList();
                KFeatureList = features.Select(f => WithReload(new RoomFeatureViewModel(this, f), v => v.OnSelectedRoomFeatureCommand, (v, c) => v.OnSelectedRoomFeatureCommand = c)).ToList();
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
            var waiting = RoomBoardFilter.WaitingByRoom(bba01Service.GetWaitingList());
            Dispatch(() =>
            {
                allRooms = rooms.Select(r => new RoomInfoViewModel(this, r, waiting)).ToList();
                AllStaffs = rooms.SelectMany(r => (r.staffnos ?? "").Split(','))
                    .Where(s => s.Trim().Length > 0).Distinct()
                    .Select(s => new BoardStaff { ID = s.Trim(), Name = s.Trim() }).ToList();
                var statuses = rooms.GroupBy(r => r.status).OrderBy(g => g.Key)
                    .Select(g => new RoomStatusViewModel(this)
                    {
                        TypeStatus = g.Key.ToString(),
                        TypeName = $"{g.First().statusStr}({g.Count()})",
                        IsChecked = CheckStatus == g.Key.ToString()
                    });
                SourceRoomStatus = new ObservableCollection<RoomStatusViewModel>(statuses);
                OnPropertyChanged(nameof(SourceRoomStatus));
                ReloadRoomList();
            });
        }

        /// <summary>
        /// 重新取房态
        /// </summary>
        public void RefreshRooms()
        {
            Task.Run(() =>
            {
                try
                {
                    LoadRooms();
                }
                catch (Exception ex)
                {
                    ShowErrMsg(ex.Message);
                }
            });
        }

        /// <summary>
        /// 按当前筛选重排房间 (状态、楼层、房型、超时、客源、特征)
        /// </summary>
        public void ReloadRoomList()
        {
            Filter.FloorName = FloorTree.FirstOrDefault(f => f.IsChecked)?.model?.name;
            Filter.TypeName = SourceRoomType.FirstOrDefault(t => t.IsChecked)?.model?.name;
            Filter.ComeType = ComeTypeList.FirstOrDefault(c => c.IsChecked)?.model?.srcName;
            Filter.Feature = KFeatureList.FirstOrDefault(f => f.IsChecked)?.model?.cont;
            Pager.GotoPage(1);
        }

        /// <summary>
        /// 清除筛选
        /// </summary>
        public void ClearFilter()
        {
            CheckStatus = RoomBoardFilter.ALL_STATUS;
            FloorTree.ForEach(f => f.IsChecked = false);
            SourceRoomType.ForEach(t => t.IsChecked = false);
            ComeTypeList.ForEach(c => c.IsChecked = false);
            KFeatureList.ForEach(f => f.IsChecked = false);
            foreach (var s in SourceRoomStatus)
                s.IsChecked = false;
            Filter.OnlyOverTime = false;
            Filter.RoomNo = null;
            Filter.CardNo = null;
            Filter.StaffNo = null;
            ReloadRoomList();
        }

        /// <summary>
        /// 读到手牌: 显示该手牌所在的房间
        /// </summary>
        public bool Execute(Dictionary<string, object> parameters)
        {
            object card = null;
            if (parameters == null || !(parameters.TryGetValue("handCard", out card) || parameters.TryGetValue("raw", out card)))
                return false;
            Dispatch(() =>
            {
                Filter.CardNo = card?.ToString();
                ReloadRoomList();
            });
            return true;
        }

        /// <summary>
        /// 读到员工卡: 显示该员工服务的房间
        /// </summary>
        public void StaffExecute(string rfid)
        {
            Dispatch(() =>
            {
                Filter.StaffNo = rfid;
                ReloadRoomList();
            });
        }

        /// <summary>
        /// 房态变更 (MQTT 主题 ROOMSTATUS) 时刷新
        /// </summary>
        private void InitMqtt()
        {
            if (string.IsNullOrEmpty(Common.mqttUrl))
                return;
            try
            {
                mqttApi = new MqttNetApi();
                mqttApi.MqttConnect(Common.mqttUrl, Common.mqttUserName, Common.mqttPassword, "bba01_" + Guid.NewGuid().ToString("N"),
                    (topic, payload) => RefreshRooms(), Common.mqttPort);
                mqttApi.MqttSubscribe(Common.mqttRoomStatus);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Error("房态 MQTT 连接失败", ex);
            }
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        public void ShowErrMsg(string msg, bool isFlg = false)
        {
            Dispatch(() => view?.bba01SnackBar.MessageQueue?.Enqueue(msg));
        }

        private static void Dispatch(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }
    }
}
