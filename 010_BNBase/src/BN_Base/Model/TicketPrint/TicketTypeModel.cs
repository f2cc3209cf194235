using System.Collections.Generic;

namespace BN_Base.Model.TicketPrint
{
    /// <summary>
    /// 卡券种类
    /// </summary>
    public class TicketTypeModel
    {
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 卡券批次号
        /// </summary>
        public string batchNo { get; set; }
        /// <summary>
        /// 卡券名称
        /// </summary>
        public string couponName { get; set; }
        /// <summary>
        /// 卡券编号
        /// </summary>
        public string couponId{ get; set; }
        /// <summary>
        /// 1已使用，0未使用
        /// </summary>
        public int isUsed { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// 卡券的数量
        /// </summary>
        public string couponNum { get; set; }
        /// <summary>
        /// 员工编号
        /// </summary>
        public string staffNo { get; set; }
        /// <summary>
        /// 导入时间
        /// </summary>
        public string impTime { get; set; }
    }

    /// <summary>
    /// 获取卡券种类返回
    /// </summary>
    public class TicketTypeRes
    {
        public List<TicketTypeModel> list { get; set; }
    }

}
