/*
 * Builds the view models for one appointment: AppointViewModel takes a JsAppointModel, turns its
 * detail entries into JsInfoApp staff rows and its rooms into JsRoomApp rows, and writes the rooms
 * in groups of four into the parent JsAppointViewModel's SourceRoomList. Each row keeps a
 * reference to that parent and, after the user confirms in a message box, uses its bnService to
 * lock or unlock a staff member or a room. The constructor changes the model it is given: a
 * missing or empty room list becomes a list holding one unlocked placeholder room, so at least one
 * room row is always built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BN_Base.Commands;
using BN_Base.Model.JsAppoint;

namespace BN_Base.ViewModels.JsAppoint
{
    public partial class AppointViewModel : BaseViewModel
    {
        #region Bind
        /// <summary>
        /// 预约Model
        /// </summary>
        JsAppointModel _model;
        public JsAppointModel model { get => _model; set { Set<JsAppointModel>(ref _model, value); } }
        /// <summary>
        /// Set only from the constructor's color argument; nothing else in this class changes it.
        /// </summary>
        private string _backColor;
        /// <summary>
        /// 预约背景颜色
        /// </summary>
        public string BackColor { get => _backColor; set { Set<string>(ref _backColor, value); } }
        /// <summary>
        /// 预约类型
        /// </summary>
        public string AppointType { get { return "预约"; } }
        /// <summary>
        /// 预约字体颜色
        /// </summary>
        public string TypeColor { get { return "White"; } }
        private ObservableCollection<BaseViewModel> _sourceButtonFuncs;
        public ObservableCollection<BaseViewModel> SourceButtonFuncs { get => this._sourceButtonFuncs; set { Set<ObservableCollection<BaseViewModel>>(ref _sourceButtonFuncs, value); } }

        private ObservableCollection<JsInfoApp> _sourceJsInfo;
        public ObservableCollection<JsInfoApp> SourceJsInfo { get => this._sourceJsInfo; set { Set<ObservableCollection<JsInfoApp>>(ref _sourceJsInfo, value); } }

        private ObservableCollection<JsRoomApp> _sourceRoomInfo;

        public ObservableCollection<JsRoomApp> SourceRoomInfo { get => this._sourceRoomInfo; set { Set<ObservableCollection<JsRoomApp>>(ref _sourceRoomInfo, value); } }
        /// <summary>
        /// Parent view model, handed to every staff and room row so their commands can reach
        /// bnService.
        /// </summary>
        JsAppointViewModel _viewModel;
        public JsAppointViewModel viewModel { get => _viewModel; set { Set<JsAppointViewModel>(ref _viewModel, value); } }
        #endregion
        /// <summary>
        /// JsModel is not read. Staff rows are built before rooms, and room loading writes each
        /// group into viewModel.SourceRoomList starting at index 0.
        /// </summary>
        public AppointViewModel(JsAppointViewModel viewModel, JsAppointModel model, JsOrderModel JsModel,string color)
        {
            _viewModel = viewModel;
            _model = model;
            _backColor = color;
            _sourceButtonFuncs = new ObservableCollection<BaseViewModel>();
            // A null or empty detList leaves this list empty, which gives no staff rows.
            List<JsOrderModel> modelstaffs = new List<JsOrderModel>();
            if (model.detList?.Count() > 0)
            {
                foreach (var item in model.detList)
                {
                    modelstaffs.Add(item);
                }
            }
            LoadStaffInfo(modelstaffs);

            // Guarantees LoadRoomInfo gets at least one room, so an appointment without rooms
            // still shows one unlocked row.
            if (model.rooms == null)
            {
                model.rooms = new List<JsRoomModel>();
            }
            if (model.rooms.Count() == 0)
            {
                JsRoomModel model1 = new JsRoomModel();
                model1.isLock = false;
                model.rooms.Add(model1);
            }
            // Passes a copy because LoadRoomInfo removes items from the list it receives; passing
            // model.rooms directly would empty the model's own room list.
            LoadRoomInfo(new List<JsRoomModel>(model.rooms));
  
        }

        /// <summary>
        /// 获取订单消息列表
        /// </summary>
        /// <param name="d"></param>
        private void LoadStaffInfo(List<JsOrderModel> d)
        { 
            _sourceJsInfo = new ObservableCollection<JsInfoApp>();
        
            // Counts kept entries with typeId 0, so only the first of them becomes a row, while
            // every entry with another typeId is kept. Example: typeIds 0,2,0,3 give rows for the
            // first, second and fourth entries.
            int i = 0;
            foreach (var item in d)
            {
                // The row is created and filled before the typeId check, so skipped entries are
                // also built and then dropped.
                JsInfoApp vip = new JsInfoApp(this._viewModel);
                vip.RefreshStaff(item);
                if (item.typeId == 0)
                {
                    if (i == 0)
                    {
                        this._sourceJsInfo.Add(vip);
                        i++;
                    }
                    else
                    {
                        continue;
                    }
                               
                }
                else
                {
                    this._sourceJsInfo.Add(vip);
                }

            }
        }

        /// <summary>
        /// 获取房间信息
        /// </summary>
        /// <param name="d"></param>
        private void LoadRoomInfo(List<JsRoomModel> d)
        {

            // Example with 10 rooms: Loc is 2 and Group is 2, so the loop runs 3 times and
            // produces groups of 4, 4 and 2.
            var Countm = d.Count;
            var Loc = Countm / 4;
            int Group = Countm % 4;
            int glow = 0;
            // With fewer than four rooms Loc is 0 and the else branch puts all of them in one
            // group at index 0.
            if (Loc > 0)
            {
                var allRooms = new ObservableCollection<JsRoomApp>();
                for (var k = 0; k < Loc + (Group > 0 ? 1 : 0); k++)
                {
                    // Always takes from the front, because the rooms already taken are removed
                    // further down before the next pass.
                    var RoomListModel = d.AsQueryable().Take(4).ToList();
                    // A fresh collection per group, so each SourceRoomList slot gets its own
                    // chunk; reading SourceRoomInfo below returns this chunk.
                    this._sourceRoomInfo = new ObservableCollection<JsRoomApp>();
                    foreach (var itemR in RoomListModel)
                    {
                        JsRoomApp room = new JsRoomApp(_viewModel, itemR);
                        this._sourceRoomInfo.Add(room);
                        allRooms.Add(room);
                    }
                    _viewModel.SourceRoomList[k] = this.SourceRoomInfo;
                    d.RemoveRange(0, RoomListModel.Count);
                    glow++;
                }
                // After the loop the field holds every room across all groups, not just the last
                // chunk.
                this._sourceRoomInfo = allRooms;
            }
            else
            {
                // The constructor guarantees at least one room, so this branch handles one to
                // three rooms.
                this._sourceRoomInfo = new ObservableCollection<JsRoomApp>();
                foreach (var itemR in d)
                {
                    JsRoomApp room = new JsRoomApp(_viewModel, itemR);
                    this._sourceRoomInfo.Add(room);
                }
                _viewModel.SourceRoomList[0] = this.SourceRoomInfo;
            }
        }
    }

    public class JsInfoApp : BaseViewModel
    {
        #region 属性绑定
        private string _Icon;
        /// <summary>
        /// 设备icon
        /// </summary>
        public string Icon { get => this._Icon; set { Set<string>(ref _Icon, value); } }

        private string _StaffNo;
        public string StaffNo { get => this._StaffNo; set { Set<string>(ref _StaffNo, value); } }

        private string _Info;
        /// <summary>
        /// 技师信息
        /// </summary>
        public string Info { get => this._Info; set { Set<string>(ref _Info, value); } }

        private string _staffId;
        public string staffId { get => this._staffId; set { Set<string>(ref _staffId, value); } }

        private int _IsLock;
        /// <summary>
        /// 技师锁定
        /// </summary>
        public int IsLock { get => this._IsLock; set { Set<int>(ref _IsLock, value); } }
        #endregion
        #region 命令绑定
        private DelegateCommand _OnClickStaffCommand;

        public DelegateCommand OnClickStaffCommand
        {
            get => _OnClickStaffCommand; set { Set<DelegateCommand>(ref _OnClickStaffCommand, value); }
        }

        #endregion
        JsAppointViewModel _viewModel;
        public JsAppointViewModel vm { get => _viewModel; set { Set<JsAppointViewModel>(ref _viewModel, value); } }
        public JsInfoApp(JsAppointViewModel viewModel)
        {
            _viewModel = viewModel;
            // Confirms first, with the prompt text chosen from the current IsLock, then calls
            // LockStaff when IsLock is 0 and UnLockStaff otherwise, passing staffId and StaffNo.
            _OnClickStaffCommand = new DelegateCommand(new Action<object>(async method =>
            {
                if (true == await MessageBoxDlg.MessageBoxDlg.ShowMsg("提示", IsLock == 0 ? "确定锁定技师？" : "确定解锁技师？"))
                {
                    if (IsLock == 0)
                        this._viewModel.bnService.LockStaff(new { staffId = this.staffId, staffNo = this.StaffNo });
                    else
                        this._viewModel.bnService.UnLockStaff(new { staffId = this.staffId, staffNo = this.StaffNo });
                    // Flipped only after a confirmed call. Any nonzero IsLock counts as locked and
                    // becomes 0.
                    IsLock = IsLock == 0 ? 1 : 0;
                }
            }));
        }

        #region 刷新数据
        public void RefreshStaff(JsOrderModel model)
        {
            // Drops the leading '#' so the colour's hex digits become part of the image file name.
            // The colour is fixed, so every staff row gets the same icon.
            var strfstaffColor = "#f78b15";
            var str = strfstaffColor.Substring(1);
            Icon = $"pack://application:,,,/Resources/Images/store/编组@" + str + ".png";

            Info = model.itemName;
            staffId = model.staffId;
            StaffNo = model.staffNo;
            // This int value drives both the confirmation text and the choice between the lock and
            // unlock service calls.
            IsLock = model.isLock;
        }
        #endregion

        #region 方法
        private void UpdateStaff()
        {

        }


        #endregion


    }

    public class JsRoomApp : BaseViewModel
    {
        #region Bind
        private JsRoomModel _model;

        JsAppointViewModel _viewModel;
        public JsAppointViewModel vm { get => _viewModel; set { Set<JsAppointViewModel>(ref _viewModel, value); } }
        public JsRoomModel model { get => _model; set { Set<JsRoomModel>(ref _model, value); } }
        /// <summary>
        /// Computed from model.isLock each time it is read: the switch image when unlocked and the
        /// lock image when locked.
        /// </summary>
        public string LockIcon {
            get {
                return !model.isLock ? "pack://application:,,,/Resources/Images/REsources/SingleSwitch.png" : "pack://application:,,,/Resources/Images/Appoint/锁 (1).png";
            }
        }
        #endregion
        #region 命令绑定
        private DelegateCommand _OnClickRoomCommand;

        public DelegateCommand OnClickRoomCommand
        {
            get => _OnClickRoomCommand; set { Set<DelegateCommand>(ref _OnClickRoomCommand, value); }
        }
        #endregion
        public JsRoomApp(JsAppointViewModel viewModel, JsRoomModel model)
        {
            _viewModel = viewModel;
            _model = model;
            // isLock is flipped before the dialog, so the prompt and the service call reflect the
            // target state. Example: an unlocked room becomes locked, the prompt asks "确定锁定？", and
            // confirming calls LockRoom.
            _OnClickRoomCommand = new DelegateCommand(new Action<object>(async method =>
            {
                _model.isLock = !_model.isLock;
                if (true == await MessageBoxDlg.MessageBoxDlg.ShowMsg("提示", !_model.isLock ? "确定解锁？" : "确定锁定？"))
                {
                    if (_model.isLock)
                        _viewModel.bnService.LockRoom(new { roomId = _model.roomId, roomNo = _model.roomNo });
                    else
                        _viewModel.bnService.UnLockRoom(new { roomId = _model.roomId, roomNo = _model.roomNo });
                }
                else
                {
                    // Cancelling flips isLock back, which restores the state from before the
                    // click.
                    _model.isLock = !_model.isLock;
                }
            }));
        }

        private void UpdateRoom()
        {

        }
    }
}
