/*
 * Holds the 0.00 amount format, so 12.5 shows as 12.50, and a change-prompt hook that writes one
 * info log line.
 */
using BN_Utils;

namespace BEA01.Views
{
    /// <summary>
    /// 金额的显示格式
    /// </summary>
    public static class Str
    {
        public static class Common
        {
            public const string NumberFormat = "0.00";
        }
    }

    /// <summary>
    /// 找零提示: 找零窗口打开时记下
    /// </summary>
    public class PrintBillHandler
    {
        public void GiveChangeAlwaysShow()
        {
            LogHelper.Info("找零提示");
        }
    }
}
