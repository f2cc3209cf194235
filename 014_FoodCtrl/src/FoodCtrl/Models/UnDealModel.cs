using System.Collections.Generic;

namespace FoodCtrl.Models
{
    /// <summary>
    /// 最近一次取得的未处理数据
    /// </summary>
    public class UnDealModel
    {
        /// <summary>
        /// 全部未处理的呼叫
        /// </summary>
        public List<UnDealCallModel> UnDealCallList { get; set; } = new List<UnDealCallModel>();
    }
}
