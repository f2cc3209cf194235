/*
 * Holds the use-record list read from the service's JSON, plus a success flag and a message set
 * locally. The JsonIgnore members never come from JSON and are never written to it.
 */
using System.Collections.Generic;
using MemberCtrl.Models;
using Newtonsoft.Json;

namespace MemberCtrl.Dto
{
    /// <summary>
    /// 会员卡使用记录 (mc/getcardcontillist)
    /// </summary>
    public class MemberUseRes
    {
        private List<MemberUseModel> _useList;
        public List<MemberUseModel> useList
        {
            get { return _useList; }
            set { _useList = value; }
        }

        /// <summary>
        /// 查询是否成功
        /// </summary>
        [JsonIgnore]
        public bool IsSuccess { get; set; } = true;

        /// <summary>
        /// 失败原因
        /// </summary>
        [JsonIgnore]
        public string Message { get; set; }

        /// <summary>
        /// Never null: an absent list reads as a new empty list that is not stored back, so adding
        /// to Data does not change useList.
        /// </summary>
        [JsonIgnore]
        public List<MemberUseModel> Data => useList ?? new List<MemberUseModel>();
    }
}
