/*
 * Takes the HandCard that HandCard.ToParameters stores under "HandCardInfo" and wraps it together
 * with its rfid as the card number.
 */
using System.Collections.Generic;

namespace BN_Utils.Utils.HandCard
{
    /// <summary>
    /// 各手牌办理共用的刷卡处理
    /// </summary>
    public static class ExcuteCommonHandCard
    {
        /// <summary>
        /// 取出读卡器交给执行体的手牌
        /// </summary>
        public static DistributionCenterInfo HandCardScanning(Dictionary<string, object> parameters)
        {
            object card;
            // A missing key, or a value of another type, gives a null HandCard and a null CardNo.
            parameters.TryGetValue("HandCardInfo", out card);
            var handCard = card as HandCard;
            return new DistributionCenterInfo { HandCard = handCard, CardNo = handCard?.rfid };
        }
    }
}
