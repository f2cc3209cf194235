using System;

namespace DRAROTRA.Dto.request
{
    /// <summary>
    /// Both fields are serialized under these exact names.
    /// </summary>
    public class GetHandCardInfoReq
    {
        /// <summary>
        /// 手牌唯一编号
        /// </summary>
        public String cardno { get; set; }

        /// <summary>
        /// 手牌物理编号
        /// </summary>
        public String cardUid { get; set; }
    }
}
