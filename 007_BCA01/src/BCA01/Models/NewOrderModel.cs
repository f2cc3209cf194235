/*
 * Carries the fields of a new order as plain settable properties with no logic; every value is a
 * string except num, a double quantity.
 */
namespace BCA01.Models
{
    public class NewOrderModel
    {
        public string id { get; set; }
        public double num { get; set; }
        public string staffNo { get; set; }
        public string type { get; set; }
        public string orderType { get; set; }
        /// <summary>
        /// 场所
        /// </summary>
        public string areaId { get; set; }
        /// <summary>
        /// 网单
        /// </summary>
        public string achiNo { get; set; }
    }
}
