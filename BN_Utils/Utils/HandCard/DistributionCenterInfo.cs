namespace BN_Utils.Utils.HandCard
{
    /// <summary>
    /// 刷卡得到的手牌信息
    /// </summary>
    public class DistributionCenterInfo
    {
        public HandCard HandCard { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo { get; set; }
    }
}
