using System;
using System.Collections.Generic;

namespace BBA01.Models
{
    /// <summary>
    /// 客房详情 (按入住 UID): 房间、住客、押金、提醒
    /// </summary>
    public class KfDRoomModel
    {
        /// <summary>
        /// Keyed by RoomUid, the check-in UID.
        /// </summary>
        public string RoomUid { get; set; }
        public string RoomId { get; set; }
        public string RoomNo { get; set; }
        public string RoomTypeNo { get; set; }
        /// <summary>
        /// 房价方案
        /// </summary>
        public string PlanNo { get; set; }
        /// <summary>
        /// 房型名称
        /// </summary>
        public string OrdeTtypeName { get; set; }
        /// <summary>
        /// 住客单号 (续住时的房单)
        /// </summary>
        public string WhseCode { get; set; }
        public string MbrName { get; set; }
        public string Note { get; set; }
        public string ExpectCheckoutTime { get; set; }
        public DateTime ArriDate { get; set; }
        public DateTime LeaveDate { get; set; }
        /// <summary>
        /// 房费合计
        /// </summary>
        public double RoomPrice { get; set; }
        /// <summary>
        /// 每日房价
        /// </summary>
        public double DayPrice { get; set; }
        public double LowestPrice { get; set; }
        public double CurronPrice { get; set; }
        public double BeforeCostPrice { get; set; }
        /// <summary>
        /// 挂账退房: 房间描述, 客户, 账户, 操作员, 押金合计
        /// </summary>
        public string RId { get; set; }
        public string Descr { get; set; }
        public string CusId { get; set; }
        public string PadNo { get; set; }
        public string Operator { get; set; }
        /// <summary>
        /// The deposit total, held as a double.
        /// </summary>
        public double DepoAmt { get; set; }
        /// <summary>
        /// 换房结果: 房单号, 模式 (0 新制卡), 未退原因, 住客 (JSON 数组: RoomNo, CustName, LeaveTime, Param)
        /// </summary>
        public string OrderId { get; set; }
        public string ModeType { get; set; }
        /// <summary>
        /// These two start as empty strings, not null. UnRefReasonDesc has no default.
        /// </summary>
        public string UnRefReason { get; set; } = string.Empty;
        public string UnRefReasonTemp { get; set; } = string.Empty;
        public string UnRefReasonDesc { get; set; }
        /// <summary>
        /// Holds the guest list as JSON array text. It is not parsed here.
        /// </summary>
        public string BillCustInfo { get; set; }
        /// <summary>
        /// 续住后写入的房卡
        /// </summary>
        public string RfidUUID { get; set; }
        /// <summary>
        /// 住客登记: 住址, 电话, 证件号, 证件姓名, 性别码, 生日, 实名卡号, 床位
        /// </summary>
        public string Address { get; set; }
        public string Phone { get; set; }
        public string IdCardNo { get; set; }
        public string IdCardName { get; set; }
        public string IdCode { get; set; }
        public string Birthdate { get; set; }
        /// <summary>
        /// Defaults to an empty string. The three lists below stay null until assigned.
        /// </summary>
        public string CardNo { get; set; } = string.Empty;
        public string DepositNo { get; set; }
        public List<KfEnterInfo> EnterList { get; set; }
        public List<Depo> DepoList { get; set; }
        public List<WornInfo> WornList { get; set; }
    }
}
