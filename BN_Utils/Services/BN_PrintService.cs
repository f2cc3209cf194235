/*
 * Turns lists of text lines into a FlowDocument, one paragraph per line, and prints it through the
 * WPF PrintDialog, either to the default queue or to a named printer. BN_PrintHttpService.打印出品 and
 * DoRestaurantMsgTips both build their lines and then call Print. When an Application exists,
 * printing runs on its dispatcher thread. Print failures are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BN_Utils.Services
{
    /// <summary>
    /// 小票打印: 打印到 Windows 默认打印机
    /// </summary>
    public class BN_PrintService
    {
        public class BN_PrintHttpService
        {
            /// <summary>
            /// 初始化打印机: 取得默认打印机
            /// </summary>
            public bool 初始化打印机流程()
            {
                try
                {
                    // Any exception from opening the local print server or reading its default
                    // queue is logged and gives false. The server is disposed either way.
                    using (var server = new LocalPrintServer())
                    {
                        LogHelper.Info("默认打印机: " + server.DefaultPrintQueue.FullName);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("没有可用的默认打印机", ex);
                    return false;
                }
            }

            /// <summary>
            /// 打印出品单: 标题, 门店, 内容及附加项
            /// </summary>
            public void 打印出品(string shopName, string content, Dictionary<string, string> items, string title)
            {
                // Lines print in this order: title, shop name, content, then each item as "key:
                // value" in dictionary enumeration order.
                Print(title, new[] { title, shopName, content }.Concat(items.Select(i => i.Key + ": " + i.Value)));
            }
        }

        /// <summary>
        /// 打印消息提示单
        /// </summary>
        public static void DoRestaurantMsgTips(IDictionary<string, string> items)
        {
            Print("消息提示", items.Select(i => i.Key + ": " + i.Value));
        }

        /// <summary>
        /// 每行一段, 打印到默认打印机或指定的打印机 printerName (在界面线程)
        /// </summary>
        public static void Print(string title, IEnumerable<string> lines, string printerName = null)
        {
            // The lines are read into a list here, on the caller's thread, so a lazy sequence is
            // read only once, before the work moves to the dispatcher.
            var text = lines.ToList();
            Action print = () =>
            {
                try
                {
                    // A ColumnWidth of double.MaxValue keeps the text in a single column across
                    // the page.
                    var doc = new FlowDocument { PagePadding = new Thickness(10), ColumnWidth = double.MaxValue, FontSize = 12 };
                    foreach (string line in text)
                    {
                        doc.Blocks.Add(new Paragraph(new Run(line)));
                    }
                    var dialog = new PrintDialog();
                    // A null or empty printerName leaves PrintDialog on its default queue.
                    if (!string.IsNullOrEmpty(printerName))
                        dialog.PrintQueue = new PrintQueue(new LocalPrintServer(), printerName);
                    dialog.PrintDocument(((IDocumentPaginatorSource)doc).DocumentPaginator, title);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("打印失败: " + title, ex);
                }
            };
            // Dispatcher.Invoke blocks the caller until printing finishes. With no current
            // Application, printing runs directly on the calling thread.
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(print);
            else
                print();
        }
    }
}
