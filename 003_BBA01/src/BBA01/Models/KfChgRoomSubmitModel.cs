/*
 * Carries the values sent when a guest changes room, as one flat object: the target room type and
 * room, the stay's arrival and end dates, the bed count, three prices as doubles, the operator and
 * several reference codes, plus a clean flag, a reason code and a comment.
 */
using System;

namespace BBA01.Models
{
    /// <summary>
    /// 换房提交
    /// </summary>
    public class KfChgRoomSubmitModel
    {
        public string DetailId { get; set; }
        public string RoomTypeNo { get; set; }
        public string RoomNo { get; set; }
        public DateTime ArriDate { get; set; }
        public DateTime EndDate { get; set; }
        public int BedQty { get; set; }
        public double LowestPrice { get; set; }
        public double CurronPrice { get; set; }
        public double CostPrice { get; set; }
        public string OperId { get; set; }
        public string ComeTypeNo { get; set; }
        public string PlanNo { get; set; }
        public string MemberNo { get; set; }
        public string CreditNo { get; set; }
        public string InteNo { get; set; }
        public string WarrType { get; set; }
        public string AgencyOrderNo { get; set; }
        public bool IsClean { get; set; }
        public string ReasonNo { get; set; }
        public string Comment { get; set; }
    }
}
