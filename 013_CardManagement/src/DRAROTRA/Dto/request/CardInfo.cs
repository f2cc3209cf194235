using System;

namespace DRAROTRA.Dto.request
{
    /// <summary>
    /// Every field is a string, childnum included, so the count is sent as JSON text.
    /// </summary>
    public class CardInfo
    {
        /// <summary>
        /// 手牌唯一编号
        /// </summary>
        public String id { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public String remark { get; set; }

        /// <summary>
        /// 限领小孩数
        /// </summary>
        public String childnum { get; set; }

        /// <summary>
        /// 物资物件类型
        /// </summary>
        public String type { get; set; }
    }
}
