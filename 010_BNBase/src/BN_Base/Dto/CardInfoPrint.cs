/*
 * Print data giving a total head count and its breakdown by hand tag type.
 */
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class CardInfoPrint
    {
        //总人数
        public int totalCount { get; set; }
        //手牌分类
        public List<HandTypeInfoPrint> handTypeList { get; set; }
    }
}
