using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto.request
{
    /// <summary>
    /// Confirms an order across one or more tables; cardData and orderPkgInfos may be null.
    /// </summary>
    public class ConfirmOrderReq
    {

        /// <summary>
        /// 折扣列表
        /// </summary>
        public List<DiscModel> discList { get; set; }

        /// <summary>
        /// 支付列表
        /// </summary>
        public List<PayModel> payList { get; set; }

        /// <summary>
        /// Table ids as strings, whereas OrderBaseReq.cardIds holds them as long.
        /// </summary>
        public List<string> cardIds { get; set; }


        public List<string> roomUids { get; set; }

        /// <summary>
        /// 合计
        /// </summary>
        public TotalInfoModel totalInfo { get; set; }



        /// <summary>
        /// 卡片数据
        /// 可为空
        /// </summary>
        public List<CardData> cardData { get; set; }

        /// <summary>
        /// 卡包信息  key：cardId；value：卡包uid
        /// 可为空
        /// </summary>
        public Dictionary<string, object> orderPkgInfos { get; set; }
    }
}
