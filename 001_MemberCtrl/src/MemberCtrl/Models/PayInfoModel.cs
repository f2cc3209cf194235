/*
 * One payment entry, serialized by Newtonsoft.Json through its lowercase fields. The JsonIgnore
 * properties alias those same fields, so setting either name changes the stored value.
 */
using Newtonsoft.Json;

namespace MemberCtrl.Models
{
    public class PayInfoModel
    {
        public string payName { get; set; }
        public string typeName { get; set; } 
        public double payAmount { get; set; }
        public string payType { get; set; }
        public string outTradeNo { get; set; } //第三方支付订单号
        public string terminalTrace { get; set; } //系统交易流水号
        public string authOperator { get; set; } //操作员

        /// <summary>
        /// TypeName reads and writes payName, not typeName.
        /// </summary>
        [JsonIgnore] public string TypeName { get => payName; set => payName = value; }
        [JsonIgnore] public double Amont { get => payAmount; set => payAmount = value; }
        /// <summary>
        /// Money converts to and from the double payAmount, so decimals keep only double precision.
        /// </summary>
        [JsonIgnore] public decimal Money { get => (decimal)payAmount; set => payAmount = (double)value; }
        [JsonIgnore] public string TypeNo { get => payType; set => payType = value; }
        /// <summary>
        /// TypeId has its own storage, is tied to no field and is never serialized.
        /// </summary>
        [JsonIgnore] public string TypeId { get; set; }   //在支付概览中的序号 (从1起)
    }
}
