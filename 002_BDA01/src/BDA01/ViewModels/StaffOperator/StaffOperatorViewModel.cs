/*
 * Backs the operation window for one staff member. Load fetches the staff detail with serving and
 * servable items, this staff's waiting orders and today's service records, and refills each bound
 * collection. Refresh wraps Load to show server errors. OnClickFunc hands an operation code to
 * DoFunc, which may open picker or edit dialogs before calling the board's JSStaffViewModel, and
 * reloads on the UI thread when the returned task ends. ChangeItem stores the chosen order and
 * item in fields and then runs "ChangeServer", which reads them back. Each instance also listens
 * for PrintMessage to print a service slip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BDA01.Common;
using BDA01.Config;
using BDA01.Dto;
using BDA01.IServices;
using BDA01.Messages;
using BN_Base.Messaging;
using BDA01.Models;
using BDA01.ViewModels.ShowMode2;
using BDA01.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BDA01.ViewModels.StaffOperator
{
    /// <summary>
    /// 钟工操作 (StaffOperatorView): 钟工详情、当前项目、等候的单、今日上钟, 与各操作/修改窗口
    /// </summary>
    public class StaffOperatorViewModel : BaseViewModel
    {
        public IBDA01Service bda01Service { get; set; } = new IServices.BDA01Service.BDA01Service();

        public string StaffNo { get; }

        public string TypeId { get; }

        public int TypeMode { get; }

        /// <summary>
        /// 看板上的钟工 (各操作经由它)
        /// </summary>
        public JSStaffViewModel Staff { get; set; }

        private StaffDetailModel _staffInfo;
        /// <summary>
        /// 钟工详情 (GetStaffInfoByStaffNoOrStaffUid)
        /// </summary>
        public StaffDetailModel StaffInfo
        {
            get { return _staffInfo; }
            set { SetProperty(ref _staffInfo, value); }
        }

        /// <summary>
        /// 正在服务的项目
        /// </summary>
        public ObservableCollection<ServiceItemViewModel> SourceServiceItem { get; } = new ObservableCollection<ServiceItemViewModel>();

        /// <summary>
        /// 可服务的项目
        /// </summary>
        public List<ServerItemModel> ServerItems { get; private set; } = new List<ServerItemModel>();

        /// <summary>
        /// 本钟工等候的单
        /// </summary>
        public ObservableCollection<JSOnWaitingViewModel> SourceWaiting { get; } = new ObservableCollection<JSOnWaitingViewModel>();

        /// <summary>
        /// 今日上钟 (GetStaffTodayServer)
        /// </summary>
        public ObservableCollection<StaffTodayAmountViewModel> SourceTodayAmount { get; } = new ObservableCollection<StaffTodayAmountViewModel>();

        /// <summary>
        /// 操作按钮: 参数为操作码
        /// </summary>
        public DelegateCommand OnClickFuncCommand { get; }

        public StaffOperatorViewModel(string staffNo, string typeId, int typeMode)
        {
            StaffNo = staffNo;
            TypeId = typeId;
            TypeMode = typeMode;
            OnClickFuncCommand = new DelegateCommand(o => OnClickFunc(o as string));
            // The print handler is registered once for each instance in the constructor.
            Messenger.Default.Register<PrintMessage>(this, PrintCard);
        }

        /// <summary>
        /// 加载; 服务器的错误提示出来
        /// </summary>
        public void Refresh()
        {
            // Only BnException is caught here. Collections refilled before the failing call keep
            // their new content.
            try
            {
                Load();
            }
            catch (BnException ex)
            {
                Util.ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// 打印一张上钟单 (今日上钟的打印)
        /// </summary>
        private void PrintCard(PrintMessage m)
        {
            // Messages with any other Action are ignored.
            if (m.Action != "PrintSignleCard")
                return;
            // The slip has a title and eight lines. A null field prints as an empty value, e.g. a
            // null RoomCode gives "房间: ".
            BN_Utils.Services.BN_PrintService.Print("上钟单", new[]
            {
                "房间: " + m.RoomCode, "手牌: " + m.CardNo, "类型: " + m.TypeName, "项目: " + m.ItemName,
                "钟工: " + m.ServerStaffNo, "数量: " + m.Num, "结算: " + m.IsPaySettlement, "开始: " + m.SetTime
            });
        }

        /// <summary>
        /// 加载钟工详情、等候的单与今日上钟
        /// </summary>
        public void Load()
        {
            JSStaffDetail detail = bda01Service.GetStaffInfoByStaffNoOrStaffUid(new { staffNo = StaffNo });
            // When the lookup returns nothing, StaffInfo still holds a model carrying only
            // staffNo, so the code below can read StaffInfo without a null check.
            StaffInfo = detail?.staffInfo ?? new StaffDetailModel { staffNo = StaffNo };
            ServerItems = detail?.serverItem ?? new List<ServerItemModel>();
            ShowMode2ViewModel.Reset(SourceServiceItem, (detail?.itemList ?? new List<OnServiceItemModel>()).Select(i => new ServiceItemViewModel(this) { model = i }));
            // The full waiting list is fetched and filtered to orders whose staffNo equals this
            // window's StaffNo exactly.
            ShowMode2ViewModel.Reset(SourceWaiting, (bda01Service.GetWaitingList() ?? new List<JSOnWaitingModel>()).Where(w => w.staffNo == StaffNo).Select(w => new JSOnWaitingViewModel(this, w)));
            // This step must come after StaffInfo is set, because StaffInfo.id is sent with the
            // request and is null when the detail lookup failed.
            ShowMode2ViewModel.Reset(SourceTodayAmount, (bda01Service.GetStaffTodayServer(new { staffId = StaffInfo.id, staffNo = StaffNo })?.itemlist ?? new List<JSStaffTodayAmountModel>()).Select(m => new StaffTodayAmountViewModel { model = m }));
        }

        /// <summary>
        /// 按操作码执行, 服务器答复之后重新加载
        /// </summary>
        public void OnClickFunc(string code)
        {
            try
            {
                if (Staff == null)
                {
                    // A window opened without a board row builds its own JSStaffViewModel from the
                    // detail fields, with no board owner.
                    Staff = new JSStaffViewModel(null, new JSStaffInfoModel { id = StaffInfo?.id, staffNo = StaffNo, orderId = StaffInfo?.orderId, roomNo = StaffInfo?.roomNo, cardno = StaffInfo?.cardno });
                }
                // The row is pointed at this view model's service, so operations and reloads use
                // the same IBDA01Service.
                Staff.bda01Service = bda01Service;
                // DoFunc shows its dialogs right away on this thread. The continuation runs
                // however the task ends, so the window reloads even after a failed operation.
                DoFunc(code).ContinueWith(t => Util.ExecUI(Refresh));
            }
            catch (BnException ex)
            {
                Util.ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// 选择项目窗口 (SelectItemViewModel, 单选): 选中的项目ID 与数量; 未选或选 "不打折" 为 null
        /// </summary>
        private string PickItem(string oldItemId, int type, System.Windows.Window owner, out int num)
        {
            // type is 0 when starting a service and 1 when adding one.
            var view = new SelectItemView(ServerItems, oldItemId, StaffNo, TypeId, type) { Owner = owner };
            var vm = (SelectItemViewModel)view.DataContext;
            // Single-selection and a quantity of 1 are set before the dialog is shown.
            vm.IsChecked = true;
            vm.Num = 1;
            view.ShowDialog();
            num = vm.Num;
            // The chosen item id is handResult.Value. Null is returned when the dialog left no
            // result or the result's Name is empty.
            return string.IsNullOrEmpty((string)view.handResult?.Name) ? null : (string)view.handResult.Value;
        }

        /// <summary>
        /// 换项目的对话框 (选择项目窗口) 及其打开
        /// </summary>
        public object DefaultDialogHostContent { get; set; }

        private object _dialog;
        /// <summary>
        /// Setting true shows DefaultDialogHostContent without blocking when it is a Window, owned
        /// by this instance's StaffOperatorView. Setting false closes the tracked window.
        /// </summary>
        public bool IsOpenDefaultDialogHost
        {
            get { return _dialog != null; }
            set
            {
                if (value && DefaultDialogHostContent is System.Windows.Window w)
                {
                    _dialog = w;
                    w.Owner = System.Windows.Application.Current?.Windows.OfType<StaffOperatorView>().FirstOrDefault(o => o.DataContext == this);
                    w.Show();
                }
                else if (!value && _dialog != null)
                {
                    var d = (System.Windows.Window)_dialog;
                    _dialog = null;
                    // _dialog is cleared before the close, so a second false does nothing. The
                    // close is queued on the window's dispatcher instead of running inside the
                    // setter.
                    d.Dispatcher.BeginInvoke(new Action(d.Close));
                }
            }
        }

        /// <summary>
        /// These fields pass the order and the new item from ChangeItem to the "ChangeServer" case
        /// of DoFunc.
        /// </summary>
        private string changeOrderId;
        private string changeItemId;

        /// <summary>
        /// 当前项目换成选择的项目 (ChangeServer)
        /// </summary>
        public void ChangeItem(OnServiceItemModel item, SelectItemView view)
        {
            // The item only changes when the dialog succeeded and returned a non-empty Name.
            if (!view.handSuccess || string.IsNullOrEmpty((string)view.handResult?.Name))
                return;
            changeOrderId = item.orderId;
            changeItemId = (string)view.handResult.Value;
            OnClickFunc("ChangeServer");
        }

        private Task DoFunc(string code)
        {
            // An empty model stands in when StaffInfo is null, so the info fields below read as
            // null or zero instead of throwing.
            StaffDetailModel info = StaffInfo ?? new StaffDetailModel();
            // 修改窗口的所有者: 本钟工的操作窗口
            var owner = System.Windows.Application.Current?.Windows.OfType<StaffOperatorView>().FirstOrDefault(w => w.DataContext == this);
            switch (code)
            {
                case "StartServer":
                    string startItem = PickItem(null, 0, owner, out int startNum);
                    var hand = new SelectHandCardView();
                    var room = new SelectRoomView();
                    // Because of short-circuiting, the hand-card dialog shows only after an item
                    // is picked, and the room dialog only after the hand card is accepted. The
                    // hand card counts as accepted when ShowDialog returns true or handSuccess is
                    // set.
                    if (startItem != null && (hand.ShowDialog() == true || hand.handSuccess) && room.ShowDialog() == true)
                    {
                        return Staff.StartServer(startItem, hand.NewCardNo.Text.Trim(), room.RoomNo);
                    }
                    break;
                case "AddServer":
                    string addItem = PickItem(null, 1, owner, out int addNum);
                    if (addItem != null)
                    {
                        // AddServer, TempLeave, PreSett and ChargeBack do not return a task, so
                        // DoFunc ends with a completed task and the reload is scheduled at once.
                        Staff.AddServer(addItem, info.roomId, info.hardCardId, info.pushId, addNum);
                    }
                    break;
                case "EndServer": return Staff.EndServer();
                case "LeaveWork": return Staff.LeaveWork();
                case "AfkWork": return Staff.AfkWork();
                case "TempLeave": Staff.TempLeave(); break;
                case "WorkOverTime": return Staff.WorkOverTime();
                case "EndOverTime": return Staff.EndOverTime();
                case "PunchRecord": return Staff.PunchRecord();
                case "CancelPunch": return Staff.CancelPunch(info.id);
                case "PreSett": Staff.PreSett(); break;
                // Charges back every order currently shown as being served.
                case "ChargeBack": Staff.ChargeBack(SourceServiceItem.Select(i => i.model.orderId).ToList()); break;
                // Toggles the flag: a purOverStatus of 1 sends 0, and any other value sends 1.
                case "SetOverStatus": return Staff.SetOverStatus(info.id, info.purOverStatus == 1 ? 0 : 1);
                case "BackWork":
                    // Duplicate type ids in the list would make ToDictionary throw an
                    // ArgumentException.
                    var types = (bda01Service.GetWorkTypeList()?.worktype ?? new List<JSStaffTypeModel>()).ToDictionary(t => t.id, t => t.name);
                    var staffType = new SelectStaffTypeView(types);
                    if (staffType.ShowDialog() == true)
                    {
                        return Staff.BackWork(staffType.StaffTypeId);
                    }
                    break;
                case "ChgAssignType":
                    var serverType = new SelectServerTypeView(info.type) { Types = bda01Service.GetJsServiceItemTypeList()?.typeList };
                    if (serverType.ShowDialog() == true)
                    {
                        return Staff.ChgAssignType(serverType.typeCode);
                    }
                    break;
                case "ChangeServer":
                    // The ids come from the fields ChangeItem set just before calling OnClickFunc.
                    return Staff.ChangeServer(changeOrderId, changeItemId);
                case "ChgPushNo":
                    // The room dialog is reused with a different title, and its roomNo holds the
                    // entered push number.
                    var push = new ChangeRoomView(info.pushNo, "修改钟号");
                    if (push.ShowDialog() == true)
                    {
                        return Staff.ChgPushNo(info.orderId, push.roomNo);
                    }
                    break;
                case "ChangePosition": new ChangePositionView(StaffNo, TypeId) { Owner = owner }.ShowDialog(); break;
                case "ChangeRoom": new ChangeRoomView(info.roomNo) { Owner = owner }.ShowDialog(); break;
                case "ChangeStaff":
                    var changeStaff = new ChangeStaffView(info, StaffNo, TypeId);
                    if (changeStaff.ShowDialog() == true)
                    {
                        // The new staff number is the trimmed text of the dialog's input box, and
                        // the change is sent before DoFunc returns.
                        bda01Service.ChangeStaff(new { staffId = info.id, orderId = info.orderId, staffNo = StaffNo, newStaffNo = changeStaff.txtHandCard.Text.Trim() });
                    }
                    break;
                case "ChangeCardNo": new ChangeCardNoView(info.cardno, info.hardCardId, info.id).ShowDialog(); break;
                case "ChangeLeftTime":
                    // The shared CardInfo is filled with this staff's card and id before the
                    // remaining-time dialog opens.
                    CardInfo.CardId = info.hardCardId;
                    CardInfo.StaffId = info.id;
                    new ChangeLeftTimeView(info.surplus).ShowDialog();
                    break;
                case "ChangeRounds": new ChangeRoundsView(info.id, TypeId).ShowDialog(); break;
                case "ChangeAssignRoom": new ChangeAssignRoomView(info.id, info.orderId).ShowDialog(); break;
                case "JsCanDo": new JsCanDoView(info.id).ShowDialog(); break;
            }
            // Unknown codes, cancelled dialogs and operations without a task all end here with a
            // completed task.
            return Task.CompletedTask;
        }
    }
}
