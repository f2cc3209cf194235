using BN_Utils;
using Newtonsoft.Json;

namespace BN_Base.Model
{
    /// <summary>
    /// 账户充值付款方式
    /// </summary>
    public class KfDepositPayModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 付款类型
        /// </summary>       
        public long type { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>        
        public long payType { get; set; }
    }
}
