/*
 * Formats pushed-message dictionaries as "key: value" lines and prints them through
 * BN_PrintService.Print as arrival or purchase-request slips, or writes them to the log as a
 * single "key=value" list.
 */
using System.Collections.Generic;
using System.Linq;

namespace BN_Utils.Services
{
    /// <summary>
    /// 推送消息的小票 (打印到默认打印机) 与记录
    /// </summary>
    public static class PrintService
    {
        /// <summary>
        /// 到店通知单
        /// </summary>
        public static void DaoJDTZ(Dictionary<string, string> items)
        {
            BN_PrintService.Print("到店通知", items.Select(i => i.Key + ": " + i.Value));
        }

        /// <summary>
        /// 求购通知单
        /// </summary>
        public static void FS316(Dictionary<string, string> items)
        {
            BN_PrintService.Print("求购通知", items.Select(i => i.Key + ": " + i.Value));
        }

        /// <summary>
        /// 推送的消息记入日志
        /// </summary>
        public static void Putmessage(Dictionary<string, string> items)
        {
            // Example: {a=1, b=2} logs "推送消息 a=1, b=2".
            LogHelper.Info("推送消息 " + string.Join(", ", items.Select(i => i.Key + "=" + i.Value)));
        }
    }
}
