using System.Threading.Tasks;

namespace BN_Utils.Utils.Printer
{
    /// <summary>
    /// 小票打印
    /// </summary>
    public interface IPrintService
    {
        /// <summary>
        /// 打印台位的账单 (IsPaidPrint: 已付款的账单); 结果 0 为已交给打印机
        /// </summary>
        Task<int> PrintTabBillImg(TabModel tab, bool IsPaidPrint);
    }
}
