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
    /// 储值退款小票
    /// </summary>
    public static class PrintDeposit
    {
        public static void Refund(string depositId)
        {
            BN_Utils.Services.BN_PrintService.Print("储值退款", new[] { "储值: " + depositId, "时间: " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
        }
    }
}
