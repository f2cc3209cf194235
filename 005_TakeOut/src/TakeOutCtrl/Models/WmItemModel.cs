/*
 * Describes one product line of a take-out settlement and is the element type of
 * WmSettleAccountRes.orderInfos. No member carries a JSON attribute, so Json.NET maps each
 * property to a key spelled exactly like the property name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TakeOutCtrl.Models
{
    public class WmItemModel
    {
        /// <summary>
        /// Typed as object, like balance and isCommUsed, so a deserialized value keeps whatever
        /// JSON type arrived, and readers must check its runtime type before using it.
        /// </summary>
        public object orderId { get; set; }
        public double discAmount { get; set; }
        public string itemName { get; set; }
        public double price { get; set; }
        public string itemId { get; set; }
        public string areaId { get; set; }
        public string areaName { get; set; }
        public double payAmount { get; set; }
        public double num { get; set; }
        public object balance { get; set; }
        public object isCommUsed { get; set; }
        public int orderType { get; set; }
        public string type { get; set; }
        public string overFlg { get; set; }
        public string staffNo { get; set; }
        public string pushNo { get; set; }
        public string achiNo { get; set; }
        public List<long> tagIds { get; set; }
        public string remark { get; set; }
        public string cardNo { get; set; }
        public string staffName { get; set; }          //员工信息
        public string workName { get; set; }            //工种信息
        public string sj_type { get; set; }
    }
}
