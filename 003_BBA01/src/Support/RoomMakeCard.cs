/*
 * Makes a door card for the room in the current room detail view: it reads the room, writes the
 * card through the door card writer, then registers it with the service. ExecuteSqlCommand needs
 * RoomDetail1ViewModelService.Current and ReadDoorCardThread.ReadingDoorCardThread set beforehand
 * and throws otherwise. AppInfo.S gives the room's start time and Calendar gives the local clock.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BBA01.ViewModels.RoomDetial1;
using BN_Base.Comm;
using BN_Utils.Services;

namespace BN_WS.WS_19_OPEN_LIST_CARD
{
    /// <summary>
    /// 制作房卡的结果
    /// </summary>
    public class WS_CheckInToSvModel
    {
        public string RoomId { get; set; }
        public string EndTime { get; set; }
        public string Rfid { get; set; }
    }

    /// <summary>
    /// 当前房间的开台时间 (房卡从此起算)
    /// </summary>
    public static class AppInfo
    {
        public static DateTime S
        {
            get
            {
                var room = RoomDetail1ViewModelService.Current?.DetailModel;
                // Falls back to the current local time when there is no room or its startTime is
                // missing or cannot be parsed.
                return DateTime.TryParse(room?.startTime, out DateTime start) ? start : DateTime.Now;
            }
        }
    }

    /// <summary>
    /// 为当前房间制作房卡: 门卡发卡器 (ReadDoorCardThread) 写卡, 成功后登记房卡 (SetRoomCard)
    /// </summary>
    public static class WS_CheckInToSv
    {
        /// <summary>
        /// usedMinute: 房间已用分钟; 房卡到期为开台时长用完之时
        /// </summary>
        public static WS_CheckInToSvModel ExecuteSqlCommand(double usedMinute)
        {
            RoomDetail1ViewModel vm = RoomDetail1ViewModelService.Current;
            // Both checks run before any hardware call, so a missing room or writer fails without
            // writing a card.
            var room = vm?.DetailModel ?? throw new InvalidOperationException("没有打开的房间");
            var reader = ReadDoorCardThread.ReadingDoorCardThread ?? throw new InvalidOperationException("未设置门卡发卡器");
            DateTime now = DateTime.Now;
            // The end time is now plus the minutes left: e.g. hours 3 and usedMinute 50 give now +
            // 130 minutes; use beyond the booked hours clamps the end time to now.
            string endTime = now.AddMinutes(Math.Max(room.hours * 60 - usedMinute, 0)).ToString("yyyy-MM-dd HH:mm:ss");
            var resp = new Dictionary<string, string>();
            var req = new Dictionary<string, string>
            {
                { "roomNo", room.roomNo },
                { "lockNo", room.lockNo },
                { "startTime", now.ToString("yyyy-MM-dd HH:mm:ss") },
                { "endTime", endTime }
            };
            // A false return from the writer aborts before the service is told, so a failed write
            // registers no card.
            if (!reader.WriteDoor(req, ref resp))
                throw new InvalidOperationException("写房卡失败");
            // The card number comes from the writer's response under cardNo, otherwise from the
            // room's lock number.
            var model = new WS_CheckInToSvModel { RoomId = room.id, EndTime = endTime, Rfid = resp.TryGetValue("cardNo", out string card) ? card : room.lockNo };
            // Registration sends the same end time that was written to the card.
            vm.bba01Service.SetRoomCard(new { roomId = model.RoomId, endTime = model.EndTime, type = 1, rfid = model.Rfid });
            return model;
        }
    }
}

namespace BN_WS.WS_08_Calendar
{
    /// <summary>
    /// 房卡计时用的时钟 (本机)
    /// </summary>
    public static class Calendar
    {
        public static DateTime GetDbTime()
        {
            return DateTime.Now;
        }
    }
}

namespace BN_Utils.Services
{
    /// <summary>
    /// 制房卡按钮的开关
    /// </summary>
    public class ControlBarManager : BN_Base.ViewModels.BaseViewModel
    {
        public bool IsOn { get; set; } = true;
    }

    /// <summary>
    /// 制房卡面板所在的房间详情
    /// </summary>
    public static class RoomDetail1ViewModelService
    {
        public static RoomDetail1ViewModel Current { get; set; }

        /// <summary>
        /// One shared switch instance that starts on.
        /// </summary>
        public static ControlBarManager UcMakeCardUi { get; } = new ControlBarManager();

        /// <summary>
        /// 制卡后重取房间详情
        /// </summary>
        public static Task LoadFrameTimeLeave()
        {
            // Does nothing when no room view is current; the returned task is already completed
            // whatever the reload does.
            Current?.LoadFrameTimeLeave();
            return Task.CompletedTask;
        }
    }
}
