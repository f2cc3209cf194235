/*
 * Prints a notification slip through BN_PrintService. The slip has a heading with the record id,
 * then one "Name: value" line for each public string or primitive property, read by reflection.
 */
using System.Linq;
using BN_Utils.Services;

namespace BN_Utils.PrinterUtils
{
    /// <summary>
    /// 在默认打印机上打印一张单据
    /// </summary>
    public class MyPrinter
    {
        private readonly string recordId;

        /// <param name="recordId">打印记录号 (印在单据上)</param>
        public MyPrinter(object recordId)
        {
            // A null recordId stays null, so the heading prints as "通知单 " with nothing after it.
            this.recordId = recordId?.ToString();
        }

        /// <summary>
        /// 打印通知单: 记录号及通知的各项内容
        /// </summary>
        public void printNotification(object notification)
        {
            BN_PrintService.Print("通知单", new[] { "通知单 " + this.recordId }.Concat(Lines(notification)));
        }

        /// <summary>
        /// 单据的各行: "名称: 值" (空值不印)
        /// </summary>
        public static string[] Lines(object item)
        {
            // Example: {Name="A", Count=0, Flag=true, Note=""} gives ["Name: A", "Count: 0"].
            // Bools and empty values are skipped, and zero numbers are kept. Lines follow the
            // order that GetProperties returns.
            return item.GetType().GetProperties()
                .Where(p => p.PropertyType == typeof(string) || p.PropertyType.IsPrimitive)
                .Select(p => new { p.Name, Value = p.GetValue(item) })
                .Where(v => v.Value != null && v.Value.ToString() != string.Empty && !(v.Value is bool))
                .Select(v => v.Name + ": " + v.Value)
                .ToArray();
        }
    }
}
