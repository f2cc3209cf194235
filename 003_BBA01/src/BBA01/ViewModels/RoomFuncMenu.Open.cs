/*
 * Defines the room function codes, builds the function menu for a room, and opens the window for a
 * chosen function. RoomFuncs and KfFuncs pick menu entries from the room's state: whether
 * start_time is set and whether callCount is positive. CreateWindow maps a code to its window, and
 * some windows get close handlers that open a follow-up dialog. ShowWindow makes the main window
 * the owner and shows the result modally. RoomFuncMenu.OpenFunc calls it and, once a window was
 * shown, resumes the readers and refreshes the room list; any error is logged and displayed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BBA01.Models;
using BBA01.Services;
using BBA01.Views;
using BBA01.Views.OpenRoom2;
using BN_Utils;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 房间功能编码
    /// </summary>
    public static class RoomFunctionID
    {
        /// <summary>
        /// These strings serve as menu keys and as case labels in CreateWindow, so each value must
        /// be unique and match its case.
        /// </summary>
        public const string Loan = "Loan";               //借款
        public const string Return = "Return";           //还款
        public const string ChangeRoom = "ChangeRoom";   //床位管理
        public const string OpenRoom = "OpenRoom";       //开房
        public const string OpenRoom1 = "OpenRoom1";     //单房作业
        public const string Detail = "Detail";           //房间详情
        public const string Consume = "Consume";         //房间消费
        public const string Settle = "Settle";           //结账
        public const string Remark = "Remark";           //备注
        public const string Calling = "Calling";         //呼叫处理
        public const string Orders = "Orders";           //房间订单
        public const string KfDetail = "KfDetail";       //客房详情
        public const string KfAddDays = "KfAddDays";     //续住
        public const string KfChgRoom = "KfChgRoom";     //换房
        public const string KfAddGroup = "KfAddGroup";   //组团
        public const string KfDeposit = "KfDeposit";     //押金
        public const string KfRoomLog = "KfRoomLog";     //换房日志
        public const string KfDepositHis = "KfDepositHis"; //押金记录
        public const string KfCheckIn = "KfCheckIn";     //客房入住

        /// <summary>
        /// 房间的功能菜单: 空房以开房为首, 在用房间以详情为首 (双击执行首项)
        /// </summary>
        public static List<KeyValuePair<string, string>> RoomFuncs(RoomModel room)
        {
            var list = new List<KeyValuePair<string, string>>();
            // A null room or an empty start_time counts as an empty room, which gets the open-room
            // entries.
            bool isEmpty = room == null || string.IsNullOrEmpty(room.start_time);
            if (isEmpty)
            {
                list.Add(new KeyValuePair<string, string>(OpenRoom, "开房"));
                list.Add(new KeyValuePair<string, string>(OpenRoom1, "单房作业"));
                list.Add(new KeyValuePair<string, string>(KfCheckIn, "客房入住"));
            }
            else
            {
                list.Add(new KeyValuePair<string, string>(Detail, "房间详情"));
                list.Add(new KeyValuePair<string, string>(Consume, "消费"));
                list.Add(new KeyValuePair<string, string>(Settle, "结账"));
                list.Add(new KeyValuePair<string, string>(Orders, "房间订单"));
                list.Add(new KeyValuePair<string, string>(Remark, "备注"));
            }
            // The calling entry is added last, for empty and in-use rooms alike, whenever
            // callCount is above zero.
            if (room != null && room.callCount > 0)
            {
                list.Add(new KeyValuePair<string, string>(Calling, "呼叫处理"));
            }
            return list;
        }

        /// <summary>
        /// 客房 (按日入住) 的功能菜单
        /// </summary>
        public static List<KeyValuePair<string, string>> KfFuncs(RoomModel room)
        {
            var list = new List<KeyValuePair<string, string>>();
            // An empty room gets an empty list rather than null.
            if (room == null || string.IsNullOrEmpty(room.start_time))
            {
                return list;
            }
            list.Add(new KeyValuePair<string, string>(KfDetail, "客房详情"));
            list.Add(new KeyValuePair<string, string>(KfAddDays, "续住"));
            list.Add(new KeyValuePair<string, string>(KfChgRoom, "换房"));
            list.Add(new KeyValuePair<string, string>(KfAddGroup, "组团"));
            list.Add(new KeyValuePair<string, string>(KfDeposit, "押金"));
            list.Add(new KeyValuePair<string, string>(KfRoomLog, "换房日志"));
            list.Add(new KeyValuePair<string, string>(KfDepositHis, "押金记录"));
            return list;
        }

        /// <summary>
        /// 房间功能的窗口 (无此功能时为 null)
        /// </summary>
        public static Window CreateWindow(string funcCode, RoomModel room)
        {
            // Codes without a case, such as Loan, Return and ChangeRoom, fall through and return
            // null, which makes ShowWindow return false.
            switch (funcCode)
            {
                case OpenRoom:
                    return new OpenRoom2View(room.id, room.code);
                case OpenRoom1:
                    return new OpenRoom1View(room.id);
                case Detail:
                    return new RoomDetail1View(room.id);
                case Consume:
                    // The first card number on the room is passed to the consume view; the room
                    // code goes in the second argument only when the room has no card, and null
                    // goes there otherwise.
                    string card = RoomBoardFilter.Split(room.cardnos).FirstOrDefault();
                    return new RoomConsumeView(card, card == null ? room.code : null, room.code);
                case Settle:
                    return SettleWindow(room);
                case Calling:
                    return new DealCallingView(room.code, room.id);
                case Remark:
                    return new RoomChgRemarkView(room.id);
                case Orders:
                    return new QueryRoomOrderView(room.id, room.uid);
                case KfCheckIn:
                    return new KfView(room.id);
                case KfDetail:
                    return new KfDetailView(room.uid);
                case KfAddGroup:
                    return new KfAddGroupView(room.id);
                case KfDeposit:
                    return new KfDepositView(room.id, room.uid, 0, room.custName);
                case KfDepositHis:
                    return new BN_Base.Views.KfDepositHisView();
                case KfRoomLog:
                    return new KfRoomLogView(room.id, room.uid);
                case KfAddDays:
                case KfChgRoom:
                    // Both add-days and change-room need the current stay detail from the service;
                    // when it is null, no window is opened.
                    KfDRoomModel detail = new BBA01Service().KfGetRoomDetailByUid(new { roomUid = room.uid, roomId = room.id });
                    if (detail == null)
                        return null;
                    if (funcCode == KfAddDays)
                    {
                        var addDays = new KfAddDaysView(detail);
                        //续住完成后显示结果
                        addDays.Closed += (s, e) =>
                        {
                            if (addDays.DialogResult == true)
                                new KfAddDayFinishView(detail, addDays.ChargeType, addDays.DayCount, addDays.money, addDays.expectTime).ShowDialog();
                        };
                        return addDays;
                    }
                    var chgRoom = new KfChgRoomView(detail) { DetailId = detail.RoomUid };
                    //换房成功后为住客制作房卡
                    bool changed = false;
                    // Flags a successful change when a notice with this key arrives while the
                    // window is open; because of |=, a later notice with another key cannot clear
                    // the flag.
                    Action<string> onNotice = key => changed |= key == "BBA01_KfChangeRoomNotice";
                    XCall.Global.NoticeAppended += onNotice;
                    chgRoom.Closed += (s, e) =>
                    {
                        // Unsubscribes on close so the handler does not stay attached to the
                        // global notice source after the window is gone.
                        XCall.Global.NoticeAppended -= onNotice;
                        // After a change the detail is fetched again by uid only, and the finish
                        // dialog opens only if that lookup returns a room.
                        KfDRoomModel changedRoom = changed ? new BBA01Service().KfGetRoomDetailByUid(new { roomUid = room.uid }) : null;
                        if (changedRoom != null)
                            new KfChgRoomFinishView(changedRoom).ShowDialog();
                    };
                    return chgRoom;
            }
            return null;
        }

        /// <summary>
        /// 结账: 房间有多张手牌时先选要结的手牌 (SelectSettleCardView), 不选则不结
        /// </summary>
        private static Window SettleWindow(RoomModel room)
        {
            List<string> cards = RoomBoardFilter.Split(room.cardnos).ToList();
            // With zero or one card the settle view opens at once; with more cards the user picks
            // one first.
            if (cards.Count <= 1)
                return new RoomSettleView(room.code, room.uid, 1);
            var select = new BN_Base.Views.SelectSettleCardView(room.code, cards) { Owner = EventButler.MainWinViewModel.View };
            // Cancelling the picker returns null, so ShowWindow returns false and the room list is
            // not refreshed.
            if (select.ShowDialog() != true)
                return null;
            return new RoomSettleView(room.code, room.uid, 1, select.SelectCard);
        }

        /// <summary>
        /// 以主窗口为所有者打开房间功能的窗口; 有此功能时返回 true
        /// </summary>
        public static bool ShowWindow(string funcCode, RoomModel room)
        {
            Window window = CreateWindow(funcCode, room);
            if (window == null)
                return false;
            Window main = EventButler.MainWinViewModel.View;
            // The window becomes owned by the main window only if a main window exists and is not
            // the same window; ShowDialog then blocks until it closes.
            if (main != null && main != window)
                window.Owner = main;
            window.ShowDialog();
            return true;
        }
    }

    public partial class RoomFuncMenu
    {
        /// <summary>
        /// 打开房间功能的窗口, 关闭后刷新房态
        /// </summary>
        private void OpenFunc(string funcCode)
        {
            // Without a bound room there is nothing to open.
            RoomModel room = viewModel?.model;
            if (room == null)
                return;
            try
            {
                // Readers are resumed and rooms refreshed only after a window was actually shown
                // and closed.
                if (RoomFunctionID.ShowWindow(funcCode, room))
                {
                    viewModel.viewModel?.ResumeReaders();
                    viewModel.viewModel?.RefreshRooms();
                }
            }
            catch (Exception ex)
            {
                // An exception from building or showing the window is logged with the function
                // code and shown to the user.
                LogHelper.Instance.Error("房间功能[" + funcCode + "]出错", ex);
                viewModel.viewModel?.ShowErrMsg(ex.Message);
            }
        }
    }
}
