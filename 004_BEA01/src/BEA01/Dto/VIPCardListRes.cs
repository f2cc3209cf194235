/*
 * Wraps a list of VIPCardInfo entries in the single property cardlist, which stays null until
 * assigned.
 */
using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class VIPCardListRes
    {
        /// <summary>
        /// 等级卡数据
        /// </summary>
        public List<VIPCardInfo> cardlist { set; get; }
    }
}
