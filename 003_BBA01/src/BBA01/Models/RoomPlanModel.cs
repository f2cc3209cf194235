/*
 * Plan record bound from JSON with id, name, day price, remark, minimum time and minimum fee;
 * PlanName mirrors name but is never serialized.
 */
using Newtonsoft.Json;

namespace BBA01.Models
{
    public class RoomPlanModel    
    {
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// 单房界面的写法: 方案名 (name)
        /// </summary>
        [JsonIgnore]
        public string PlanName => name;
        /// <summary>
        /// Stored as double, so prices may not sum exactly in decimal.
        /// </summary>
        public double day_price { get; set; }
        public string remark { get; set; }
        /// <summary>
        /// 时长
        /// </summary>
        public int min_time { get; set; }
        /// <summary>
        /// 费用
        /// </summary>
        public double min_fee { get; set; }

    }
}
