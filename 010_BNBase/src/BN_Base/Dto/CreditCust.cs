namespace BN_Base.Dto
{
    /// <summary>
    /// 挂账客户信息
    /// </summary>
    public class CreditCust
    {

        /// <summary>
        /// 公司名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public double amount { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        public double balance { get; set; }
    }
}
