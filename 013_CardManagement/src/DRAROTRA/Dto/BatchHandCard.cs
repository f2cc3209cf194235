/*
 * Carries the success flag returned by the batch hand-card request.
 */
using System;

namespace DRAROTRA.Dto
{
    /// <summary>
    /// 手牌批量执行
    /// </summary>
    public class BatchHandCard
    {
        public Boolean flg { get;set; }
    }
}
