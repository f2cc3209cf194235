/*
 * Holds the data shapes used when opening and checking in a room: the guarantee-fee result, a
 * generic status, message and data reply, the check-in result with its printed room lines and
 * guest entries, the room's base information with room types and rental-period choices, and the
 * vacant rooms to pick from. Collection properties start as empty lists, so a new object can be
 * iterated without null checks.
 */
using System;
using System.Collections.Generic;
using BBA01.ViewModels.KfMode;

namespace BBA01.Models
{
    /// <summary>
    /// 入住前的担保费核算: status 200 已按担保收取订金 (orderId), 201 无须担保费, 其他为拒绝 (msg)
    /// </summary>
    public class KfGuaranteeRes
    {
        public int status { get; set; }
        public string orderId { get; set; }
        public string msg { get; set; }

        /// <summary>
        /// Read-only alias that returns the same value as orderId under a Pascal-case name.
        /// </summary>
        public string OrderId => orderId;
    }

    /// <summary>
    /// 开房入住界面的服务答复: Status 200 成功, 否则 Msg 为服务端的提示
    /// </summary>
    public class KfReply<T>
    {
        public int Status { get; set; }
        public string Msg { get; set; }
        public T Data { get; set; }

        public override string ToString()
        {
            // Returns Msg for display, or an empty string when the reply carries no message.
            return Msg ?? string.Empty;
        }
    }

    /// <summary>
    /// 入住结果: 入住的房间 (小票行)
    /// </summary>
    public class KfCheckInRes
    {
        public string RoomNo { get; set; }
        public bool IsPrint { get; set; }
        public List<KfRoomInfoPrint> KfRoomInfoPrint { get; set; } = new List<KfRoomInfoPrint>();
        public List<KfEntryInfoModel> EntryList { get; set; } = new List<KfEntryInfoModel>();
    }

    /// <summary>
    /// 开房入住的房间基本信息 (房态的房间与可选房型)
    /// </summary>
    public class KfBaseInfo
    {
        public DateTime? ComeTime { get; set; }
        public string BuildingName { get; set; }
        public List<RoomTypeModel> RoomTypeList { get; set; } = new List<RoomTypeModel>();
        public string RoomId { get; set; }
        public string GuaranteeId { get; set; }
        public List<KfHourOrDay> ContinueTime { get; set; } = KfHourOrDay.All();
    }

    /// <summary>
    /// 租期: 1 按天, 2 按小时
    /// </summary>
    public class KfHourOrDay
    {
        public string Code { get; set; }
        public string Name { get; set; }

        public static List<KfHourOrDay> All()
        {
            // Builds a new list on each call, so each KfBaseInfo gets its own two entries and
            // changing one does not affect another.
            return new List<KfHourOrDay> { new KfHourOrDay { Code = "1", Name = "按天" }, new KfHourOrDay { Code = "2", Name = "按小时" } };
        }
    }

    /// <summary>
    /// 可选的空房
    /// </summary>
    public class KfRoomNumModel
    {
        public string RoomId { get; set; }
        public string RoomName { get; set; }
        public string RoomType { get; set; }
        public string RoomTypeName { get; set; }
    }
}
