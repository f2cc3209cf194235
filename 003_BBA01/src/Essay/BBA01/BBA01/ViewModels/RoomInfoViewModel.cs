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
    public class RoomInfoViewModel : BaseViewModel
    {
        #region- 房间信息 -
        public RoomModel model { get; set; }
        public string RoomNo { get => model.RoomNo; }
        public string RoomName { get => model.TypeName; }
        public string RoomStatusVal { get => model.StatusVal; }
        public string BackColor { get => $"#FF{model.Record.RecordColor}"; }
        public string RoomCardList { get => model.RoomCardList; }
        public string RoomStaffList { get => model.StaffList; }
        public string RoomFloor { get => model.FloorNo; }
        public string IsCalling { get => model.IsCalling; }
        public string FinishStaff { get => model.FinishStaff; }
        public string FinishStaffDetail { get => model.FinishStaffDetail; }
        public string GroupRoom { get => $"同:{model.GroupRoom}"; }
        public string NeedPayAmount { get => model.NeedPayAmount; }
        public string RoomUsedTime { get => model.UsedTime; }
        public string RoomLeftTime { get => model.LeftTime; }
        public string RoomNeedStaff { get => $"{model.NeedStaff}人"; set => model.NeedStaff = value; }
        public string IsVisPayMoney { get => model.IsShowPayMoney; }
        public string RoomIconColor
        {
            get => model.IconColor;
            set
            {
                model.IconColor = value;
                OnPropertyChanged(nameof(RoomIconColor));
            }
        }
        public string RoomIcon { get => $"/Resources/Icons/{model.Icon}"; }
        public string IsShowRemark { get => $"{model.IsShowRemark}"; }
        public string Remark { get => $"{model.Remark}"; }
        public string RoomCleaner { get => model.Cleaner; }
        public string LastSvrTime { get => CommonUtils.SvrFormat(model.LastModified); }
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
        public bool IsEnableToolTip { get; set; } = true;
        public ObservableCollection<RoomFuncMenu> SourceFuncMenu { get; set; }
        public ObservableCollection<RoomFuncMenu> SourceKfFuncMenu { get; set; }
        public ObservableCollection<string> SourceStaffList { get; set; }
        public string IsShowOpenTime { get; set; }
        public string IsShowGroupRoom { get; set; }
        public string IsShowHandCard { get; set; }
        public string IsShowStaffList { get; set; }
        public string IsShowFuncMenu { get; set; }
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
        public BBA01MainViewModel viewModel { get; set; }
        public Dictionary<string, StaffRoomModel> onJsWaiting { get; set; }
        #endregion


        #region- 生命周期 -
        public RoomInfoViewModel(BBA01MainViewModel viewModel, RoomModel model, Dictionary<string, StaffRoomModel> onJsWaiting)
        {
            this.viewModel = viewModel;
            this.model = model;
            this.onJsWaiting = onJsWaiting;

            KfDetail = new KfDetailInfoViewModel(viewModel, model);

            InitFuncMenu();
            InitKfFuncMenu();


            OnDoubleClickRoomCommand = new DelegateCommand(OnDoubleClickRoom, c => true);
            OnClickRoomCommand =  new DelegateCommand(OnClickRoom, c => true);
            OnClickCallingCommand = new DelegateCommand(OnClickCalling, c => true);
            OnMouseEnterCommand = new DelegateCommand(OnMouseEnter, c => true);
            OnMouseLeaveCommand = new DelegateCommand(OnMouseLeave, c => true);
        }

        public void OnDoubleClickRoom(object obj)
        {
            if (SourceFuncMenu != null && SourceFuncMenu.Any()) SourceFuncMenu.FirstOrDefault().FunctionHandler?.Invoke(null);
        }


        #endregion


        #region- 命令委托 -
        private void OnClickCalling(object e)
        {
            if(model.LightOn == "1")
            {
                model.LightOn = "0";

                BBA01DB queryConn = new BBA01DB(Global.DBPath);
                queryConn.CloseRoomNotify();
            }
        }

        private void OnClickRoom(object e)
        {
            
        }

        private async void OnMouseEnter(object e)
        {
            IsEnableToolTip = false;

            model.Record = Global.QueryConn.GetRoomInfoDetail(model);
            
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

                IsEnableToolTip = true;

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
                var funcs = Global.Funcs.FindAll(i => i.TypeCode == viewModel.TypeCode && i.IsFunc.ToUpper() == "TRUE");

                var menus = new ObservableCollection<RoomFuncMenu>(funcs.Select(i => new RoomFuncMenu
                {
                    FuncID = $" 方案{i.ID}（{GetStaffName(i.ID)}）重置费{i.ResetFee}",
                    FunctionHandler = _ => new StaffRoomFuncModel(model.RoomNo, model.StaffList).OpenWindow(viewModel)
                }));

                System.Windows.Application.Current.Dispatcher.Invoke(delegate
                {
                    SourceFuncMenu = menus;
                    OnPropertyChanged(nameof(SourceFuncMenu));

                    SourceStaffList = new ObservableCollection<string>(model.StaffList?.Split(',').Select(e => e.Split(new[] { '口', '（' })[1]) ?? new string[] { });
                    OnPropertyChanged(nameof(SourceStaffList));
                });
            });
        }
        public void InitKfFuncMenu()
        {
            Task.Run(() =>
            {
                var funcs = Global.KfFuncs.FindAll(i => i.TypeCode == viewModel.TypeCode);

                var menus = new ObservableCollection<RoomFuncMenu>(funcs.Select(i => new RoomFuncMenu
                {
                    FuncID = $" {i.ID}（{GetStaffName(i.KfID)}）"
                }));

                System.Windows.Application.Current.Dispatcher.Invoke(delegate
                {
                    SourceKfFuncMenu = menus;
                    OnPropertyChanged(nameof(SourceKfFuncMenu));

                    SourceStaffList = new ObservableCollection<string>(model.StaffList?.Split(',').Select(e => e.Split(new[] { '口', '（' })[1]) ?? new string[] { });
                    OnPropertyChanged(nameof(SourceStaffList));
                });
            });
        }

        private string GetStaffName(string e) => System.Windows.Application.Current.Dispatcher.Invoke(delegate { return viewModel.AllStaffs.FirstOrDefault(i => i.ID == e)?.Name ?? ""; });
        #endregion
    }


    #region- 功能菜单 -
    public class RoomFuncMenu
    {
        public string FuncID { get; set; }
        public Action<object> FunctionHandler { get; set; }
    }
    #endregion
}
