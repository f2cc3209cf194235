/*
 * Supplies the cashier report's splash-aware constructor and its print path. PrintCashierReport
 * formats the report header as newline-separated text. PrintList.AddPrint splits that text on
 * newlines, drops empty lines and sends the rest to BN_PrintService under the 收银报表 title.
 */
using System.Linq;
using System.Text;
using BEA01.Views;
using BN_Utils.Services;

namespace BEA01.ViewModels.CashierReport
{
    public partial class CashierReportViewModel
    {
        /// <summary>
        /// 收银报表 (读取时显示 splash)
        /// </summary>
        public CashierReportViewModel(CashierReportView view, SplashScreenWin splash) : this(view)
        {
            // This runs after this(view) has finished, so a service set by that constructor is
            // replaced with a new BEA01Service.
            this.bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service();
        }
    }

    /// <summary>
    /// 收银报表的打印内容
    /// </summary>
    public static class CashierReportPrintUtil
    {
        public static string PrintCashierReport(string startDate, string endDate, string payCount, string cardCount)
        {
            // For example, ("A", "B", "5", "300") yields four lines followed by a trailing
            // newline.
            return string.Format("收银报表\n{0} 至 {1}\n交易总笔数: {2}\n交易总金额: {3}\n", startDate, endDate, payCount, cardCount);
        }
    }

    /// <summary>
    /// 打印 (默认打印机)
    /// </summary>
    public static class PrintList
    {
        public static void AddPrint(StringBuilder content)
        {
            // The trailing newline leaves an empty last segment, which the Length filter removes.
            BN_PrintService.Print("收银报表", content.ToString().Split('\n').Where(l => l.Length > 0));
        }
    }
}
