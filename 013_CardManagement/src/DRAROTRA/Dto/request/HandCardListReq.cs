using System;

namespace DRAROTRA.Dto.request
{
	/// <summary>
	/// Both fields are strings, so status codes go out as "1", "2" and "3" rather than as numbers.
	/// </summary>
	public class HandCardListReq
    {
        /// <summary>
        /// 手牌类型
        /// 可选值: 救助人员手牌
        /// 救助安置点接待员手牌
        /// 救助安置点管理员手牌
        /// 救助安置点点长手牌
        /// 救助安置点报到员手牌
        /// 物资物件手牌
        /// </summary>
        public String type { get; set; }

        /// <summary>
        /// 显示手牌状态【不传或传0显示全部, 1:已发放，2:未发放，3:已借出】
        /// </summary>
        public String status { get; set; }
    }
}
