namespace BN_Utils.Utils.MemberCard
{
    /// <summary>
    /// 会员卡读卡参数: 最近读到的卡
    /// </summary>
    public class ParamCtrl
    {
        public static ParamCtrl instance { get; } = new ParamCtrl();

        /// <summary>
        /// 最近读到的卡号 (未读到为 null)
        /// </summary>
        public string CardID { get; set; }
    }
}
