/*
 * Keeps in memory the receipt status last set for each bill object, through a shared instance.
 * SetBillStatusAsync completes at once: true after storing, false for a null bill.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BEA01.Common
{
    /// <summary>
    /// 各账单的小票状态 (结算时按此决定是否打印小票)
    /// </summary>
    public class PaymentRepository
    {
        public static PaymentRepository Instance { get; } = new PaymentRepository();

        /// <summary>
        /// Keyed by the bill object's equality, so a bill set twice keeps only the later status.
        /// </summary>
        private readonly Dictionary<object, Global.CashStatus> status = new Dictionary<object, Global.CashStatus>();

        /// <summary>
        /// 设定账单的小票状态
        /// </summary>
        public Task<bool> SetBillStatusAsync(object bill, Global.CashStatus cashStatus, object remark)
        {
            if (bill == null)
            {
                return Task.FromResult(false);
            }
            lock (this.status)
            {
                this.status[bill] = cashStatus;
            }
            return Task.FromResult(true);
        }
    }
}
