using BN_Utils.Services;

namespace BN_Base.Utils
{
    /// <summary>
    /// 本机打印的小票
    /// </summary>
    public static partial class PrintHelper
    {
        /// <summary>
        /// 在本机打印该种小票 (id); type 0: 测试单
        /// </summary>
        public static void TransferWantPrintContent(string id, int type)
        {
            BN_PrintService.Print("小票测试", new[] { "小票测试", "小票种类: " + id, TimeUtils.getCurrentTimeStr() }, Comm.Common.TicketPrint);
        }
    }
}
