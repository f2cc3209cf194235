using System;

namespace DRAROTRA.Dto.request
{
    /// <summary>
    /// num is an int, so it is sent as a JSON number, unlike CardInfo.childnum.
    /// </summary>
    public class FastItem
    {
        /// <summary>
        /// 物资物件计划Id
        /// 示例值: DPA1011010000000010
        /// </summary>
        public String id { get; set; }


        /// <summary>
        /// 物资物件数量
        /// 示例值: 1
        /// </summary>
        public int num { get; set; }
    }
}
