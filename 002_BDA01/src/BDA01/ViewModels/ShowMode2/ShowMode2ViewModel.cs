/*
 * Drives the scheduling board. Refresh fetches work types, statuses, staff grouped by type, the
 * waiting queue, pending assignments, on-duty orders and unhandled service calls in one background
 * task, then refills each bound collection. Commands open modal windows, and the staff-operator
 * and batch dialogs reload the board once they close. The ExplorerRefreshing event and any
 * OnInTimeMessage also start a reload. The bottom-bar actions ArrangeAllRoom, StartAllServer and
 * StopAllServer make one service call per pending or on-duty order through RunAll, which shows a
 * server error and then reloads the board.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BDA01.Common;
using BDA01.IServices;
using BDA01.Messages;
using BDA01.Models;
using BDA01.ViewModels.StaffOperator;
using BDA01.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 排钟看板 (ShowMode2View): 工种/状态按钮与数量, 按工种分组的钟工, 等候队列, 待分配, 当值, 服务呼叫, 底部功能
    /// </summary>
    public class ShowMode2ViewModel : BaseViewModel
    {
        /// <summary>
        /// Every call on the board goes through this instance, and the setter lets another
        /// IBDA01Service replace it.
        /// </summary>
        public IBDA01Service bda01Service { get; set; } = new IServices.BDA01Service.BDA01Service();

        public ObservableCollection<JSStaffTypeViewModel> SourceStaffType { get; } = new ObservableCollection<JSStaffTypeViewModel>();

        public ObservableCollection<JSStaffStatusViewModel> SourceStaffStatus { get; } = new ObservableCollection<JSStaffStatusViewModel>();

        /// <summary>
        /// 按工种分组的钟工 (GetStaffListByMulti)
        /// </summary>
        public ObservableCollection<JsTypeViewModel> ChildJsTypes { get; } = new ObservableCollection<JsTypeViewModel>();

        /// <summary>
        /// 看板的钟工分组 (JSStaffViewModel 按 SourceTypeStaffsInfo → ChildJsTypes → ChildStaffs 找同一钟工)
        /// </summary>
        public ShowMode2ViewModel[] SourceTypeStaffsInfo => new[] { this };

        /// <summary>
        /// BDA01Model.ViewModel: 看板本身
        /// </summary>
        public ShowMode2ViewModel ViewModel => this;

        /// <summary>
        /// 等候队列 (按 JsonIndex 排序)
        /// </summary>
        public List<JSOnWaitingModel> JSOnWaitingList { get; set; } = new List<JSOnWaitingModel>();

        /// <summary>
        /// Rebuilt from JSOnWaitingList on each Refresh, so both keep the same JsonIndex order.
        /// </summary>
        public ObservableCollection<JSOnWaitingViewModel> SourceWaiting { get; } = new ObservableCollection<JSOnWaitingViewModel>();

        public ObservableCollection<JSOnAssignViewModel> SourceAssign { get; } = new ObservableCollection<JSOnAssignViewModel>();

        public ObservableCollection<JSOndutyViewModel> SourceOnduty { get; } = new ObservableCollection<JSOndutyViewModel>();

        public ObservableCollection<ServiceCallViewModel> SourceServiceCall { get; } = new ObservableCollection<ServiceCallViewModel>();

        /// <summary>
        /// 底部功能: 01 安排位置, 02 开始所有, 03 停止所有
        /// </summary>
        public ObservableCollection<MoreFuncViewModel> SourceMoreFunc { get; } = new ObservableCollection<MoreFuncViewModel>();

        /// <summary>
        /// Updated by ArrangeAllRoom after the batch has run, including when one of the calls
        /// failed.
        /// </summary>
        private string _currentRoomNo = string.Empty;
        /// <summary>
        /// 当前房间 (最近安排的房间)
        /// </summary>
        public string CurrentRoomNo
        {
            get { return _currentRoomNo; }
            set { SetProperty(ref _currentRoomNo, value); }
        }

        private bool _isShowAssignRoom;
        /// <summary>
        /// 显示待分配列表
        /// </summary>
        public bool IsShowAssignRoom
        {
            get { return _isShowAssignRoom; }
            set { SetProperty(ref _isShowAssignRoom, value); }
        }

        /// <summary>
        /// 返回看板: 重新加载
        /// </summary>
        public DelegateCommand CommandBack { get; }

        /// <summary>
        /// 打开选中钟工的操作窗口
        /// </summary>
        public DelegateCommand OnClickStaffOperatorCommand { get; }

        /// <summary>
        /// 报班 (交收位置) 窗口
        /// </summary>
        public DelegateCommand OnClickPositionCommand { get; }

        /// <summary>
        /// 批量钟工操作窗口
        /// </summary>
        public DelegateCommand OnClickBatchClockCommand { get; }

        /// <summary>
        /// 等候的单改项目 (EditJsWaitItemView), 参数为等候的单
        /// </summary>
        public DelegateCommand OnEditWaitItemCommand { get; }

        public ShowMode2ViewModel()
        {
            // The command parameter must be a JSOnWaitingViewModel, or the cast throws. The dialog
            // edits that row's model.
            OnEditWaitItemCommand = new DelegateCommand(o => new EditJsWaitItemView(((JSOnWaitingViewModel)o).model) { Owner = App.Current?.MainWindow }.ShowDialog());
            CommandBack = new DelegateCommand(o => Refresh());
            OnClickStaffOperatorCommand = new DelegateCommand(o => OpenStaffOperator(CurrentStaff));
            OnClickPositionCommand = new DelegateCommand(o => new JsPositionView { Owner = App.Current?.MainWindow }.ShowDialog());
            // The reload starts only after the modal batch window closes, and it is not awaited.
            OnClickBatchClockCommand = new DelegateCommand(o => { new BatchClockView { Owner = App.Current?.MainWindow }.ShowDialog(); _ = Refresh(); });
            // 修改窗口 (RefreshExplorer) 改了钟工后重新加载
            ExplorerRefreshing += () => { _ = Refresh(); };
            // 等候的单分配成功 (EditJsWaitingViewModel) 后重新加载
            MessengerInstance.Register<OnInTimeMessage>(this, m => { _ = Refresh(); });
            // Each code and name pair becomes a bottom-bar entry that holds a reference back to
            // this board.
            foreach (var func in new[] { new[] { "01", "安排位置" }, new[] { "02", "开始所有" }, new[] { "03", "停止所有" } })
            {
                SourceMoreFunc.Add(new MoreFuncViewModel(this) { FuncCode = func[0], FuncName = func[1] });
            }
        }

        /// <summary>
        /// 选中的钟工
        /// </summary>
        public JSStaffViewModel CurrentStaff => ChildJsTypes.Select(t => t.CurrentStaff).FirstOrDefault(s => s != null);

        /// <summary>
        /// 从服务器加载看板
        /// </summary>
        public async Task Refresh()
        {
            try
            {
                // The seven calls run one after another on a thread-pool thread. Each null result
                // becomes an empty list, so the Reset calls below never receive null.
                var data = await Task.Run(() => new
                {
                    types = bda01Service.GetWorkTypeList()?.worktype ?? new List<JSStaffTypeModel>(),
                    status = bda01Service.GetWorkStatusList()?.workstatus ?? new List<JSStaffStatusModel>(),
                    staff = bda01Service.GetStaffListByMulti(new { }) ?? new List<JSStaffListWithTypeModel>(),
                    waiting = bda01Service.GetWaitingList() ?? new List<JSOnWaitingModel>(),
                    assign = bda01Service.GetAssignList()?.assignList ?? new List<JSOnAssignModel>(),
                    onduty = bda01Service.GetOndutyList()?.ondutyList ?? new List<JSOndutyTaskModel>(),
                    calls = bda01Service.GetUnDealCallList(new { })?.roomList ?? new List<BDA01.Dto.UnDealCallRoom>()
                });
                // The collections are refilled after the await on the captured context, which is
                // the UI thread when Refresh is started from a command.
                Reset(SourceStaffType, data.types.Select(t => new JSStaffTypeViewModel(this, t)));
                Reset(SourceStaffStatus, data.status.Select(s => new JSStaffStatusViewModel(this, s)));
                // Groups with a null or empty staff list are dropped, so no type panel is created
                // without staff.
                Reset(ChildJsTypes, data.staff.Where(g => g.list != null && g.list.Count > 0).Select(g => new JsTypeViewModel(this, g.list)));
                // OrderBy is stable, so orders with equal JsonIndex keep the server's order.
                JSOnWaitingList = data.waiting.OrderBy(w => w.JsonIndex).ToList();
                Reset(SourceWaiting, JSOnWaitingList.Select(w => new JSOnWaitingViewModel(this, w)));
                Reset(SourceAssign, data.assign.Select(a => new JSOnAssignViewModel(a)));
                Reset(SourceOnduty, data.onduty.Select(d => new JSOndutyViewModel(d)));
                // Orders from all rooms are flattened into one list, and rooms with a null
                // orderList are skipped. For example, rooms with 2 and 1 orders give 3 call rows.
                Reset(SourceServiceCall, data.calls.Where(r => r.orderList != null).SelectMany(r => r.orderList).Select(c => new ServiceCallViewModel(this, c)));
            }
            catch (BnException ex)
            {
                // If any fetch throws, nothing has been reset yet, so the board keeps its previous
                // content.
                Util.ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// 换成新的内容 (列表绑定在界面上, 保留同一集合)
        /// </summary>
        internal static void Reset<T>(ObservableCollection<T> target, IEnumerable<T> items)
        {
            // The same collection instance is cleared and refilled instead of replaced, so
            // bindings stay attached. The view gets one reset notification and then one add per
            // item.
            target.Clear();
            foreach (T item in items)
            {
                target.Add(item);
            }
        }

        /// <summary>
        /// 工种的钟工 (工种按钮的窗口)
        /// </summary>
        public List<JSStaffViewModel> StaffOfType(string typeId)
        {
            // Several groups may share a TypeId, and their staff are concatenated in group order.
            return ChildJsTypes.Where(t => t.TypeId == typeId).SelectMany(t => t.SourceJsStaff).ToList();
        }

        /// <summary>
        /// 某状态的钟工 (状态按钮的窗口): 状态码与钟工的 status 相同
        /// </summary>
        public List<JSStaffViewModel> StaffOfStatus(string code)
        {
            // The match is on exact text, so a code of "02" does not match a status whose text is
            // "2".
            return ChildJsTypes.SelectMany(t => t.SourceJsStaff).Where(s => s.model.status.ToString() == code).ToList();
        }

        /// <summary>
        /// 取消所有钟工的选中
        /// </summary>
        public void UnSelectItemImage()
        {
            foreach (JsTypeViewModel type in ChildJsTypes)
            {
                foreach (JSStaffViewModel staff in type.SourceJsStaff)
                {
                    // The model's color is reset first, and BackColor is then raised so the bound
                    // view reads it again.
                    staff.model.ChangeBGColor(false);
                    staff.RaisePropertyChanged("BackColor");
                }
                // Clearing every group's selection makes the board's CurrentStaff null.
                type.CurrentStaff = null;
            }
        }

        public void ShowAssignRoom(bool isShow)
        {
            IsShowAssignRoom = isShow;
        }

        /// <summary>
        /// 打开钟工操作窗口, 关闭后重新加载
        /// </summary>
        public void OpenStaffOperator(JSStaffViewModel staff)
        {
            // CurrentStaff is null when no group has a selection, so the command can arrive here
            // with nothing chosen.
            if (staff == null)
            {
                Util.ShowMessage("请先选择钟工");
                return;
            }
            var view = new StaffOperatorView(staff.StaffNo, staff.model.workType, 0) { Owner = App.Current?.MainWindow };
            ((StaffOperatorViewModel)view.DataContext).Staff = staff;
            view.ShowDialog();
            _ = Refresh();
        }

        /// <summary>
        /// 安排位置: 待分配的单都安排到 roomNo (ChangeAssignRoom)
        /// </summary>
        public async Task ArrangeAllRoom(string roomNo)
        {
            // The pending orders are copied to a list before the background run, so a Refresh that
            // clears SourceAssign cannot change what is being processed.
            await RunAll(SourceAssign.Select(a => a.model).ToList(), a => bda01Service.ChangeAssignRoom(new { orderId = a.id, staffNo = a.staffNo, roomNo }));
            CurrentRoomNo = roomNo;
        }

        /// <summary>
        /// 开始所有: 待分配的单都开始服务 (StartServer)
        /// </summary>
        public Task StartAllServer()
        {
            return RunAll(SourceAssign.Select(a => a.model).ToList(), a => bda01Service.StartServer(new { orderId = a.id, staffNo = a.staffNo, roomNo = a.roomNo, cardNo = a.cardNo }));
        }

        /// <summary>
        /// 停止所有: 当值的钟都下钟 (EndServer)
        /// </summary>
        public Task StopAllServer()
        {
            return RunAll(SourceOnduty.Select(d => d.model).ToList(), d => bda01Service.EndServer(new { orderId = d.id, staffNo = d.staffNo }));
        }

        /// <summary>
        /// ForEach stops at the first exception. With three orders where the second throws a
        /// BnException, the first is done, the third never runs and the message is shown. Refresh
        /// runs afterwards in every case, so the board shows the server's actual state.
        /// </summary>
        private async Task RunAll<T>(List<T> items, Action<T> action)
        {
            try
            {
                await Task.Run(() => items.ForEach(action));
            }
            catch (BnException ex)
            {
                Util.ShowMessage(ex.Message);
            }
            await Refresh();
        }
    }
}
