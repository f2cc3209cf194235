/*
 * Holds a card query result: the matched card records in list, plus total, the query's overall
 * record count.
 */
using DRAROTRA.Models;
using System.Collections.Generic;

namespace DRAROTRA.Dto
{
    public class HandCardList
    {
        /// <summary>
        /// 查询记录总条数
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 卡片信息
        /// </summary>
        public List<HandCardModel> list { get; set; }
    }
}
