/*
 * Drives a WPF screen that lists reservations. The constructor stores the view, resolves
 * IBNBaseService from the container and loads the list at once; the view shows
 * SourceJsAppointList. The list reloads in two ways: GetReserveList replaces the collection
 * synchronously and raises a change notice itself, while the search command empties the existing
 * collection and refills it, sorted by begin time, after loading in the background. Each order
 * action passes one call to the service through Submit, and the status and error messages raised
 * here go through ShowErrMsg, which needs view to be set first.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Views;
using BN_Utils.Helpers;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace BN_Base.ViewModels.JsAppoint
{
    /// <summary>
    /// 精舍预约VM
    /// </summary>
    public partial class JsAppointViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing list that the view shows. The setter raises no change notice, so code that
        /// assigns a new instance must raise it itself, as GetReserveList does.
        /// </summary>
        private ObservableCollection<AppointViewModel> _sourceJsAppointList;

        #region 属性
        /// <summary>
        /// 精舍预约界面ObservableCollection属性访问器
        /// </summary>
        public ObservableCollection<AppointViewModel> SourceJsAppointList
        {
            get { return _sourceJsAppointList; }
            set { _sourceJsAppointList = value; }
        }

        /// <summary>
        /// 精舍预约界面属性访问器
        /// </summary>
        public JsAppointView view { get; set; }

        /// <summary>
        /// 接口服务属性访问器
        /// </summary>
        public IBNBaseService bnService { get; set; }
        #endregion

        #region 界面属性
        private string _SelectDate;
        /// <summary>
        /// 选择日期
        /// </summary>
        public string SelectDate
        {
            get
            {
                return _SelectDate;
            }
            set
            {
                _SelectDate = value;
            }
        }

        /// <summary>
        /// This setter and the other input setters below raise no change notice. A value assigned
        /// to them from code is therefore not announced to the view.
        /// </summary>
        private string _CustName;
        /// <summary>
        /// 顾客姓名
        /// </summary>
        public string CustName
        {
            get
            {
                return this._CustName;
            }
            set
            {
                _CustName = value;
            }
        }

        private string _Phone;
        /// <summary>
        /// 手机号码
        /// </summary>
        public string Phone
        {
            get
            {
                return this._Phone;
            }
            set
            {
                _Phone = value;
            }
        }

        private string _InputOrderNo;
        /// <summary>
        /// 预约单号
        /// </summary>
        public string InputOrderNo
        {
            get
            {
                return this._InputOrderNo;
            }
            set
            {
                _InputOrderNo = value;
            }
        }

        private string _InputRoomNo;
        /// <summary>
        /// 房间号
        /// </summary>
        public string InputRoomNo
        {
            get
            {
                return this._InputRoomNo;
            }
            set
            {
                _InputRoomNo = value;
            }
        }

        private string _InputStaffNo;
        /// <summary>
        /// 预约员工工号
        /// </summary>
        public string InputStaffNo
        {
            set
            {
                _InputStaffNo = value;
            }
            get { return _InputStaffNo; }
        }

        /// <summary>
        /// All three source flags start as true, so every source type is selected by default.
        /// </summary>
        private bool _IsOnlineChecked = true;
        /// <summary>
        /// 来源方式 线上
        /// </summary>
        public bool IsOnlineChecked
        {
            get
            {
                return this._IsOnlineChecked;
            }
            set
            {
                this._IsOnlineChecked = value;
            }
        }

        private bool _IsOfflineChecked = true;
        /// <summary>
        /// 来源方式 线下
        /// </summary>
        public bool IsOfflineChecked
        {
            get
            {
                return this._IsOfflineChecked;
            }
            set
            {
                this._IsOfflineChecked = value;
            }
        }

        private bool _IsSelfChecked = true;
        /// <summary>
        /// 来源方式 自动
        /// </summary>
        public bool IsSelfChecked
        {
            get
            {
                return this._IsSelfChecked;
            }
            set
            {
                this._IsSelfChecked = value;
            }
        }
        #endregion // 界面属性

        #region 命令

        /// <summary>
        /// 搜索预约联系单按钮事件命令
        /// </summary>
        private DelegateCommand _onClickSearchCommand;

        /// <summary>
        /// 搜索预约联系单按钮事件命令的属性访问器
        /// </summary>
        public DelegateCommand OnClickSearchCommand
        {
            get { return _onClickSearchCommand; }
            set { _onClickSearchCommand = value; }
        }

        /// <summary>
        /// 新增预约联系单按钮事件命令
        /// </summary>
        private DelegateCommand _onAddNewAppointCommand;

        /// <summary>
        /// 新增预约联系单按钮事件命令的属性访问器
        /// </summary>
        public DelegateCommand OnAddNewAppointCommand
        {
            get { return _onAddNewAppointCommand; }
            set { _onAddNewAppointCommand = value; }
        }
        #endregion

        #region 构造函数
        public JsAppointViewModel(JsAppointView view)
        {
            // The view is stored first because GetReserveList, called at the end, may call
            // ShowErrMsg, which dispatches through view.
            this.view = view;
            this.bnService = Ioc.Container.Instance.Resolve<IBNBaseService>();
            this.SourceJsAppointList = new ObservableCollection<AppointViewModel>();
            // The date is kept as a string with a four-digit year, then a two-digit month and a
            // two-digit day, separated by hyphens.
            this.SelectDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.OnClickSearchCommand = new DelegateCommand(OnClickSearch);
            this.OnAddNewAppointCommand = new DelegateCommand(OnAddNewAppoint);
            // Loading runs synchronously inside the constructor, so creating this model waits for
            // the service. A BnException becomes a snackbar message, and any other exception
            // escapes the constructor.
            this.GetReserveList();
        }
        #endregion

        #region 方法
        /// <summary>
        /// 调用接口列出当天预约单
        /// </summary>
        public void GetReserveList()
        {
            try
            {
                // The collection is replaced rather than cleared, so the view only learns of it
                // through the explicit notification on the next line. The loaded order is kept
                // here, whereas the search path sorts.
                this.SourceJsAppointList = new ObservableCollection<AppointViewModel>(this.LoadReserveList());
                RaisePropertyChanged(nameof(SourceJsAppointList));
            }
            catch (BN_Base.Comm.BnException ex)
            {
                ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 取消预约单
        /// </summary>
        public void CancelReserveOrder(string orderId)
        {
            // The anonymous object takes its member name from the parameter name, orderId.
            // Renaming the parameter therefore changes the member the service receives.
            this.Submit(() => bnService.CancelReserveOrder(new { orderId }));
        }

        /// <summary>
        /// 预约单锁定
        /// </summary>
        public void LockReserveOrder(string orderId)
        {
            this.Submit(() => bnService.LockReserveOrder(new { orderId }));
        }

        /// <summary>
        /// 取消预约单锁定
        /// </summary>
        public void CancelLockReserveOrder(string orderId)
        {
            this.Submit(() => bnService.CancelLockReserveOrder(new { orderId }));
        }

        /// <summary>
        /// 更改预约房间
        /// </summary>
        public void ChgReserveAssignOrder(string orderId, string roomNo)
        {
            // The payload carries two members, orderId and roomNo, both named after the
            // parameters.
            this.Submit(() => bnService.ChgReserveAssignOrder(new { orderId, roomNo }));
        }

        /// <summary>
        /// 预约转检入
        /// </summary>
        public void LockReserveRoom(string orderId)
        {
            // This method forwards to the service's AppointLockRoom, and CancelRoomLock below
            // forwards to AppointCancelLockRoom.
            this.Submit(() => bnService.AppointLockRoom(new { orderId }));
        }

        /// <summary>
        /// 取消预约转检入
        /// </summary>
        public void CancelRoomLock(string orderId)
        {
            this.Submit(() => bnService.AppointCancelLockRoom(new { orderId }));
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        private async void OnClickSearch(object d)
        {
            // Because the method is async void, the command caller does not wait for it. The two
            // delays add about 1.5 seconds before results appear, and the status message is shown
            // only after the first delay.
            await System.Threading.Tasks.Task.Delay(500);

            // 清空原有数据
            ShowErrMsg("查找预约订单中....");
            // The list is cleared in place, so the same bound instance is kept and the view sees
            // the removal through the collection's own change events.
            this.SourceJsAppointList?.Clear();

            // 取出查询条件
            string orderid = this.InputOrderNo;
            string roomno = this.InputRoomNo;
            string custname = this.CustName;
            string mobileno = this.Phone;
            string staffno = this.InputStaffNo;

            await System.Threading.Tasks.Task.Delay(1000);

            List<AppointViewModel> listSortAppoint;
            try
            {
                // LoadReserveList runs on a thread-pool thread. The await resumes on the context
                // the command started on, so the Adds below run there. The result is copied into a
                // List so it can be sorted in place.
                listSortAppoint = new List<AppointViewModel>(await System.Threading.Tasks.Task.Run(() => this.LoadReserveList()));
            }
            catch (BN_Base.Comm.BnException ex)
            {
                ShowErrMsg(ex.Message);
                // On a service error the screen keeps the emptied list and shows only the message.
                return;
            }
            // 将列表按照预约日期进行排序
            listSortAppoint.Sort((dx, dy) => { return dx.Begintime.CompareTo(dy.Begintime); });
            foreach (var item in listSortAppoint)
            {
                // Each Add raises its own collection change on the bound list.
                SourceJsAppointList.Add(item);
            }

            // 判断查询结果是否为0，提示信息
            if (SourceJsAppointList.Count == 0)
            {
                // This message is shown for an empty result. The catch above covers service
                // failures, so this one means the load succeeded but returned no items.
                ShowErrMsg("当前没有预约订单！");
            }
            else
            {
                // 清除菜单上面的小红点提示
                ClearHintMsg();
            }
        }

        /// <summary>
        /// 新增预约按钮事件
        /// </summary>
        private void OnAddNewAppoint(object d)
        {
            // ShowDialog is modal, so the reload on the next line runs only after the edit window
            // closes, whatever the dialog returned. Setting Owner ties the dialog to this view.
            new JsAppointEditView1("新增预约") { Owner = view }.ShowDialog();
            this.GetReserveList();
        }

        /// <summary>
        /// 提示消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="isFlg"></param> true：显示提示信息 false：弹出Dialog
        public void ShowErrMsg(string msg, bool isFlg = false)
        {
            // Dispatcher.Invoke runs the snackbar call on the view's UI thread and blocks the
            // caller until it finishes. That lets background code, as well as the UI thread, call
            // this method.
            view.Dispatcher.Invoke(() => BN_Utils.SnackbarTools.ShowTip(msg, view.jsAppointSnackeBar));
        }

        /// <summary>
        /// 预留：激活酒店精舍 小红点显示
        /// </summary>
        private void ActiveHintMsg()
        {
        }

        /// <summary>
        /// 预留：清除酒店精舍 小红点显示
        /// </summary>
        private void ClearHintMsg()
        {
        }

        /// <summary>
        /// 预留 修改酒店精舍统计的值
        /// </summary>
        private void UpdateHintMsg()
        {
        }
        #endregion
    }
}
