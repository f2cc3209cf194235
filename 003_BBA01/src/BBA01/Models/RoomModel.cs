
namespace BBA01.Models
{
    /// <summary>
    /// 运维APP房间
    /// </summary>
    public partial class RoomModel
    {
        /// <summary>
        /// 房间号
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 房间名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 房间状态
        /// </summary>
        public string statusStr { get; set; }
        /// <summary>
        /// 楼层
        /// </summary>
        public string floorname { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardnos { get; set; }
        /// <summary>
        /// 房间预定列表对应的 id，主键 ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 房间类型
        /// </summary>
        public string typename { get; set; }
        /// <summary>
        /// 房间状态
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 开房时间
        /// </summary>
        public string start_time { get; set; }
        /// <summary>
        /// 剩余时间(结算前两小时)
        /// </summary>
        public int surplus { get; set; }
        /// <summary>
        /// 已开房小时数
        /// </summary>
        public int hours { get; set; }
        /// <summary>
        /// 员工编号  staffno
        /// </summary>
        public string staffnos { get; set; }
        /// <summary>
        /// 完成任务的员工
        /// </summary>
        public string completedStaffnos { get; set; }
        /// <summary>
        /// 退订员工
        /// </summary>
        public string cooName { get; set; }
        /// <summary>
        /// 呼叫次数
        /// </summary>
        public int callCount { get; set; }
        /// <summary>
        /// 多开组成房
        /// </summary>
        public string groupRoom { get; set; }
        /// <summary>
        /// 是否员工订房 1是 其它不是
        /// </summary>
        public int isStaffOrder { get; set; }
        /// <summary>
        /// 最后操作时间
        /// </summary>
        public string last_time { get; set; }
        /// <summary>
        /// 上次心跳时间
        /// </summary>
        public string lastSvrTime { get; set; }
        /// <summary>
        /// 组key
        /// </summary>
        public string group_key { get; set; }
        /// <summary>
        /// 需付(元)
        /// </summary>
        public double needPayAmount { get; set; }
        /// <summary>
        /// 锁房
        /// </summary>
        public int roomLock { get; set; }
        /// <summary>
        /// 是否结算 0否 1是
        /// </summary>
        public int isSettle { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// Free text, shown unchanged as Tag in the board tooltip (RoomRecord). A null stays null.
        /// </summary>
        public string tagCont { get; set; }
        /// <summary>
        /// 距离
        /// </summary>
        public string dist { get; set; }
        /// <summary>
        /// 收银员id
        /// </summary>
        public string uid { get; set; }
        /// <summary>
        /// 押金金额
        /// </summary>
        public double depositAmount { get; set; }
        /// <summary>
        /// 入住人数
        /// </summary>
        public int innum { get; set; }
        /// <summary>
        /// 监测人数
        /// </summary>
        public int num { get; set; }
        /// <summary>
        /// 开房类型
        /// </summary>
        public int openType { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string custName { get; set; }
        /// <summary>
        /// 是否免打扰
        /// </summary>
        public int isDisturb { get; set; }
        /// <summary>
        /// 清洁员
        /// </summary>
        public string cleanerNo { get; set; }
        /// <summary>
        /// Stored apart from cleanerNo. Nothing here keeps the number and the name in step.
        /// </summary>
        public string cleanerName { get; set; }
        /// <summary>
        /// Copied as is into RoomRecord.TodayLeave. It stays a string, so no date parsing happens
        /// on this side.
        /// </summary>
        public string todayLeave { get; set; }
        /// <summary>
        /// Held as a string, so a check must compare text values rather than treat it as a bool.
        /// </summary>
        public string dirtyFlg { get; set; }
        /// <summary>
        /// Group-wide amounts, kept apart from depositAmount and needPayAmount. The colour and the
        /// money text in RoomRecord read only the per-room fields.
        /// </summary>
        public double groupDepositAmt { get; set; }
        public double groupPayAmt { get; set; }
        /// <summary>
        /// 一卡通名称
        /// </summary>
        public string srcAlias { get; set; }
        /// <summary>
        /// 智能锁
        /// </summary>
        public string lockNo { get; set; }
        /// <summary>
        /// 开房时间筛选
        /// </summary>
        public long dai { get; set; }
        /// <summary>
        /// 房间锁定
        /// </summary>
        public int isLock { get; set; }
    }
}
