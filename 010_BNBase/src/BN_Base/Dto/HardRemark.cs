namespace BN_Base.Dto
{
    /// <summary>
    /// cardNo here is labelled as a licence plate number, not a member card.
    /// </summary>
    public class HardRemark
    {

        /// <summary>
        /// 车牌号
        /// </summary>
        public string cardNo { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
    }
}
