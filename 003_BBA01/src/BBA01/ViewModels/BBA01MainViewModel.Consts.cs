/*
 * Collects the room-status board's shared constants: colour resource keys for rooms and overtime
 * levels, status and message strings, MQTT parameter names, and static state for the externally
 * designated room, the selected rooms and refresh notification. RegisterBrushes puts brushes under
 * the colour keys into the application resources once, so views can look them up by key.
 * CommonEvents.PartialViewRefreshed carries an int update code from RefreshPartialView or
 * RefreshPartialView2 to whatever has subscribed. RoomStatusCollection turns the owner's AllRooms
 * into the status filter list: one all-rooms entry, then one entry per distinct status with its
 * room count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 房态看板的常量、颜色与刷新通知
    /// </summary>
    public partial class BBA01MainViewModel
    {
        /// <summary>
        /// 房间颜色 (资源键) 与状态名
        /// </summary>
        public static class RoomStatusConst
        {
            /// <summary>
            /// These are resource keys, not colours; RegisterBrushes binds BACKGROUND to white,
            /// FOREGROUND to black, the NO_USE pair to light grey and dim grey, and ORANGE to
            /// orange.
            /// </summary>
            public const string BACKGROUND = "BBA01.Room.Background";
            public const string FOREGROUND = "BBA01.Room.Foreground";
            public const string NO_USE_BACKGROUND = "BBA01.Room.NoUseBackground";
            public const string NO_USE_FOREGROUND = "BBA01.Room.NoUseForeground";
            public const string ORANGE = "BBA01.Room.Orange";
            public const string EMPTY = "";
            public const string ASSIGNMENT = "指定";
        }

        /// <summary>
        /// 超时等级与颜色 (资源键)
        /// </summary>
        public static class RoomOverTimeStatusConst
        {
            /// <summary>
            /// RegisterBrushes maps the plain pair to a green background with white text, the
            /// WARNNING pair to gold with black text, and the DANGER pair to red with white text.
            /// </summary>
            public const string BACKGROUND = "BBA01.OverTime.Background";
            public const string FOREGROUND = "BBA01.OverTime.Foreground";
            public const string WARNNING_BACKGROUND = "BBA01.OverTime.WarnBackground";
            public const string WARNNING_FOREGROUND = "BBA01.OverTime.WarnForeground";
            public const string DANGER_BACKGROUND = "BBA01.OverTime.DangerBackground";
            public const string DANGER_FOREGROUND = "BBA01.OverTime.DangerForeground";
            /// <summary>
            /// The level codes are strings, so they compare by string equality rather than as
            /// numbers.
            /// </summary>
            public const string GREEN = "0";
            public const string YELLOW = "1";
            public const string RED = "2";
        }

        public static class FuncConst
        {
            public const string KF_ORDER = "KfOrder";
        }

        public static class StayType
        {
            public const string Group = "group";
            public const string CooperationGroup = "cooGroup";
        }

        public static class StaffConst
        {
            public const string KF_KANRI = "M";
            public enum RECEVICE_MODE { NONE, RECECEPT_CHANGE }
            public enum RECECEPT_CHANGE_TYPE { CHECK_IN, CHECK_OUT }
        }

        /// <summary>
        /// The values 1, 2 and 4 are distinct bits; CommonEvents.UpdateFunc starts at
        /// U_OPENCLOSE_ROOM_HEAD.
        /// </summary>
        public enum UpdateFuncType { U_OPENCLOSE_ROOM_HEAD = 1, U_OPENCLOSE_ROOM_HEAD2 = 2, U_OPENCLOSE_ALLDATA_REFRESH = 4 }

        public enum WorkCodeType { U_ROOM_UNION = 1 }

        /// <summary>
        /// 员工卡接收模式
        /// </summary>
        public StaffConst.RECEVICE_MODE StaffReceviceMode { get; set; } = StaffConst.RECEVICE_MODE.NONE;
        public StaffConst.RECECEPT_CHANGE_TYPE CurrentRceceptCheckType { get; set; } = StaffConst.RECECEPT_CHANGE_TYPE.CHECK_IN;

        /// <summary>
        /// 当前读到的卡
        /// </summary>
        public class BoardUser
        {
            public string CARD_NO { get; set; } = string.Empty;
            public string CARD_FG { get; set; } = string.Empty;
        }

        public BoardUser NowUser { get; } = new BoardUser();
        public FuncViewModel NowSelectFunc { get { return this.SelectFunc; } }

        public static class RoomCardView
        {
            public static Dictionary<string, object> Create(string cardNo, string cardFg)
            {
                // The key names "handCard" and "cardFg" are fixed here, so any code reading the
                // dictionary must use the same strings.
                return new Dictionary<string, object> { { "handCard", cardNo }, { "cardFg", cardFg } };
            }
        }

        public static class Const
        {
            /// <summary>
            /// 读卡中
            /// </summary>
            public static bool F_POKE_MODE = true;

            public static class ROOM_STATUS_CODE
            {
                public const string COM = "0";
                public const string M_CLEAN = "1";
            }

            public static class KF_PARAMETERS
            {
                public const string FUNCTION = "function";
                public const string MESSAGE = "msg";
            }

            public static class KF_PARAMETERS_FUNCTION
            {
                public const string UPDATE_STATUS = "updateStatus";
                public const string KFROOM_ERR = "kfRoomErr";
            }

            public static class UnionRoomMessage
            {
                public const string REGIST_SUCCESS = "联房成功";
                public const string REGIST_ALREADY = "房间已联房";
                public const string REGIST_ERROR = "联房失败";
            }

            public static class UpdMessageParam
            {
                public const string WORK_CODE = "workCode";
                public const string IDEN_CODE = "idenCode";
            }

            public static class MqttPublishApi
            {
                public const string PARAM_FUNCTION = KF_PARAMETERS.FUNCTION;
                /// <summary>
                /// Aliases the room-status topic constant from BN_Base; because it is const, the
                /// value is copied in at compile time.
                /// </summary>
                public const string UBA01 = BN_Base.Comm.Common.mqttRoomStatus;
            }

            public static class MqttPublishFunctionValue
            {
                public const string UPDATE_STATUS = KF_PARAMETERS_FUNCTION.UPDATE_STATUS;
            }

            /// <summary>
            /// 外部指定的房间 (指定后房态标出该房)
            /// </summary>
            public static class CarPort
            {
                /// <summary>
                /// These are static, so one designated room is shared by the whole process;
                /// ResetQrNumVal zeroes only OrderId and Cancel clears only RoomUid, leaving the
                /// other properties as they were.
                /// </summary>
                public static int OrderId { get; set; }
                public static string RoomUid { get; set; }
                public static int PortNum { get; set; }
                public static void ResetQrNumVal() { OrderId = 0; }
                public static void Cancel() { RoomUid = null; }
            }
        }

        /// <summary>
        /// 选中的房间 (按房号)
        /// </summary>
        public static class RsvNoController
        {
            public class RsvNo : IComparable<RsvNo>
            {
                public string RoomNo { get; set; }
                public int SelectMode { get; set; }
                /// <summary>
                /// Ordinal comparison of RoomNo, so "10" sorts before "9"; a null other compares as
                /// a null room number, which sorts before any non-null one.
                /// </summary>
                public int CompareTo(RsvNo other) { return string.CompareOrdinal(RoomNo, other?.RoomNo); }
                public override string ToString() { return RoomNo; }
            }

            public static List<string> SelectedRsvNoList { get; set; } = new List<string>();
            /// <summary>
            /// RsvNo overrides neither Equals nor GetHashCode, so this set tells instances apart by
            /// reference: two RsvNo objects with the same RoomNo are both kept.
            /// </summary>
            public static HashSet<RsvNo> HashSetRsvNo { get; } = new HashSet<RsvNo>();
        }

        /// <summary>
        /// 界面按钮与刷新通知
        /// </summary>
        public static class CommonEvents
        {
            public static object btn_event;
            public static object btn_event_kanri;
            public static object btn_event_qr;
            public static object btn_call_staff_event;
            public static object UCBtnMessage;
            /// <summary>
            /// Shared code read by RefreshPartialView2; it starts at U_OPENCLOSE_ROOM_HEAD (1) and
            /// any code can change it.
            /// </summary>
            public static int UpdateFunc = (int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD;
            public static event Action<int> PartialViewRefreshed;

            public static void RefreshPartialView(int updateFunc, bool all, EventArgs e)
            {
                // Subscribers receive the caller's updateFunc and nothing else; with no subscriber
                // the null-conditional call does nothing.
                PartialViewRefreshed?.Invoke(updateFunc);
            }

            public static void RefreshPartialView2(Dictionary<string, object> parameters, bool all, EventArgs e)
            {
                // Sends the current static UpdateFunc, so a caller that needs a different code
                // must set UpdateFunc before calling.
                PartialViewRefreshed?.Invoke(UpdateFunc);
            }
        }

        /// <summary>
        /// 房态颜色登记到程序资源
        /// </summary>
        private static void RegisterBrushes()
        {
            // With no running WPF Application there is nowhere to register the brushes, so the
            // method returns.
            var res = Application.Current?.Resources;
            // The presence of the BACKGROUND key marks the whole set as registered, so repeated
            // calls leave resources untouched, including any brush already placed under that key.
            if (res == null || res.Contains(RoomStatusConst.BACKGROUND))
                return;
            // Eleven keys are set in total, using the shared frozen brushes from Brushes.
            res[RoomStatusConst.BACKGROUND] = Brushes.White;
            res[RoomStatusConst.FOREGROUND] = Brushes.Black;
            res[RoomStatusConst.NO_USE_BACKGROUND] = Brushes.LightGray;
            res[RoomStatusConst.NO_USE_FOREGROUND] = Brushes.DimGray;
            res[RoomStatusConst.ORANGE] = Brushes.Orange;
            res[RoomOverTimeStatusConst.BACKGROUND] = Brushes.Green;
            res[RoomOverTimeStatusConst.FOREGROUND] = Brushes.White;
            res[RoomOverTimeStatusConst.WARNNING_BACKGROUND] = Brushes.Gold;
            res[RoomOverTimeStatusConst.WARNNING_FOREGROUND] = Brushes.Black;
            res[RoomOverTimeStatusConst.DANGER_BACKGROUND] = Brushes.Red;
            res[RoomOverTimeStatusConst.DANGER_FOREGROUND] = Brushes.White;
        }
    }

    /// <summary>
    /// 房态状态项: 全部 + 房间的各状态 (名称与房间数)
    /// </summary>
    public class RoomStatusItem
    {
        public BBA01MainViewModel Owner { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// 该项包含的状态码
        /// </summary>
        public string Codes { get; set; }
    }

    public class RoomStatusCollection : List<RoomStatusItem>
    {
        public RoomStatusCollection(BBA01MainViewModel owner)
        {
            // The list is a snapshot built once at construction and does not follow later room
            // changes.
            var rooms = owner.AllRooms.Select(r => r.model).ToList();
            // The all-rooms entry's Codes lists every distinct status in first-seen order,
            // comma-joined: statuses 1, 0, 1 give the Name 全部(3) and Codes "1,0".
            Add(new RoomStatusItem { Owner = owner, Key = RoomBoardFilter.ALL_STATUS, Name = $"全部({rooms.Count})", Codes = string.Join(",", rooms.Select(r => r.status).Distinct()) });
            // One entry per status, ordered by status value, labelled with the first room's
            // statusStr in the group; with statuses 1, 0, 1 this adds key "0" with count 1, then
            // key "1" with count 2.
            foreach (var g in rooms.GroupBy(r => r.status).OrderBy(g => g.Key))
                Add(new RoomStatusItem { Owner = owner, Key = g.Key.ToString(), Name = $"{g.First().statusStr}({g.Count()})", Codes = g.Key.ToString() });
        }
    }
}
