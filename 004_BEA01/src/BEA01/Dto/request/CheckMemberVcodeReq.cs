using System;

namespace BEA01.Dto.request
{
    /// <summary>
    /// Nothing here checks the values; either string may be null or empty.
    /// </summary>
    public class CheckMemberVcodeReq
    {

        /// <summary>
        /// 备案卡号
        /// </summary>
        public String cardId { set; get; }
        /// <summary>
        /// 校验码
        /// </summary>
        public String vcode { set; get; }
        
    }
}
