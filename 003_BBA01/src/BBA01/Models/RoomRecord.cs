/*
 * Turns one RoomModel into display strings for the board tooltip, reading each value once in the
 * constructor, so later changes to the model do not reach an existing record.
 */
namespace BBA01.Models
{
    /// <summary>
    /// 房间详细 (看板提示)
    /// </summary>
    public class RoomRecord
    {
        public RoomRecord(RoomModel model)
        {
            // The checks run in order, so a locked room takes the lock colour even when it is
            // empty or owes money; for example isLock 0, start_time set and needPayAmount 0 falls
            // through to the last colour.
            RecordColor = model.isLock == 1 ? "F44336" : string.IsNullOrEmpty(model.start_time) ? "4CAF50" : model.needPayAmount > 0 ? "FF9800" : "2196F3";
            Tag = model.tagCont;
            Num = $"{model.innum}/{model.num}";
            RoomMoney = model.needPayAmount.ToString("0.##");
            DepositVal = model.depositAmount.ToString("0.##");
            TodayLeave = model.todayLeave;
            RoomTemp = model.dist;
            SourceVal = model.srcAlias;
            KfTypeVal = model.openType.ToString();
            CustName = model.custName;
            DisturbNote = model.isDisturb == 1 ? "免打扰" : "";
            // Empty when lockNo is empty, even for a locked room; lockNo "A1" with isLock 1 gives
            // "A1(锁)".
            KfLockVal = string.IsNullOrEmpty(model.lockNo) ? "" : model.lockNo + (model.isLock == 1 ? "(锁)" : "");
        }

        /// <summary>
        /// 房间颜色 (RRGGBB): 锁房红, 空房绿, 待付款橙, 其余蓝
        /// </summary>
        public string RecordColor { get; set; }
        public string Tag { get; set; }
        public string Num { get; set; }
        public string RoomMoney { get; set; }
        public string DepositVal { get; set; }
        public string TodayLeave { get; set; }
        public string RoomTemp { get; set; }
        public string SourceVal { get; set; }
        public string KfTypeVal { get; set; }
        public string CustName { get; set; }
        public string DisturbNote { get; set; }
        public string KfLockVal { get; set; }
    }
}
