namespace BEA01.Models
{
    /// <summary>
    /// 无手牌结账时使用的默认卡
    /// </summary>
    public static class DefCardInfoClassModel
    {
        /// <summary>
        /// 默认卡号
        /// </summary>
        public const string DEFAULT_CARD_NO = "T_0000000001";
    }
}
