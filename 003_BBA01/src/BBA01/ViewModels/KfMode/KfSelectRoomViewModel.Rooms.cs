/*
 * Adds small pieces used by the room-selection screen: a fallback for colour values, removal of a
 * chosen room followed by a refresh, an immutable row type for room tiles, and extra constructors
 * and lists on the checked-room, room-info and room-status view models. The extra constructors
 * pass a null owner to the class's other constructor and then set the one value it takes no
 * argument for.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BBA01.Models;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfSelectRoomViewModel
    {
        /// <summary>
        /// 颜色名 => 画刷色值
        /// </summary>
        private static class ColorConverter
        {
            /// <summary>
            /// A non-empty value is returned unchanged, and null or empty gives the fixed default
            /// string, so a binding never receives an empty colour.
            /// </summary>
            public static string GetBnBrush(string color)
            {
                return string.IsNullOrEmpty(color) ? "#FF000000" : color;
            }
        }

        /// <summary>
        /// 去掉已选的房间, 重排
        /// </summary>
        public void DelCheckRoom(ObservableCollection<KfCheckedViewModel> list, KfCheckedViewModel item)
        {
            // The removal comes before UpdateData so that the refresh sees the list without the
            // item. Removing an item that is not in the list changes nothing, but the refresh
            // still runs.
            list.Remove(item);
            UpdateData();
        }
    }

    /// <summary>
    /// 房间格子上的一条 (状态 / 时间)
    /// </summary>
    public class RoomGridViewModel
    {
        /// <summary>
        /// All values are fixed at construction and every property is get-only, so changing a row
        /// means building a new instance.
        /// </summary>
        public RoomGridViewModel(string text, string time, string foreground, string background, int top)
        {
            Text = text;
            Time = time;
            Foreground = foreground;
            Background = background;
            Top = top;
        }

        public string Text { get; }
        public string Time { get; }
        public string Foreground { get; }
        public string Background { get; }
        public int Top { get; }
    }

    public partial class KfCheckedViewModel
    {
        /// <summary>
        /// 已选的一种房型与其房间
        /// </summary>
        public class RoomTypeGroup
        {
            public List<RoomModel> MyRoomModelList { get; set; } = new List<RoomModel>();
        }

        public RoomTypeGroup MyRoomType { get; set; } = new RoomTypeGroup();
        public bool ChkIsChecked { get; set; }
        public bool IsSelected { get; set; }
        public string ForegroundColor { get; set; }
        public string MyColor { get; set; }
    }

    public partial class KfRoomInfoViewModel
    {
        /// <summary>
        /// 选房界面的房间 (房号, 房型)
        /// </summary>
        public KfRoomInfoViewModel(string roomNo, string roomType) : this(null, new RoomModel { code = roomNo, typename = roomType })
        {
            // RoomNo is assigned again after the chained constructor has run, taking the raw
            // argument directly.
            this.RoomNo = roomNo;
        }

        public string MyRoomNo => RoomNo;
        /// <summary>
        /// Both lists are get-only and start empty, so callers fill them in place instead of
        /// replacing them.
        /// </summary>
        public List<RoomGridViewModel> MyStatusModelList { get; } = new List<RoomGridViewModel>();
        public List<RoomGridViewModel> MyFeatureModelList { get; } = new List<RoomGridViewModel>();
    }

    public partial class KfRoomStatusViewModel
    {
        /// <summary>
        /// 按状态名
        /// </summary>
        public KfRoomStatusViewModel(string statusName) : this((KfSelectRoomViewModel)null)
        {
            this.StatusName = statusName;
        }
    }
}
