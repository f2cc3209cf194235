/*
 * Holds the leave-room panel's state and actions for the room detail view model. ShowLeavePanel
 * passes the room's hand cards and a leave request to a new LeaveRoomViewModel and shows its view.
 * LoadFrameTimeLeave runs after a room operation succeeds: it reports success, reloads the room
 * detail and closes the open panel. CasinoLayout and RoomTouchLock expose the used minutes and the
 * window's enabled state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BBA01.Models;
using BBA01.Views;
using BN_WS.WS_08_Calendar;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 房间详情: 离店面板 (LeaveRoomViewModel)
    /// </summary>
    public partial class RoomDetail1ViewModel
    {
        /// <summary>
        /// 房间计时 (已用分钟)
        /// </summary>
        public class RoomClock
        {
            public int minute { get; set; }
        }

        public class RoomClockInfo
        {
            public RoomClock Clock { get; set; }
        }

        /// <summary>
        /// 房间的计时与面板状态
        /// </summary>
        public class RoomLayout
        {
            public RoomClockInfo RoomInfoViewModel { get; set; }
            public bool EnableDisable { get; set; }
            public bool IsBottomBorrow { get; set; }
            public bool IsBottomLeave { get; set; }
            public bool IsBottomOption { get; set; }
        }

        /// <summary>
        /// 面板操作进行中锁住窗口 (enable 为 true 时解锁)
        /// </summary>
        public class RoomTouchLock
        {
            private readonly RoomDetail1ViewModel vm;

            public RoomTouchLock(RoomDetail1ViewModel vm)
            {
                this.vm = vm;
            }

            /// <summary>
            /// Sets IsEnabled through Dispatcher.Invoke so it can be called from a non-UI thread.
            /// It does nothing when there is no view, and it returns an already completed task.
            /// </summary>
            public Task LockCurrentTouchAsync(bool enable)
            {
                if (vm.view != null)
                    vm.view.Dispatcher.Invoke(() => vm.view.IsEnabled = enable);
                return Task.CompletedTask;
            }
        }

        public RoomTouchLock lockCompatible => new RoomTouchLock(this);

        /// <summary>
        /// 离店请求 (打开离店面板时生成, 离店后清空)
        /// </summary>
        public object LeaveAt { get; set; }

        public RoomLayout CasinoLayout
        {
            get
            {
                if (DetailModel == null)
                    return null;
                // Builds a new object on every read, so changes made to the returned layout are
                // not kept. The cast to int drops any fraction of useTime: 90.7 becomes 90.
                return new RoomLayout { RoomInfoViewModel = new RoomClockInfo { Clock = new RoomClock { minute = (int)DetailModel.useTime } } };
            }
        }

        /// <summary>
        /// 离店面板: 房间的手牌与离店按钮
        /// </summary>
        private void ShowLeavePanel()
        {
            // This is a static list that the leave panel reads. Without room detail it gets an
            // empty list rather than null.
            RoomLeaveProxy.mList = DetailModel?.cardlist ?? new List<CardInfo>();
            LeaveAt = new { roomId = roomId, roomNo = DetailModel?.roomNo };
            var leave = new LeaveRoomViewModel(this);
            leave.InitRoomLeaveCard();
            SelectView = new LeaveRoomView(leave);
        }

        /// <summary>
        /// 离店后: 重取房间详情, 关闭面板
        /// </summary>
        public void LoadFrameTimeLeave()
        {
            ShowErrMsg("操作成功");
            InitRoomDetailUI(roomId, false);
            // Setting CurrentFuncView to null also runs OnFuncViewSelected(null), which stops card
            // reading in the conversion panels.
            CurrentFuncView = null;
        }
    }
}
