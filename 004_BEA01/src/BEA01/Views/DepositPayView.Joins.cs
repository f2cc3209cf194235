/*
 * Gives the deposit dialog a result slot and cancel triggers, and refunds a deposit through
 * ClearHardOrderDeposit before printing a slip with the id and local time.
 */
using System.Collections.Generic;

namespace BEA01.Views
{
    public partial class DepositPayView
    {
        /// <summary>
        /// 选中的储值
        /// </summary>
        public object payRes { get; set; }

        /// <summary>
        /// 取消时交回选择
        /// </summary>
        public new List<PayDialogTrigger> Triggers { get; } = PayDialogTrigger.CancelRelay();
    }

    /// <summary>
    /// 退还手牌的储值 (ClearHardOrderDeposit) 并打印退款小票
    /// </summary>
    public static class PrintDeposit
    {
        public static void Refund(string depositId)
        {
            // If this call throws, nothing is printed.
            new BEA01.Iservices.BEA01Service.BEA01Service().ClearHardOrderDeposit(new { cardId = depositId });
            BN_Utils.Services.BN_PrintService.Print("储值退款", new[] { "储值: " + depositId, "时间: " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
        }
    }
}
