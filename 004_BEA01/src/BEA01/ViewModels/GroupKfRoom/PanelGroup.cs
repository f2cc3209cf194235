/*
 * Merges other rooms of a group into the open checkout. OpenRooms fetches each room's orders from
 * the owning checkout's service on a thread-pool task, adds each bill to that checkout on its
 * dispatcher and records which rooms were merged. The static group starts with no owner, so the
 * checkout must install its own instance before OpenRooms is used.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BEA01.Dto;
using BEA01.Iservices;
using BEA01.ViewModels.BillOperator;
using BN_Base.Comm;

namespace BEA01.ViewModels.GroupKfRoom
{
    /// <summary>
    /// 同组的其他客房并入当前结账 (GetOrderListByRoom)
    /// </summary>
    public class PanelGroup
    {
        /// <summary>
        /// 当前结账的组房 (结账界面打开组房窗口时设定)
        /// </summary>
        public static PanelGroup group { get; set; } = new PanelGroup(null);

        private readonly BillOperatorViewModel owner;

        public PanelGroup(BillOperatorViewModel owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// 已并入的房间
        /// </summary>
        public List<string> OpenedRooms { get; } = new List<string>();

        /// <summary>
        /// 读取各房间 (房间 uid) 的账单并入结账: 全部成功 onOk, 否则 onErr(原因)
        /// </summary>
        public void OpenRooms(List<string> roomUids, Action onOk, Action<string> onErr)
        {
            // The onOk and onErr callbacks run on the pool thread, not on the UI thread.
            Task.Run(() =>
            {
                try
                {
                    // Rooms are handled one after another. A BnException stops the loop and only
                    // BnException becomes onErr; rooms already added stay merged, e.g. with A, B
                    // and C and a failure at B, A stays merged and onErr gets B's message.
                    foreach (string roomUid in roomUids)
                    {
                        OrderInfo info = this.owner.bea01Service.GetOrderListByRoom(new { roomUid });
                        // A room with no order data is skipped without failing the batch and is
                        // not listed in OpenedRooms.
                        if (info == null)
                        {
                            continue;
                        }
                        // Invoke waits for AddBill to finish on the UI thread before the room is
                        // recorded.
                        this.owner.Dispatcher.Invoke(() => this.owner.AddBill(info));
                        // The room is recorded by its code, or by its uid when the reply has no
                        // room info.
                        this.OpenedRooms.Add(info.roominfo?.code ?? roomUid);
                    }
                    onOk();
                }
                catch (BnException ex)
                {
                    onErr(ex.Message);
                }
            });
        }
    }
}
