/*
 * Carries one bill's details for reprinting as plain settable properties, including its bill
 * number and print count; it holds no logic and derives nothing from its fields.
 */
namespace BCA01.Models
{
    public class ReprintModel
    {
        public string cardno { get; set; }
        public string itemName { get; set; }
        public string areaName { get; set; }
        public double num { get; set; }
        public string wrokNo { get; set; }
        public string createtime { get; set; }
        public double total { get; set; }

        /// <summary>
        /// 单号
        /// </summary>
        public string BillNo { get; set; }

        /// <summary>
        /// 打印次数
        /// </summary>
        public int BillPrintNum { get; set; }
    }
}
