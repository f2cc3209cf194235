/*
 * One summarized order line. The lowercase fields and RECEPT_TYPE map to JSON. AMOUNT and
 * BUSSINESS_NO are JSON-hidden aliases over amount and num. m_area_name is hidden from JSON and
 * has no backing JSON field, so it stays empty unless code sets it.
 */
using Newtonsoft.Json;

namespace BCA01.Models
{
    public class SumOrderItemModel
    {
        public string itemId
        {
            get; set;
        }

        public string name
        {
            get; set;
        }

        public double num
        {
            get; set;
        }

        public double price
        {
            get; set;
        }

        public string unit
        {
            get; set;
        }
        public double amount
        {
            get; set;
        }
        public string statusVal
        {
            get; set;
        }

        /// <summary>
        /// 所属营业区域
        /// </summary>
        [JsonIgnore]
        public string m_area_name { get; set; }

        /// <summary>
        /// Alias of amount; setting AMOUNT = 12.5 also makes amount 12.5.
        /// </summary>
        [JsonIgnore]
        public double AMOUNT { get => this.amount; set => this.amount = value; }

        /// <summary>
        /// Alias of num, not a separate number: BUSSINESS_NO and num always match.
        /// </summary>
        [JsonIgnore]
        public double BUSSINESS_NO { get => this.num; set => this.num = value; }

        /// <summary>
        /// 收件类型: 0 体系件, 其他 散件
        /// </summary>
        public int RECEPT_TYPE { get; set; }
    }
}
