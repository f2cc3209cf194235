/*
 * Wraps one RoomModel for a room tile, turning its fields into display text, "Visible"/"Collapsed"
 * strings and fixed sizes for binding. The constructor builds a RoomRecord from the model and
 * takes the waiting-staff count from the shared dictionary. It then creates the detail view model
 * and starts two background tasks. Those tasks later publish the function menus and staff list on
 * the UI dispatcher, so the menu collections stay null until the tasks finish. Hovering rebuilds
 * the record and re-announces the tooltip values; double-click runs the first menu entry, and the
 * alarm click clears the light flag and runs a Calling function.
 */
using BBA01.Models;
using BBA01.ViewModels.KfMode;
using BBA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils;

using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace BBA01.ViewModels
{
    public partial class RoomInfoViewModel : BaseViewModel
    {
        #region- 房间信息 -
        public RoomModel model { get; set; }
        public string RoomNo { get => model.code; }
        public string RoomName { get => model.typename; }
        public string RoomStatusVal { get => model.statusStr; }
        /// <summary>
        /// The "#FF" prefix adds full alpha to the record colour, so a RecordColor of "00FF00"
        /// yields "#FF00FF00". It dereferences model.Record, which therefore has to be set before
        /// the view reads this.
        /// </summary>
        public string BackColor { get => $"#FF{model.Record.RecordColor}"; }
        public string RoomCardList { get => model.cardnos; }
        public string RoomStaffList { get => model.staffnos; }
        public string RoomFloor { get => model.floorname; }
        /// <summary>
        /// The visibility properties return the strings "Visible" or "Collapsed" for the view to
        /// bind to. Here the alarm shows only while callCount is above zero.
        /// </summary>
        public string IsCalling { get => model.callCount > 0 ? "Visible" : "Collapsed"; }
        public string FinishStaff { get => model.completedStaffnos; }
        public string FinishStaffDetail { get => model.completedStaffnos; }
        public string GroupRoom { get => $"同:{model.groupRoom}"; }
        /// <summary>
        /// The "0.##" format drops trailing zeros: 12.50 shows as "12.5", 12 as "12" and 3.456 as
        /// "3.46".
        /// </summary>
        public string NeedPayAmount { get => model.needPayAmount.ToString("0.##"); }
        public string RoomUsedTime { get => $"{model.hours}"; }
        public string RoomLeftTime { get => $"{model.surplus}"; }
        /// <summary>
        /// The getter appends 人, while the setter stores the raw value without it and raises no
        /// change notification.
        /// </summary>
        public string RoomNeedStaff { get => $"{model.NeedStaff}人"; set => model.NeedStaff = value; }
        public string IsVisPayMoney { get => model.needPayAmount > 0 ? "Visible" : "Collapsed"; }
        public string RoomIconColor
        {
            get => model.IconColor;
            // Unlike RoomNeedStaff, this setter writes through to the model and also notifies the
            // view.
            set
            {
                model.IconColor = value;
                OnPropertyChanged(nameof(RoomIconColor));
            }
        }
        public string RoomIcon { get => $"/Resources/Icons/{model.Icon}"; }
        public string IsShowRemark { get => string.IsNullOrEmpty(model.remark) ? "Collapsed" : "Visible"; }
        public string Remark { get => $"{model.remark}"; }
        public string RoomCleaner { get => model.cleanerName; }
        public string LastSvrTime { get => CommonUtils.SvrFormat(model.lastSvrTime); }
        /// <summary>
        /// These sizes and font sizes are constants; the getters never read the model.
        /// </summary>
        public uint Height { get => 100; }
        public uint Width { get => 100; }
        public uint RoomNoFontSize { get => 20; }
        public uint RoomNameFontSize { get => 12; }
        public uint OpenTimeFontSize { get => 10; }
        public uint LeftTimeFontSize { get => 18; }
        public uint GroupFontSize { get => 10; }
        public uint StaffFontSize { get => 12; }
        public uint HandCardFontSize { get => 10; }
        public uint MoneyFontSize { get => 12; }
        public uint NeedStaffFontSize { get => 10; }
        public uint FloorFontSize { get => 12; }
        /// <summary>
        /// OnMouseEnter turns this off while it refreshes and back on inside its queued update.
        /// Being an auto-property, it raises no notification by itself.
        /// </summary>
        public bool IsEnableToolTip { get; set; } = true;
        public ObservableCollection<RoomFuncMenu> SourceFuncMenu { get; set; }
        public ObservableCollection<RoomFuncMenu> SourceKfFuncMenu { get; set; }
        public ObservableCollection<string> SourceStaffList { get; set; }
        /// <summary>
        /// These flags are plain auto-properties, so later assignments are not reported to the view
        /// through these setters.
        /// </summary>
        public string IsShowOpenTime { get; set; }
        public string IsShowGroupRoom { get; set; }
        public string IsShowHandCard { get; set; }
        public string IsShowStaffList { get; set; }
        public string IsShowFuncMenu { get; set; }
        /// <summary>
        /// These read through model.Record, which the constructor and OnMouseEnter replace with a
        /// fresh RoomRecord built from the current model.
        /// </summary>
        public string RoomTag { get => model.Record.Tag; }
        public string RoomNum { get => model.Record.Num; }
        public string RoomMoney { get => model.Record.RoomMoney; }
        public string DepositVal { get => model.Record.DepositVal; }
        public string TodayLeave { get => model.Record.TodayLeave; }
        public string RoomTemp { get => model.Record.RoomTemp; }
        public string SrcVal { get => model.Record.SourceVal; }
        public string KfTypeVal { get => model.Record.KfTypeVal; }
        public string CustName { get => model.Record.CustName; }
        public string DisturbNote { get => model.Record.DisturbNote; }
        public string KfLockVal { get => model.Record.KfLockVal; }
        public KfDetailInfoViewModel KfDetail { get; set; }
        #endregion


        #region- 命令 -
        /// <summary>
        /// 双击
        /// </summary>
        public DelegateCommand OnDoubleClickRoomCommand { get; set; }
        /// <summary>
        /// 单机
        /// </summary>
        public DelegateCommand OnClickRoomCommand { get; set; }
        /// <summary>
        /// 点击闹钟
        /// </summary>
        public DelegateCommand OnClickCallingCommand { get; set; }
        /// <summary>
        /// 监听进入
        /// </summary>
        public DelegateCommand OnMouseEnterCommand { get; set; }
        /// <summary>
        /// 监听离开
        /// </summary>
        public DelegateCommand OnMouseLeaveCommand { get; set; }


        #endregion


        #region- 变量 -
        /// <summary>
        /// This parent view model is passed to KfDetailInfoViewModel and searched by GetStaffName.
        /// </summary>
        public BBA01MainViewModel viewModel { get; set; }
        /// <summary>
        /// The dictionary is keyed by room code, and the num of each entry gives the number of
        /// staff the room is waiting for.
        /// </summary>
        public Dictionary<string, StaffRoomModel> onJsWaiting { get; set; }
        #endregion


        #region- 生命周期 -
        public RoomInfoViewModel(BBA01MainViewModel viewModel, RoomModel model, Dictionary<string, StaffRoomModel> onJsWaiting)
        {
            this.viewModel = viewModel;
            this.model = model;
            this.onJsWaiting = onJsWaiting;
            // The record is created first, because the colour and record-backed properties
            // dereference it.
            this.model.Record = new RoomRecord(model);
            // The null checks are needed because Dictionary throws on a null key. For code "A101"
            // with num 3, NeedStaff becomes "3" and RoomNeedStaff shows "3人".
            if (onJsWaiting != null && model.code != null && onJsWaiting.TryGetValue(model.code, out StaffRoomModel waiting))
                this.model.NeedStaff = waiting.num.ToString();

            KfDetail = new KfDetailInfoViewModel(viewModel, model);

            // Both calls return at once, and their results arrive later through the UI dispatcher.
            InitFuncMenu();
            InitKfFuncMenu();


            // Every command can always execute.
            OnDoubleClickRoomCommand = new DelegateCommand(OnDoubleClickRoom, c => true);
            OnClickRoomCommand =  new DelegateCommand(OnClickRoom, c => true);
            OnClickCallingCommand = new DelegateCommand(OnClickCalling, c => true);
            OnMouseEnterCommand = new DelegateCommand(OnMouseEnter, c => true);
            OnMouseLeaveCommand = new DelegateCommand(OnMouseLeave, c => true);
        }

        public void OnDoubleClickRoom(object obj)
        {
            // Double-click runs the handler of the first menu entry with null. Nothing happens if
            // the menus are not loaded yet or the list is empty.
            if (SourceFuncMenu != null && SourceFuncMenu.Any()) SourceFuncMenu.FirstOrDefault().FunctionHandler?.Invoke(null);
        }


        #endregion


        #region- 命令委托 -
        private void OnClickCalling(object e)
        {
            // The handler acts only while LightOn is "1" and resets it to "0" before running. A
            // temporary RoomFuncMenu with the Calling code then executes its click command.
            if(model.LightOn == "1")
            {
                model.LightOn = "0";

                new RoomFuncMenu(this) { FuncCode = RoomFunctionID.Calling }.OnClickFuncMenuCommand.Execute(null);
            }
        }

        /// <summary>
        /// The click and mouse-leave handlers are empty.
        /// </summary>
        private void OnClickRoom(object e)
        {
            
        }

        private async void OnMouseEnter(object e)
        {
            IsEnableToolTip = false;

            // The record is rebuilt synchronously, so the queued notifications below pick up
            // current model data.
            model.Record = new RoomRecord(model);
            
            // Dispatcher.CurrentDispatcher belongs to the thread that runs the command. At
            // Background priority the notifications run after pending input and render work.
            await Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(delegate
            {
                OnPropertyChanged(nameof(RoomTag));
                OnPropertyChanged(nameof(RoomNum));
                OnPropertyChanged(nameof(RoomMoney));
                OnPropertyChanged(nameof(DepositVal));
                OnPropertyChanged(nameof(RoomTemp));
                OnPropertyChanged(nameof(SrcVal));
                OnPropertyChanged(nameof(KfTypeVal));
                OnPropertyChanged(nameof(LastSvrTime));
                OnPropertyChanged(nameof(CustName));
                OnPropertyChanged(nameof(DisturbNote));
                OnPropertyChanged(nameof(KfLockVal));

                // The tooltip is re-enabled only after all values have been announced.
                IsEnableToolTip = true;

                // The detail view model is replaced rather than updated, and the view is told to
                // rebind it.
                KfDetail = new KfDetailInfoViewModel(viewModel, model);
                OnPropertyChanged(nameof(KfDetail));
            }));
        }

        private void OnMouseLeave(object e)
        {
           
        }
        #endregion


        #region- 功能 -
        public void InitFuncMenu()
        {
            Task.Run(() =>
            {
                // The menu items are built off the UI thread. Each item's FunctionHandler points
                // at that item's own click command, and FuncID is the name with a leading space.
                var funcs = RoomFunctionID.RoomFuncs(model);

                var menus = new ObservableCollection<RoomFuncMenu>(funcs.Select(i =>
                {
                    var menu = new RoomFuncMenu(this) { FuncCode = i.Key, FuncName = i.Value, FuncID = $" {i.Value}" };
                    menu.FunctionHandler = menu.OnClickFuncMenuCommand.Execute;
                    return menu;
                }));

                // The assignment and notification are marshalled synchronously to the
                // application's UI dispatcher, where bound collections are expected to change.
                System.Windows.Application.Current.Dispatcher.Invoke(delegate
                {
                    SourceFuncMenu = menus;
                    OnPropertyChanged(nameof(SourceFuncMenu));

                    // staffnos is split on commas, and each entry keeps the text after its last
                    // '口' or '（'. For example, "1口A,2（B,C" gives A, B, C. A null staffnos gives an
                    // empty list.
                    SourceStaffList = new ObservableCollection<string>(model.staffnos?.Split(',').Select(e => e.Split(new[] { '口', '（' }).Last()) ?? new string[] { });
                    OnPropertyChanged(nameof(SourceStaffList));
                });
            });
        }
        public void InitKfFuncMenu()
        {
            Task.Run(() =>
            {
                var funcs = RoomFunctionID.KfFuncs(model);

                var menus = new ObservableCollection<RoomFuncMenu>(funcs.Select(i =>
                {
                    var menu = new RoomFuncMenu(this) { FuncCode = i.Key, FuncName = i.Value, FuncID = $" {i.Value}" };
                    menu.FunctionHandler = menu.OnClickFuncMenuCommand.Execute;
                    return menu;
                }));

                System.Windows.Application.Current.Dispatcher.Invoke(delegate
                {
                    SourceKfFuncMenu = menus;
                    OnPropertyChanged(nameof(SourceKfFuncMenu));

                    // This repeats the staff-list build from InitFuncMenu; whichever task reaches
                    // the dispatcher last sets the final list.
                    SourceStaffList = new ObservableCollection<string>(model.staffnos?.Split(',').Select(e => e.Split(new[] { '口', '（' }).Last()) ?? new string[] { });
                    OnPropertyChanged(nameof(SourceStaffList));
                });
            });
        }

        /// <summary>
        /// The lookup blocks until the UI thread reads AllStaffs. It returns "" when no staff has
        /// the given ID.
        /// </summary>
        private string GetStaffName(string e) => System.Windows.Application.Current.Dispatcher.Invoke(delegate { return viewModel.AllStaffs.FirstOrDefault(i => i.ID == e)?.Name ?? ""; });
        #endregion
    }


    #region- 功能菜单 -
    public partial class RoomFuncMenu
    {
        public string FuncID { get; set; }
        /// <summary>
        /// InitFuncMenu and InitKfFuncMenu set this, and OnDoubleClickRoom invokes it with null.
        /// </summary>
        public Action<object> FunctionHandler { get; set; }
    }
    #endregion
}
