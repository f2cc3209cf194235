/*
 * Prints a table's bill to the default printer, titled as a paid bill or an ordinary bill.
 * BillLines builds the text lines and BN_PrintService prints them on the thread pool.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BN_Utils.Services;

namespace BN_Utils.Utils.Printer
{
    /// <summary>
    /// 账单打印到 Windows 默认打印机
    /// </summary>
    public class TabBillPrintService : IPrintService
    {
        public Task<int> PrintTabBillImg(TabModel tab, bool IsPaidPrint)
        {
            string title = IsPaidPrint ? "结账单" : "账单";
            return Task.Run(() =>
            {
                BN_PrintService.Print(title, BillLines(title, tab));
                // The result is 0 whenever printing doesn't throw; an exception faults the task
                // instead.
                return 0;
            });
        }

        /// <summary>
        /// 账单的各行: 标题, 单号, 明细, 合计, 优惠, 实收与支付方式
        /// </summary>
        public static List<string> BillLines(string title, TabModel tab)
        {
            var lines = new List<string> { title, "单号: " + tab.orderId };
            // Each item becomes one line; for example, "Tea  2 x 3.50  7.00", with price and
            // amount to two decimals.
            lines.AddRange(tab.items.Select(i => i.itemName + "  " + i.num + " x " + i.price.ToString("0.00") + "  " + i.amount.ToString("0.00")));
            lines.Add("合计: " + tab.totalAmount.ToString("0.00"));
            lines.Add("优惠: " + tab.discAmount.ToString("0.00"));
            lines.Add("实收: " + tab.payAmount.ToString("0.00") + " (" + tab.payName + ")");
            return lines;
        }
    }
}
