/*
 * Issues numbered queue tickets stored in QS_QueueTicket and prints them. AddQueueTicket takes the
 * highest number for today's date plus one and inserts the new row. PrintQueueTempCodeJson calls
 * it with the window's card number, logs the ticket as JSON and sends it to the default printer.
 */
using BN_Base.Enums;
using Newtonsoft.Json;
using PrideTro.Utils;
using PrideTro.ViewModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace PrideTro.Model
{
    /// <summary>
    /// 排队票
    /// </summary>
    public static class QS_DataModel
    {
        /// <summary>
        /// 取今天的下一个号码并记录 (每天从1开始)
        /// </summary>
        public static int AddQueueTicket(int personNum, string cardNo)
        {
            DbHandler db = DbHandler.GetInstance();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // Numbers restart each day because the maximum is filtered by the date string; with no
            // rows today, ifnull gives 0, so the first ticket is 1, and after ticket 7 the next is
            // 8.
            var data = db.Query("select ifnull(max(QueueNo), 0) + 1 from QS_QueueTicket where QueueDate = @p0", today);
            int queueNo = Convert.ToInt32(data.Tables[0].Rows[0][0]);
            db.Execute("insert into QS_QueueTicket (QueueNo, PersonNum, CardNo, QueueDate, CreateTime) values (@p0, @p1, @p2, @p3, @p4)",
                queueNo, personNum, cardNo, today, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return queueNo;
        }

        /// <summary>
        /// 发号并打印排队票
        /// </summary>
        public static void PrintQueueTempCodeJson(MainWindowViewModel vm, int quene_id)
        {
            // quene_id is passed as the person count, and the issued number is stored on
            // vm.QueueNo, where QueneVoiceModel reads it.
            vm.QueueNo = AddQueueTicket(quene_id, vm.InputNo);
            Dictionary<string, string> ticket = new Dictionary<string, string>
            {
                { "StoreName", vm.StoreName },
                { "QueueNo", vm.QueueNo + "号" },
                { "PersonNum", quene_id + "位" },
                { "CardNo", vm.InputNo },
                { "Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }
            };
            LogHelper.Instance.WriteLog(JsonConvert.SerializeObject(ticket), LogLevel.Info);
            try
            {
                PrintDocument doc = new PrintDocument();
                // Each entry's value is drawn at x 10, and each line moves down by the font's
                // height plus 6; the QueueNo line uses size 28 and the others size 10.
                doc.PrintPage += (s, e) =>
                {
                    float y = 10;
                    foreach (var item in ticket)
                    {
                        Font font = new Font("SimSun", item.Key == "QueueNo" ? 28 : 10);
                        e.Graphics.DrawString(item.Value, font, Brushes.Black, 10, y);
                        y += font.GetHeight(e.Graphics) + 6;
                    }
                };
                doc.Print();
            }
            catch (Exception ex)
            {
                // Print failures are logged and swallowed, so the ticket is still recorded and
                // numbered.
                LogHelper.Instance.WriteLog("排队票打印失败", ex, LogLevel.Error);
            }
        }
    }
}
