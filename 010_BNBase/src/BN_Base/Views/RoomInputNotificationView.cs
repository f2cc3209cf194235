/*
 * Checks a typed room number against the room service and shows any failure on the given snackbar.
 * The caller acts on the returned code.
 */
using System.Linq;
using BN_Base.IServices;
using BN_Utils;
using MaterialDesignThemes.Wpf;

namespace BN_Base.Views
{
    /// <summary>
    /// 房间号检查: 不通过时在提示条上说明
    /// </summary>
    public class RoomInputNotificationView
    {
        private readonly Snackbar snackbar;

        public RoomInputNotificationView(object owner, Snackbar snackbar)
        {
            this.snackbar = snackbar;
        }

        /// <summary>
        /// 0 = 有该房间; 1 = 未输入; 2 = 没有该房间
        /// </summary>
        public int CheckRoom(string roomNo)
        {
            if (string.IsNullOrWhiteSpace(roomNo))
            {
                SnackbarTools.ShowTip("请输入房间号", this.snackbar);
                return 1;
            }
            // The service is resolved from the container at each call, and the room list is
            // filtered by roomNo.
            var rooms = Ioc.Container.Instance.Resolve<IBNBaseService>().GetRoomList(new { roomNo });
            // Only an exact match counts: a returned "0801" does not match an input of "801". A
            // null reply gives 2.
            if (rooms == null || !rooms.Any(r => r.roomNo == roomNo))
            {
                SnackbarTools.ShowTip("没有房间 " + roomNo, this.snackbar);
                return 2;
            }
            return 0;
        }
    }
}
