using System;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// 停车券打印
    /// </summary>
    public class ParkingTicketPrint
    {

        /// <summary>
        /// 打印模板ID
        /// </summary>
        public string printModeId { get; set; }

        /// <summary>
        /// 打印模板名称
        /// </summary>
        public string modeName { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 打印次数
        /// </summary>
        public int printNum { get; set; }

        /// <summary>
        /// 订单序号
        /// </summary>
        public String orderSerialNo { get; set; }

        /// <summary>
        /// 模板详细信息
        /// </summary>
        public List<ParkingTicketDetail> modeConts { get; set; }

    }
}
