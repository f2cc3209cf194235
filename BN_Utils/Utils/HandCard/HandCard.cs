/*
 * A card read by a hand-card reader, identified by rfid, packed into the parameter dictionary that
 * IHandCardExecute.Execute receives.
 */
using System.Collections.Generic;

namespace BN_Utils.Utils.HandCard
{
    /// <summary>
    /// 读到的手牌
    /// </summary>
    public class HandCard
    {
        /// <summary>
        /// 卡号 (读卡器读出的内码)
        /// </summary>
        public string rfid { get; set; }

        /// <summary>
        /// 交给 IHandCardExecute.Execute 的参数
        /// </summary>
        public Dictionary<string, object> ToParameters()
        {
            // The same rfid goes under several keys, so an executor that reads any of those names
            // finds it. "Authority" is always null, and "HandCardInfo" holds the card itself for
            // ExcuteCommonHandCard.
            return new Dictionary<string, object>
            {
                { "HandCardInfo", this },
                { "raw", this.rfid },
                { "rfid", this.rfid },
                { "handCard", this.rfid },
                { "CardNo", this.rfid },
                { "CardUid", this.rfid },
                { "Authority", null }
            };
        }
    }
}
