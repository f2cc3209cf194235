namespace MemberCtrl.Utils
{
    /// <summary>
    /// 会员卡类型
    /// </summary>
    public static class MemberType
    {
        /// <summary>
        /// 副卡 (随主卡使用)
        /// </summary>
        public const int SUB_CARD = 22;

        /// <summary>
        /// 是否副卡: 只能随主卡查询和使用
        /// </summary>
        public static bool IsOnly22(int memberType)
        {
            return memberType == SUB_CARD;
        }
    }
}
