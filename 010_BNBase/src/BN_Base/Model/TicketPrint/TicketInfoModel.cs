/*
 * Describes coupons to print: TicketInfoRes wraps a list of TicketInfoModel entries, each holding
 * name, ticket number and consumption window as strings.
 */
using System.Collections.Generic;

namespace BN_Base.Model.TicketPrint
{
    public class TicketInfoModel
    {
        /// <summary>类型或著说明</summary>
        public string couponName { get; set; }

        /// <summary>券号</summary>
        public string ticketNo { get; set; }

        /// <summary>消费开始时间</summary>
        public string startTime { get; set; }

        /// <summary>消费结束时间</summary>
        public string endTime { get; set; }
    }

    /// <summary>
    /// The list is null until assigned, so check it before iterating.
    /// </summary>
    public class TicketInfoRes
    {
        /// <summary>打印券列表</summary>
        public List<TicketInfoModel> giveCouponInfoList { get; set; }
    }
}
