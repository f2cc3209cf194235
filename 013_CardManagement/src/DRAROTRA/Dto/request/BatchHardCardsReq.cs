using System.Collections.Generic;
using Newtonsoft.Json;

namespace DRAROTRA.Dto.request
{
    /// <summary>
    /// Only cardinfo is serialized. The other properties are JsonIgnore and never leave the client.
    /// </summary>
    public class BatchHardCardsReq
    {
        public List<CardInfo> cardinfo { get; set; }

        /// <summary>
        /// 登记人 (开牌界面的写法, 作各手牌的备注)
        /// </summary>
        [JsonIgnore]
        public string BookName { get; set; }

        /// <summary>
        /// 手牌编号 (开牌界面的写法)
        /// </summary>
        [JsonIgnore]
        public List<string> CardIDList { get; set; }

        /// <summary>
        /// 手牌状态 (1 有效)
        /// </summary>
        [JsonIgnore]
        public int CardStatusInfo { get; set; }
    }
}
