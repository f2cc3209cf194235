namespace BN_Base.Dto
{
    /// <summary>
    /// id and no are separate keys: id is the transaction ID and no is the deposit number.
    /// </summary>
    public class DepositRecord
    {

        /// <summary>
        /// 交易ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 押金编号
        /// </summary>
        public string no { get; set; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public double amount { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        public double balance { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>
        public string payName { get; set; }

    }

}
