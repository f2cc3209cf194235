namespace BEA01.Dto
{
    /// <summary>
    /// Every field is a string, mcount included, so counts arrive as text and must be parsed before
    /// any arithmetic.
    /// </summary>
    public class CouponInfo
    {

        /// <summary>
        /// 会员编号
        /// </summary>
        public string memid { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public string mcount { get; set; }

        /// <summary>
        /// 类型 (如 积分)
        /// </summary>
        public string itype { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string gename { get; set; }
    }
}
