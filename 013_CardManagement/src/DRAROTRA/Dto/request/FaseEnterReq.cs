/*
 * Carries one hand card id and its item quantities as a Newtonsoft.Json request body, which
 * serializes only id and items.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DRAROTRA.Dto.request
{
    public class FaseEnterReq
    {
        /// <summary>
        /// 手牌唯一编号
        /// 示例值: 32f06ab0366e4c6684d3f6d1e3a6b6d1
        /// </summary>
        public String id { get; set; }

        /// <summary>
        /// Each entry pairs a plan id with a count.
        /// </summary>
        public List<FastItem> items { get; set; }

        /// <summary>
        /// 查卡用: 卡号、人员码 (不随录入提交)
        /// </summary>
        [JsonIgnore]
        public String cardNo { get; set; }

        [JsonIgnore]
        public String persionCode { get; set; }
    }
}
