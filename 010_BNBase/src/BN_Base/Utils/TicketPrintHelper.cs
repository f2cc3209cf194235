using BN_Base.Comm;

namespace BN_Base.Utils
{
    /// <summary>
    /// 小票打印的设置
    /// </summary>
    public static class TicketPrintHelper
    {
        /// <summary>
        /// 纸宽 (毫米): 设置 IS_58_PRINT 时 58, 否则 80
        /// </summary>
        public static string GetPrintPaperSize()
        {
            return Common.IS_58_PRINT ? "58" : "80";
        }
    }
}
