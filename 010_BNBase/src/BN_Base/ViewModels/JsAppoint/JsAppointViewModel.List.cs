/*
 * Supplies the booking list screen. Its commands take the row's AppointViewModel, pull out the
 * booking id and call an action. Actions that open a dialog reload the list once the dialog
 * closes. LoadReserveList queries bookings with the screen's filter fields. Submit wraps a request
 * so that success reloads the list and a BnException goes to the error line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.Model.JsAppoint;

namespace BN_Base.ViewModels.JsAppoint
{
    public partial class JsAppointViewModel
    {
        /// <summary>
        /// 各预约的房间 (每组四间)
        /// </summary>
        public Dictionary<int, ObservableCollection<JsRoomApp>> SourceRoomList { get; } = new Dictionary<int, ObservableCollection<JsRoomApp>>();

        /// <summary>
        /// 预约单上的操作 (参数: 该预约的 AppointViewModel)
        /// </summary>
        public DelegateCommand OnCancelOrderCommand => new DelegateCommand(d => CancelReserveOrder(OrderId(d)));

        /// <summary>
        /// Each command getter builds a new DelegateCommand at every read.
        /// </summary>
        public DelegateCommand OnLockOrderCommand => new DelegateCommand(d => LockReserveOrder(OrderId(d)));

        public DelegateCommand OnUnlockOrderCommand => new DelegateCommand(d => CancelLockReserveOrder(OrderId(d)));

        public DelegateCommand OnLockRoomCommand => new DelegateCommand(d => LockReserveRoom(OrderId(d)));

        public DelegateCommand OnCancelRoomLockCommand => new DelegateCommand(d => CancelRoomLock(OrderId(d)));

        public DelegateCommand OnChangeRoomCommand => new DelegateCommand(d =>
        {
            // The keyboard dialog is modal and owned by this view.
            var input = new Views.KeyboardView("请输入房间号") { Owner = view };
            // The room change runs only when the dialog returns true and the entered number is not
            // blank.
            if (input.ShowDialog() == true && !string.IsNullOrWhiteSpace(input.InputNo))
            {
                ChgReserveAssignOrder(OrderId(d), input.InputNo);
            }
        });

        public DelegateCommand OnEditOrderCommand => new DelegateCommand(d =>
        {
            // The list reloads after the edit dialog closes, whether or not anything was saved.
            new Views.JsAppointEditView1("修改预约信息", OrderId(d)) { Owner = view }.ShowDialog();
            GetReserveList();
        });

        public DelegateCommand OnAssignOrderCommand => new DelegateCommand(d =>
        {
            new Views.JsAppointAssignView(OrderId(d)) { Owner = view }.ShowDialog();
            GetReserveList();
        });

        /// <summary>
        /// 为预约的技师选留钟服务项目 (参数: 该技师的 JsInfoApp)
        /// </summary>
        public DelegateCommand OnPickItemCommand => new DelegateCommand(d =>
        {
            // If the parameter is not a JsInfoApp, the staff id passed is null.
            new Views.JsAppointItemView((d as JsInfoApp)?.staffId, null) { Owner = view }.ShowDialog();
            GetReserveList();
        });

        /// <summary>
        /// Returns null when the parameter is not an AppointViewModel or has no model.
        /// </summary>
        private static string OrderId(object appoint)
        {
            return (appoint as AppointViewModel)?.model?.orderId;
        }

        /// <summary>
        /// 按查询条件取当天预约单 (GetReserveList)
        /// </summary>
        public List<AppointViewModel> LoadReserveList()
        {
            // The filters are sent as given, including empty ones. A null reply becomes an empty
            // list.
            List<JsAppointModel> list = bnService.GetReserveList(new
            {
                date = SelectDate,
                orderNo = InputOrderNo,
                roomNo = InputRoomNo,
                custName = CustName,
                phone = Phone,
                staffNo = InputStaffNo,
                online = IsOnlineChecked,
                offline = IsOfflineChecked,
                self = IsSelfChecked
            }) ?? new List<JsAppointModel>();
            // A booking with isLock 1 gets the tinted background, and every other value gets
            // white.
            return list.Select(m => new AppointViewModel(this, m, null, m.isLock == 1 ? "#FFE0E0" : "#FFFFFF")).ToList();
        }

        /// <summary>
        /// 提交对预约单的操作, 成功后刷新列表
        /// </summary>
        private void Submit(Action request)
        {
            try
            {
                request();
                // The list reloads only when the request returned without throwing.
                this.GetReserveList();
            }
            catch (BnException ex)
            {
                // On a BnException the list is not reloaded, and only the message is shown.
                ShowErrMsg(ex.Message);
            }
        }
    }
}
