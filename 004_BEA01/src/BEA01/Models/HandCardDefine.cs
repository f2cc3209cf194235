namespace BEA01.Models
{
    /// <summary>
    /// 手牌信息中的键 (与 HandCardInfo 的字段同名)
    /// </summary>
    public static class HandCardDefine
    {
        /// <summary>
        /// 会员信息
        /// </summary>
        public const string DYJE01_VIP_INFO = "vipInfo";

        /// <summary>
        /// 性别
        /// </summary>
        public const string DYJE01_VIP_SEX = "sex";

        /// <summary>
        /// 儿童数
        /// </summary>
        public const string DYJE01_VIP_CHILD_NO = "child";
    }
}
