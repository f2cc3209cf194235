/*
 * Holds the room board's filter criteria and tests rooms against them, with two helpers for
 * grouping waiting technicians by room and splitting comma-separated lists. Matches applies each
 * non-empty criterion in turn and rejects a room at the first mismatch, so a filter with every
 * criterion empty accepts every non-null room. OverTimeRooms is read here only when OnlyOverTime
 * is set, and the board items' overtime status also reads it.
 */
using System.Collections.Generic;
using System.Linq;
using BBA01.Models;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 房态筛选条件: 状态 / 楼层 / 房型 / 超时 / 客源 / 特征 / 房号 / 卡号
    /// </summary>
    public class RoomBoardFilter
    {
        /// <summary>
        /// 全部状态
        /// </summary>
        public const string ALL_STATUS = "8";

        /// <summary>
        /// Defaults to ALL_STATUS, so a new filter lets every status through.
        /// </summary>
        public string Status { get; set; } = ALL_STATUS;
        public string FloorName { get; set; }
        public string TypeName { get; set; }
        public string ComeType { get; set; }
        public string Feature { get; set; }
        public bool OnlyOverTime { get; set; }
        public string RoomNo { get; set; }
        public string CardNo { get; set; }
        public string StaffNo { get; set; }

        /// <summary>
        /// 超时房间的房号
        /// </summary>
        public HashSet<string> OverTimeRooms { get; } = new HashSet<string>();

        /// <summary>
        /// 房间是否符合全部条件 (空条件不筛选)
        /// </summary>
        public bool Matches(RoomModel room)
        {
            if (room == null)
                return false;
            // Compares the string form of the status. For example, a status of 2 matches "2".
            if (!string.IsNullOrEmpty(Status) && Status != ALL_STATUS && room.status.ToString() != Status)
                return false;
            if (!string.IsNullOrEmpty(FloorName) && room.floorname != FloorName)
                return false;
            if (!string.IsNullOrEmpty(TypeName) && room.typename != TypeName)
                return false;
            if (!string.IsNullOrEmpty(ComeType) && room.srcAlias != ComeType)
                return false;
            // Feature is a substring test on the tag text, and a room with no tags fails it.
            if (!string.IsNullOrEmpty(Feature) && (room.tagCont == null || !room.tagCont.Contains(Feature)))
                return false;
            if (OnlyOverTime && !OverTimeRooms.Contains(room.code))
                return false;
            // Room number is a substring test: "10" accepts both 101 and 210.
            if (!string.IsNullOrEmpty(RoomNo) && (room.code == null || !room.code.Contains(RoomNo)))
                return false;
            // The card number must equal one trimmed list entry exactly.
            if (!string.IsNullOrEmpty(CardNo) && !Split(room.cardnos).Contains(CardNo))
                return false;
            // Staff number matches by prefix: "12" accepts the entry "123".
            if (!string.IsNullOrEmpty(StaffNo) && !Split(room.staffnos).Any(s => s.StartsWith(StaffNo)))
                return false;
            return true;
        }

        /// <summary>
        /// 每个房间的待钟技师 (按房号): 人数与技师/项目
        /// </summary>
        public static Dictionary<string, StaffRoomModel> WaitingByRoom(IEnumerable<JSOnWaitingModel> waiting)
        {
            // A null input gives an empty dictionary, not null.
            var result = new Dictionary<string, StaffRoomModel>();
            if (waiting == null)
                return result;
            // Entries without a room number are skipped. For example, two entries for room 101
            // give num 2 and a msg of both "staffNo itemName" pairs joined by a comma.
            foreach (var group in waiting.Where(w => !string.IsNullOrEmpty(w.roomNo)).GroupBy(w => w.roomNo))
            {
                result[group.Key] = new StaffRoomModel
                {
                    num = group.Count(),
                    msg = string.Join(",", group.Select(w => w.staffNo + " " + w.itemName))
                };
            }
            return result;
        }

        /// <summary>
        /// 逗号分隔的卡号 / 员工号 (去空白与空项)
        /// </summary>
        internal static IEnumerable<string> Split(string list)
        {
            // Null becomes an empty sequence. For example, " 1, ,2 " yields "1" and "2".
            return (list ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);
        }
    }
}
