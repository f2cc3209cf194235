namespace DRAROTRA.Dto
{
    /// <summary>
    /// Debt summary for one card. overtimes and amount are both int, so amount cannot hold a
    /// fractional sum.
    /// </summary>
    public class HandCardUnusal
    {
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get; set; }
        /// <summary>
        /// 卡片姓名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 所欠次数	
        /// </summary>
        public int overtimes { get; set; }
        /// <summary>
        /// 所欠金额
        /// </summary>
        public int amount { get; set; }

    }
}
