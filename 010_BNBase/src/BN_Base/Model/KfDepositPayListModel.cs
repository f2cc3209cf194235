using BN_Utils;
using Newtonsoft.Json;

namespace BN_Base.Model
{
    /// <summary>
    /// 付款方式列表
    /// </summary>
    public class KfDepositPayListModel
    {
        /// <summary>
        /// 付款方式名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 付款金额
        /// </summary>
        public double amount { get; set; }
    }
}
