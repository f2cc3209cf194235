namespace BN_Base.Model
{
    /// <summary>
    /// 手牌押金记录
    /// </summary>
    public class HandDepositHisModel
    {
        /// <summary>
        /// 押金单号
        /// </summary>
        public string depoNo { get; set; }

        /// <summary>
        /// 交押金时间
        /// </summary>
        public string depoDate { get; set; }

        /// <summary>
        /// 手牌号
        /// </summary>
        public string cardNo { get; set; }

        /// <summary>
        /// 押金金额
        /// </summary>
        public double depoAmount { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }
    }
}
