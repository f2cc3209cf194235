/*
 * Checkout screen host. The constructor builds a BillOperatorViewModel over this control. Each
 * Loaded loads pay methods, chooses the view model's reading mode or IsEnableReadCard, starts the
 * reader and subscribes to InstructionHelper, and Unloaded stops the reader and removes that
 * subscription. The view model calls back into the AddCtrl… methods, which either put controls
 * into ctrlPanel or show windows as modal dialogs owned by this control's window through
 * ShowOwned, then hand back their results. Payment adds and removes published on this view's
 * EventAggregator are applied to SourcePay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BEA01.Common;
using BEA01.Models.DealStaffAndRoom;
using BEA01.ViewModels.BillOperator;
using BEA01.ViewModels.DealStaffAndRoom;
using BN_Utils.Utils.HandCard;

namespace BEA01.Views
{
    /// <summary>
    /// 结账: 按手牌或房号找到账单, 多种支付结算 (菜单 /bea01, 房间结算)
    /// </summary>
    public partial class BillOperatorView : UserControl
    {
        /// <summary>
        /// 界面内的事件 (支付方式的增减)
        /// </summary>
        public EventAggregator EventAggregator { get; } = new EventAggregator();

        /// <summary>
        /// Null until the constructor assigns DataContext, and the handlers below use it without
        /// checking for null.
        /// </summary>
        public BillOperatorViewModel viewModel => this.DataContext as BillOperatorViewModel;

        /// <summary>
        /// 菜单中的结账
        /// </summary>
        public BillOperatorView() : this(null)
        {
        }

        /// <summary>
        /// roomNo: 指定房间结算; closeWindow: 结算完成后关闭所在的窗口; roomUid 与 mode (0 集体结, 1 指定结): 打开即读该房间的账单
        /// </summary>
        public BillOperatorView(string roomNo, Action closeWindow = null, string roomUid = null, int mode = 0)
        {
            InitializeComponent();
            this.EventAggregator.GetEvent<PaymentChangedChangedEventHandler>().Subscribe(this.OnPaymentChanged);
            this.DataContext = new BillOperatorViewModel(this, roomNo, closeWindow, roomUid, mode);
            // Loaded can fire again when the control re-enters the visual tree, so this setup
            // repeats each time, and Unloaded undoes the reader and the Instruction subscription.
            this.Loaded += (s, e) =>
            {
                SnackMessageSetting.Snackbar = this.billSnackbar;
                this.viewModel.LoadPayMethods();
                // With no roomNo and outside the room menu, bills are looked up in reading mode;
                // otherwise IsEnableReadCard is set so a room number can be entered.
                if (string.IsNullOrEmpty(roomNo) && this.MenuCode != Utils.GlobalMenu.RoomMenu)
                {
                    this.viewModel.SetReadingMode();
                }
                else
                {
                    // 房间结账 (页签或房间结算): 输入房号
                    this.viewModel.IsEnableReadCard = true;
                }
                ActDllHandler.SetReadMode(this.viewModel);
                InstructionHelper.Instruction += this.OnInstruction;
            };
            this.Unloaded += (s, e) =>
            {
                ActDllHandler.StopReadMode();
                InstructionHelper.Instruction -= this.OnInstruction;
            };
        }

        /// <summary>
        /// 离场处理 (预结、转退房) 后重新读取账单
        /// </summary>
        private void OnInstruction(string name, object arg)
        {
            // BeginInvoke queues the reload on this control's UI thread, whichever thread raises
            // Instruction, and every instruction triggers it regardless of its name.
            this.Dispatcher.BeginInvoke(new Action(() => this.viewModel.SelectDiscFunc()));
        }

        /// <summary>
        /// 支付的增减反映到已付列表
        /// </summary>
        private void OnPaymentChanged(PaymentChangedEventModel e)
        {
            this.VoucherState = VoucherState.DataChanged;
            if (e.IsAdd)
            {
                this.viewModel.SourcePay.Add(e.PayModel);
            }
            else
            {
                this.viewModel.SourcePay.Remove(e.PayModel);
            }
        }

        /// <summary>
        /// 在结账界面上打开: 窗口以对话框打开, 其他控件放在面板上
        /// </summary>
        public void AddCtrlToPanel(object ctrl)
        {
            // The shared PanelGroup.group is replaced with one bound to this view model before the
            // group-room view is shown, because PanelList reads it.
            if (ctrl is GroupKfRoomView)
            {
                ViewModels.GroupKfRoom.PanelGroup.group = new ViewModels.GroupKfRoom.PanelGroup(this.viewModel);
            }
            if (ctrl is Window window)
            {
                this.ShowOwned(window);
            }
            else
            {
                this.ctrlPanel.Content = ctrl;
            }
        }

        /// <summary>
        /// 离场处理窗口: 选中的房间 (type 1 转房)
        /// </summary>
        public bool AddCtrlToPanelWaitResult(DealStaffAndRoomView view, int type, out List<DealRoomModel> rooms)
        {
            bool ok = this.ShowOwned(view) == true;
            // rooms is never null: a missing view model or missing SelectedRooms gives an empty
            // list, and a confirmed dialog with no rooms still returns false.
            rooms = (view.DataContext as DealStaffAndRoomViewModel)?.SelectedRooms ?? new List<DealRoomModel>();
            return ok && rooms.Count > 0;
        }

        /// <summary>
        /// 整单优惠窗口: 确定的优惠加入账单的优惠
        /// </summary>
        public List<DiscViewModel> AddCtrlToPanelWaitResult(AllOrderDiscView view)
        {
            // payRes is used only when the dialog returns true and only if it is a
            // List<DiscViewModel>; otherwise null is returned and SourceDisc is left untouched.
            var list = this.ShowOwned(view) == true ? view.payRes as List<DiscViewModel> : null;
            list?.ForEach(this.viewModel.SourceDisc.Add);
            return list;
        }

        /// <summary>
        /// 离场处理窗口, 关闭后回调: mode 0 确定, 1 取消
        /// </summary>
        public void AddCtrlToPanelShowLoadAsync(DealStaffAndRoomView view, int type, Action<object> result)
        {
            // A true result maps to 0, and false or null maps to 1; the callback runs before this
            // method returns.
            int mode = this.ShowOwned(view) == true ? 0 : 1;
            result(new { mode });
        }

        /// <summary>
        /// 授权密码窗口: 验证是否通过
        /// </summary>
        public Task<bool> AddCtrlPwdToPanelAsync(UserAccessView view, int type)
        {
            bool ok = this.ShowOwned(view) == true;
            if (ok)
            {
                // Only a passed check copies the password into tbOpingPwd.
                this.tbOpingPwd.Text = view.Password;
            }
            return Task.FromResult(ok);
        }

        /// <summary>
        /// 移去面板上的控件
        /// </summary>
        public void DeleteCtrlFroPanel(int type)
        {
            this.ctrlPanel.Content = null;
        }

        /// <summary>
        /// 挂账支付: 打开挂账窗口
        /// </summary>
        public void DealWithDebitPayDialog()
        {
            this.viewModel.OpenCreditPay(null);
        }

        private void btnMerge_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel.OnMegerOrderList();
        }

        private void btnDealStaff_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel.OnDealStaffAndRoom();
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes; if this control is in no window, GetWindow
        /// returns null and the dialog has no owner.
        /// </summary>
        private bool? ShowOwned(Window window)
        {
            window.Owner = Window.GetWindow(this);
            return window.ShowDialog();
        }
    }
}
