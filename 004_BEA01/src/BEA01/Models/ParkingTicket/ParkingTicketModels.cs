/*
 * Prints the parking tickets for an order. PrintSetup prints each ticket face in OrderInfo
 * printCopies times, with companyName on top, then records the job through SaveParkingTicketInfo
 * on the given service. OrderInfo and companyName are static and must be set before PrintSetup
 * runs; a null OrderInfo prints nothing but still records the job. CacheManager maps the ticket
 * print name to the configured printer.
 */
using System.Collections.Generic;
using BEA01.Iservices;
using BN_Utils.Services;

namespace BEA01.Models.ParkingTicket
{
    /// <summary>
    /// 订单的停车票票面 (GetParkingTicketMode 的 printModes)
    /// </summary>
    public class InvoiceDetailModel
    {
        public string printModeId { get; set; }
        public string modeName { get; set; }
        public string orderNo { get; set; }
        public int printNum { get; set; }
    }

    /// <summary>
    /// 订单已打的停车票张数
    /// </summary>
    public class CashierDispModel
    {
        public string orderNo { get; set; }
        public int orderTotalPrintNum { get; set; }
    }

    /// <summary>
    /// 票面上的公司名 (设定 CompanyName)
    /// </summary>
    public class MemberDirectiveModel
    {
        public string CompanyName { get; set; }
    }

    /// <summary>
    /// 打印设定: 停车票的打印机 (设定 ParkingTicketPrinter, 空时为默认打印机)
    /// </summary>
    public static class CacheManager
    {
        /// <summary>
        /// A new dictionary is built on every read; when ParkingTicketPrinter is absent the value
        /// is "default".
        /// </summary>
        public static Dictionary<string, string> PrintConfig => new Dictionary<string, string>
        {
            { ParkingTicketPrintManager.printName, System.Configuration.ConfigurationManager.AppSettings["ParkingTicketPrinter"] ?? "default" }
        };
    }

    /// <summary>
    /// 打印停车票: 每个票面打印指定份数, 记下打印 (SaveParkingTicketInfo)
    /// </summary>
    public static class ParkingTicketPrintManager
    {
        public const string printName = "ParkingTicket";
        public const string printTypeName = "停车票";

        public static IList<InvoiceDetailModel> OrderInfo { get; set; }
        public static CashierDispModel CashierData { get; set; }
        public static string companyName { get; set; }

        public static void PrintSetup(IBEA01Service service, string orderId, string portName, int printCopies)
        {
            foreach (InvoiceDetailModel mode in OrderInfo ?? new List<InvoiceDetailModel>())
            {
                // A printCopies of zero or below prints nothing, yet the same number is still
                // recorded below.
                for (int i = 0; i < printCopies; i++)
                {
                    BN_PrintService.Print(printTypeName, new[] { companyName, mode.modeName, "单号: " + mode.orderNo });
                }
            }
            // The recorded printNum is printCopies, not the total printed; for example, two faces
            // and three copies print six tickets but record 3.
            service.SaveParkingTicketInfo(new { orderId, printNum = printCopies, portName });
        }
    }
}

namespace BEA01.Utils
{
    /// <summary>
    /// 提示窗口的按钮
    /// </summary>
    public enum MessageBoxOperation
    {
        OK,
        OKCancel
    }
}
