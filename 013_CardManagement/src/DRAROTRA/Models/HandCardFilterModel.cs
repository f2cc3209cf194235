using System.Collections.Generic;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 手牌一览的筛选条件
    /// </summary>
    public class HandCardFilterModel
    {
        /// <summary>
        /// 选中的手牌状态
        /// </summary>
        public List<string> CardStatusList { get; set; } = new List<string>();
    }
}
